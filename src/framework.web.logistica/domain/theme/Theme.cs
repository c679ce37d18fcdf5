using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace domain.theme
{
    public static class Theme
    {
        /// <summary>
        /// Same as GetLayoutTemplateWithView with the parameters in another order. Callers pass
        /// them by name.
        /// </summary>
        public static string GetViewLayoutTemplate(ViewDataDictionary ViewData, string view = null, string TemplateType = "aceAdmin", string LayoutTemplate = "page-sidebar")
        {
            return GetLayoutTemplateWithView(ViewData, TemplateType, LayoutTemplate, view);
        }

        // Arma la página: la vista dentro del layout, con sus CSS y JS y los valores del ViewBag en sus marcas {{Nombre}}
        public static string GetLayoutTemplateWithView(ViewDataDictionary ViewData, string TemplateType = "aceAdmin", string LayoutTemplate = "page-sidebar", string view = null)
        {
            HttpContext context = HttpContext.Current;
            RouteData route = context.Request.RequestContext.RouteData;
            string action = route.GetRequiredString("action");
            // With view set the file is ~/Views/{view}.html, outside any controller folder. The
            // view goes in before the marks are filled, so its own marks are filled too.
            string html = Leer(context, "~/Themes/" + TemplateType + "/" + LayoutTemplate + ".html")
                .Replace("{{View}}", Leer(context, "~/Views/" + (view ?? route.GetRequiredString("controller") + "/" + action) + ".html"));

            // Single pass: a value that holds {{X}} is not expanded again, and names with non-word
            // characters are left as they are.
            return Regex.Replace(html, @"\{\{(\w+)\}\}", marca =>
                marca.Groups[1].Value == "Css" ? Etiquetas(ViewData["DepFilesCss"], action, "<link rel=\"stylesheet\" href=\"{0}\" />")
                : marca.Groups[1].Value == "Js" ? Etiquetas(ViewData["DepFilesJs"], action, "<script src=\"{0}\"></script>")
                : HttpUtility.HtmlEncode(ViewData[marca.Groups[1].Value]));
        }

        // La ruta trae las mayúsculas de la URL; en Linux el archivo se busca sin distinguirlas
        private static string Leer(HttpContext context, string ruta)
        {
            string archivo = context.Server.MapPath(ruta);
            // Scans every .html file under the app root on each read. A path that matches none
            // makes First throw.
            return File.ReadAllText(Directory.EnumerateFiles(context.Server.MapPath("~/"), "*.html", SearchOption.AllDirectories)
                .First(encontrado => string.Equals(encontrado, archivo, StringComparison.OrdinalIgnoreCase)));
        }

        // Las listas de archivos van por el nombre de la acción en minúsculas
        private static string Etiquetas(object DepFiles, string action, string formato)
        {
            var archivos = DepFiles as IDictionary<string, object>;
            object lista;
            // A missing dictionary, another dictionary type or a missing key gives no tags. For
            // example, route Reportes/Resumen looks up "resumen".
            if (archivos == null || !archivos.TryGetValue(action.ToLowerInvariant(), out lista))
                return "";
            return string.Concat(((IEnumerable<string>)lista).Select(archivo => string.Format(formato, VirtualPathUtility.ToAbsolute(archivo))));
        }
    }
}
