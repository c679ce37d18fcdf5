/*
 * Serves the purchasing and foreign-trade pages. Each action fills ViewBag and returns, as plain
 * content, the string that Theme builds from ViewData, not a Razor view result. The constructor
 * sets per-page script and style lists in ViewBag before any action runs, so every action's
 * ViewData already carries them. Edit actions also build a Condition text from the route id and
 * the session's SESSION_EMPRESA value, which travels through ViewData with the title. Actions
 * without a title use the "empty" layout with the "aceAdmin" template type.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using domain.theme;
using static @global.helper.Session;

namespace framework.web.logistica.Controllers
{
    [SessionCheck]
    public class ProcesosController : Controller
    {
        /// <summary>
        /// ASP.NET MVC creates a new controller for each request, so these dictionaries are rebuilt
        /// every time and are in ViewBag before the action method adds its own entries.
        /// </summary>
        public ProcesosController()
        {
            // Keys are lowercase page names, each mapped to a list of application-relative script
            // paths; a list lets one page carry several files, though each entry here holds one.
            ViewBag.DepFilesJs = new Dictionary<string, object>()
            {        
                { "registroordencompra" , new List<string>(){"~/Content/Procesos/RegistroOrdenCompra.js"} },
                { "registroguia" , new List<string>(){"~/Content/Procesos/RegistroGuia.js"} },
                { "registrocompra" , new List<string>(){"~/Content/Procesos/RegistroCompra.js"} },
                { "nuevacompra" , new List<string>(){"~/Content/Procesos/NuevaCompra.js"} },
                { "nuevaordencompra" , new List<string>(){"~/Content/Procesos/NuevaOrdenCompra.js"} },
                { "nuevaguia" , new List<string>(){"~/Content/Procesos/NuevaGuia.js"} },          
                { "comprasporvalidar" , new List<string>(){"~/Content/Procesos/ComprasPorValidar.js"} },
                { "proveedoresregistro" , new List<string>(){"~/Content/Mantenimiento/ProveedoresRegistro.js"} },
                { "importaciones" , new List<string>(){"~/Content/Procesos/Importaciones.js"} },
                { "importacionesregistro" , new List<string>(){"~/Content/Procesos/ImportacionesRegistro.js"} },
                { "exportaciones" , new List<string>(){"~/Content/Procesos/Exportaciones.js"} },
                { "exportacionesregistro" , new List<string>(){"~/Content/Procesos/ExportacionesRegistro.js"} },

            };

            // Only the import and export registration pages get a stylesheet, and both point to
            // the same file.
            ViewBag.DepFilesCss = new Dictionary<string, object>()
            {
                { "importacionesregistro" , new List<string>(){"~/Content/Procesos/OperacionesInternacionales.css"} },
                { "exportacionesregistro" , new List<string>(){"~/Content/Procesos/OperacionesInternacionales.css"} },
            };
        }
        public ActionResult RegistroOrdenCompra()
        {
            ViewBag.Title = "Ordenes de compra";
            // Content sends the returned string as the response body; ViewData is passed
            // explicitly so the template receives the title and the constructor's file lists.
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData));
        }

        public ActionResult NuevaOrdenCompra(string id)
        {
            ViewBag.Title = "Nueva orden de compra";
            // With no id, ViewBag.Condition stays unset; only a supplied id yields a filter.
            if (id != null)
            {
                // Single quotes in id are doubled so it stays inside its quoted literal, e.g. O'7
                // becomes 'O''7'. Session must hold SESSION_EMPRESA here, or ToString is called on
                // null and throws.
                ViewBag.Condition = "C_ORDEN_COMPRA = '" + id.Replace("'", "''") + "' AND C_EMPRESA = '"+ Session["SESSION_EMPRESA"].ToString() +"'";
            }
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData));
        }

        public ActionResult RegistroGuia()
        {
            ViewBag.Title = "Registro Guia";
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData));
        }

        public ActionResult NuevaGuia(string id)
        {
            ViewBag.Title = "Nueva guia";
            if (id != null)
            {
                // The guide filter matches C_COMPRA and the session company, quoting id the same
                // way as the order page.
                ViewBag.Condition = "C_COMPRA = '" + id.Replace("'", "''") + "' AND C_EMPRESA = '" + Session["SESSION_EMPRESA"].ToString() + "'";
            }
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData));
        }

        public ActionResult RegistroCompra()
        {
            ViewBag.Title = "Registro de Compra";
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData));
        }
        public ActionResult NuevaCompra(string id)
        {
            ViewBag.Title = "Nueva compra";
            if (id != null) {
                // An id switches the page to edit mode by replacing the title set just above.
                ViewBag.Title = "Editar compra";
                ViewBag.Condition = "C_COMPRA = '" + id.Replace("'", "''") + "' AND C_EMPRESA = '" + Session["SESSION_EMPRESA"].ToString() + "'";
            }
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData));
        }
        
        public ActionResult BusquedaImportacion()
        {
            // Untitled pages pass the "empty" layout and "aceAdmin" template type instead of the
            // defaults used by the titled pages.
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData, LayoutTemplate: "empty", TemplateType: "aceAdmin"));
        }
        public ActionResult BusquedaOrdenCompra()
        {
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData, LayoutTemplate: "empty", TemplateType: "aceAdmin"));
        }

        [HttpGet]
        public ActionResult ReenviarEmail() {
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData, LayoutTemplate: "empty", TemplateType: "aceAdmin"));
        }
        [HttpGet]
        public ActionResult EnviarEmailOc()
        {
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData, LayoutTemplate: "empty", TemplateType: "aceAdmin"));
        }

        [HttpGet]
        public ActionResult AdjuntarGuia()
        {
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData, LayoutTemplate: "empty", TemplateType: "aceAdmin"));
        }

        [HttpGet]
        public ActionResult ComprasPorValidar()
        {
            ViewBag.Title = "Compras por validar";
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData));
        }
        public ActionResult BusquedaPedidoInterno()
        {
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData, LayoutTemplate: "empty", TemplateType: "aceAdmin"));
        }       
        [HttpGet]
        public ActionResult Importaciones()
        {
            ViewBag.Title = "Registro importación";
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData));
        }

        [HttpGet]
        public ActionResult ImportacionesRegistro(String id) 
        {
            ViewBag.Title = "Registro importación";
            // Unlike the other edit actions, an empty string counts as a missing id, leaving
            // Condition unset and the title as "Registro importación".
            if (id != null && id != "")
            {
                // Here the company test comes first, and id is matched against ID_OPERACION with
                // its quotes doubled.
                ViewBag.Condition = "C_EMPRESA = '" + Session["SESSION_EMPRESA"].ToString() + "' AND ID_OPERACION = '" + id.Replace("'", "''") + "'";
                ViewBag.Title = "Editar importación";
            }
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData));
        }

        public ActionResult VerDetalleOperacion()
        {
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData, LayoutTemplate: "empty", TemplateType: "aceAdmin"));
        }

        [HttpGet]
        public ActionResult EscogerProducto() {
            return Content(Theme.GetViewLayoutTemplate(ViewData: ViewData, LayoutTemplate: "empty", TemplateType: "aceAdmin"));
        }

        public ActionResult CargarXML()
        {
            ViewBag.Title = "Cargar XML de Compras";
            ViewBag.ModoTrabajo = "Compras";
            ViewBag.Libro = "052";
            ViewBag.CodLibro = "COMP";
            // Unlike the other actions, this names its view, ventas_xml, explicitly through a
            // different Theme method; ModoTrabajo, Libro and CodLibro reach it through ViewData.
            return Content(Theme.GetLayoutTemplateWithView(ViewData: ViewData, view: @"ventas_xml"));
        }
    }
}
