/*
 * Serves the pages of a maintenance area: each action sets ViewBag values, mostly a title, and
 * returns as raw content the string that Theme builds from ViewData, the "aceAdmin" name and, for
 * some pages, "empty" or a sidebar layout with a named view. The constructor fills two ViewBag
 * dictionaries of script and stylesheet paths before any action runs, so every page's ViewData
 * carries them. Record pages take an id and turn it into a Condition string that also filters by
 * the company held in the session; the clients and suppliers record pages also treat the id
 * "CREAR" as a create mode.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using global.helper;
using domain.theme;

namespace framework.web.logistica.Controllers
{
    [Session.SessionCheck()]
    public class MantenimientoController : Controller
    {
        // GET: Mantenimiento
        public MantenimientoController()
        {
            #region CARGA DE ARCHIVOS JS
            // Keys are lowercase page names and each value is a list, so one page can pull in
            // several scripts; pages with no key here get none from this dictionary.
            ViewBag.DepFilesJs = new Dictionary<string, object>
            {
                { "configuraciones", new List<string> { "~/Content/Mantenimiento/Configuraciones.js" } },
                { "categorias", new List<string> { "~/Content/Mantenimiento/Categorias.js" } },
                { "servicio", new List<string> { "~/Content/Mantenimiento/Servicio.js" } },
                { "servicioregistro", new List<string> { "~/Content/Mantenimiento/ServicioRegistro.js" } },
                { "proveedores", new List<string> { "~/Content/Mantenimiento/Proveedores.js" } },
                { "proveedoresregistro", new List<string> { "~/Content/Mantenimiento/ProveedoresRegistro.js" } },
                { "clientes", new List<string> { "~/Content/Mantenimiento/Clientes.js" } },
                { "clientesregistro", new List<string> { "~/Content/Mantenimiento/ClientesRegistro.js" } },
                { "busquedaproductocompra", new List<string> { "~/Content/Mantenimiento/BusquedaProductoCompra.js" } },
                { "busquedaproductoordencompra", new List<string> { "~/Content/Mantenimiento/BusquedaProductoOrdenCompra.js" } },
                { "cargardatos", new List<string> { "~/Content/Mantenimiento/CargarDatos.js" } }
            };
            #endregion

            #region CARGA DE ARCHIVOS CSS


            // Only two pages get stylesheets, and the "productoregistro" key maps to the shared
            // ModalGlobal.css rather than a file named after the page.
            ViewBag.DepFilesCss = new Dictionary<string, object>
            {
                { "configuraciones", new List<string> { "~/Content/Mantenimiento/Configuraciones.css" } },
                { "productoregistro", new List<string> { "~/Content/Mantenimiento/ModalGlobal.css" } }
            };
            #endregion
        }

        // CARGAR DATOS
        public ActionResult CargarDatos()
        {
            ViewBag.Title = "Carga Masiva de Datos";
            // Full pages pass three arguments; the variants with a fourth "empty" argument are
            // used for the create, cost-centre and search pages.
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin"));
        }

        //Registro de Centro de Costos
        // GET: Mantenimiento
        public ActionResult CentroCostoRegistro()
        {
            ViewBag.Title = "Registro Centro de Costo";
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin", "empty"));
        }

        // CONFIGURACIONES
        public ActionResult Configuraciones()
        {
            ViewBag.Title = "Configuraciones";
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin"));
        }

        // CATEGORIAS
        public ActionResult Categorias()
        {
            ViewBag.Title = "Categorias";
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin"));
        }

        // PRODUCTOS
        public ActionResult Productos()
        {
            ViewBag.Title = "Productos";
            // Unlike most actions, the view name "productos_logistica" and the "page-sidebar"
            // layout are named explicitly here.
            return Content(Theme.GetLayoutTemplateWithView(ViewData, "aceAdmin", "page-sidebar", "productos_logistica"));
        }

        public ActionResult ProductoRegistro(string id)
        {
            ViewBag.Title = "Registro de Productos";

            // With id A'1 the quote is doubled, giving C_PRODUCTO = 'A''1' AND C_EMPRESA =
            // '<session value>', and the session value is inserted as it is. ToString throws if
            // SESSION_EMPRESA is missing, but only when an id is given. A null id leaves Condition
            // unset.
            if (id != null)
                ViewBag.Condition = string.Format(@"C_PRODUCTO = '{0}' AND C_EMPRESA = '{1}'", id.Replace("'", "''"), Session["SESSION_EMPRESA"].ToString());

            return Content(Theme.GetLayoutTemplateWithView(ViewData, "aceAdmin", "page-sidebar", "productos_registro_logistica"));
        }

        // SERVICIOS
        public ActionResult Servicio()
        {
            ViewBag.Title = "Servicios";
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin"));
        }

        public ActionResult ServicioRegistro(string id)
        {
            ViewBag.Title = "Registro de Servicios";

            // Same condition as for products, built on C_PRODUCTO, but this page uses the default
            // layout call rather than a named view.
            if (id != null)
                ViewBag.Condition = string.Format(@"C_PRODUCTO='{0}' AND C_EMPRESA = '{1}'", id.Replace("'", "''"), Session["SESSION_EMPRESA"].ToString());

            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin"));
        }

        // CLIENTES
        public ActionResult Clientes()
        {
            ViewBag.Title = "Clientes";
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin"));
        }

        public ActionResult ClientesRegistro(string id)
        {
            ViewBag.Title = "Registro de Clientes";

            // The comparison upper-cases the id, so "crear", "Crear" and "CREAR" all mean create
            // mode and set no Condition. Any other non-null id, for example 123, gives C_CLIENTE =
            // '123' plus the company filter.
            if (id != null && !id.ToUpper().Equals("CREAR"))
                ViewBag.Condition = string.Format(@"C_CLIENTE = '{0}' AND C_EMPRESA = '{1}'", id.Replace("'", "''"), Session["SESSION_EMPRESA"].ToString());

            // Create mode sets Crear and returns the "empty" variant. Editing and a null id both
            // fall through to the default call below.
            if (id != null && id.ToUpper().Equals("CREAR"))
            {
                ViewBag.Crear = true;
                return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin", "empty"));
            }

            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin"));
        }

        //busqueda de clientes 
        public ActionResult BusquedaCliente()
        {
            // No title is set, so only the dependency dictionaries from the constructor reach the
            // template.
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin", "empty"));
        }

        // PROVEEDORES
        public ActionResult Proveedores()
        {
            ViewBag.Title = "Mis Proveedores";
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin"));
        }

        public ActionResult ProveedoresRegistro(string id)
        {
            ViewBag.Title = "Registro de Proveedores";

            // Same create-or-edit split as for clients, keyed on C_PROVEEDOR.
            if (id != null && !id.ToUpper().Equals("CREAR"))
                ViewBag.Condition = string.Format(@"C_PROVEEDOR = '{0}' AND C_EMPRESA = '{1}'", id.Replace("'", "''"), Session["SESSION_EMPRESA"].ToString());

            if (id != null && id.ToUpper().Equals("CREAR"))
            {
                ViewBag.Crear = true;
                return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin", "empty"));
            }

            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin"));
        }


        //busqueda de proveedores 
        public ActionResult BusquedaProveedor()
        {
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin", "empty"));
        }


        //Busqueda de producto

        public ActionResult BusquedaProductoCompra()
        {
            // Its script is found in DepFilesJs under "busquedaproductocompra"; the planning and
            // guide searches below have no script entry.
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin", "empty"));
        }

        public ActionResult BusquedaProductoOrdenCompra()
        {
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin", "empty"));
        }

        public ActionResult BusquedaPlanContable()
        {
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin", "empty"));
        }

        public ActionResult BusquedaProductoGuia()
        {
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, "aceAdmin", "empty"));
        }

    }
}
