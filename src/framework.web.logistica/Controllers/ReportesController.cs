/*
 * Serves the purchasing report pages: each action sets a title and passes the controller's
 * ViewData to Theme.GetViewLayoutTemplate, then returns the result as content instead of a Razor
 * view. The constructor fills the script and stylesheet maps first, so each action reaches the
 * theme call with those maps already in ViewData beside its own title. The two modal actions pass
 * the "empty" layout template and set no title.
 */
using domain.theme;
using @global.helper;
using System.Collections.Generic;
using System.Web.Mvc;

namespace framework.web.logistica.Controllers {
    [Session.SessionCheck]
    public class ReportesController : Controller {

        public ReportesController() {
            // Keys are the lowercased action names, e.g. "reportecarteraproveedor" for
            // ReporteCarteraProveedor. The modal actions have no key. Setting ViewBag here writes
            // into the controller's ViewData, which is created on first access and kept for the
            // request, so the action still sees these entries later.
            ViewBag.DepFilesJs = new Dictionary<string, dynamic> {
                ["reportes"] = new List<string> { "~/Content/Reportes/Reportes.js" },
                ["resumen"] = new List<string> { "~/Content/Reportes/Resumen.js" },
                ["reportecarteraproveedor"] = new List<string>
                {
                    "~/Content/Reportes/ReporteCarteraProveedor.js"
                },
                ["reporteestadisticos"] = new List<string>
                {
                    "~/Content/Reportes/ReporteEstadisticos.js"
                },
                ["resumencompras"] = new List<string>
                {
                    "~/Content/Reportes/ResumenCompras.js"
                },
                ["reportecompradetalladas"] = new List<string>
                {
                    "~/Content/Reportes/ReporteCompraDetalladas.js"
                },
                ["reportesegcompras"] = new List<string>
                {
                    "~/Content/Reportes/ReporteSegCompras.js"
                },
            };

            // Only "resumen" and "reportes" have stylesheets, so the other five report actions get
            // scripts alone.
            ViewBag.DepFilesCss = new Dictionary<string, dynamic> {
                ["resumen"] = new List<string> { "~/Content/Reportes/Resumen.css" },
                ["reportes"] = new List<string> { "~/Content/Reportes/Reportes.css" },
            };
        }

        public ActionResult Resumen() {
            ViewBag.Title = "Resumen Compras";
            // Content wraps the theme's result in a ContentResult, so no view is looked up by the
            // action's name.
            return Content(
                Theme.GetViewLayoutTemplate(ViewData: ViewData)
            );
        }

        public ActionResult Reportes() {
            ViewBag.Title = "Reporte de Compras";
            return Content(
                Theme.GetViewLayoutTemplate(ViewData: ViewData)
            );
        }

        public ActionResult ReporteCarteraProveedor() {
            ViewBag.Title = "Cartera de proveedores";
            return Content(
                Theme.GetViewLayoutTemplate(ViewData: ViewData)
            );
        }

        public ActionResult ReporteEstadisticos() {
            ViewBag.Title = "Reporte estadístico";
            return Content(
                Theme.GetViewLayoutTemplate(ViewData: ViewData)
            );
        }

        public ActionResult ResumenCompras() {
            ViewBag.Title = "Resumen de compras";
            return Content(
                Theme.GetViewLayoutTemplate(ViewData: ViewData)
            );
        }

        public ActionResult ReporteCompraDetalladas() {
            ViewBag.Title = "Reporte de compras detalladas";
            return Content(
                Theme.GetViewLayoutTemplate(ViewData: ViewData)
            );
        }

        public ActionResult ReporteSegCompras() {
            ViewBag.Title = "Reporte de seguimiento de compras";
            return Content(
                Theme.GetViewLayoutTemplate(ViewData: ViewData)
            );
        }

        public ActionResult ModalEstadistico() {
            // ViewBag.Title stays unset here, unlike in the page actions.
            return Content(
                Theme.GetViewLayoutTemplate(ViewData: ViewData, LayoutTemplate: "empty")
            );
        }

        public ActionResult ModalDetallado() {
            // Same call as ModalEstadistico, so the two differ only in route.
            return Content(
                Theme.GetViewLayoutTemplate(ViewData: ViewData, LayoutTemplate: "empty")
            );
        }
    }
}
