/*
 * Drives the running application over HTTP. Each test signs in through Login/Index as company E01,
 * requests a screen, and checks the HTML-decoded body. Pagina expects the full layout: title, h1
 * and sidebar. Modal expects a layout with no html tag and no sidebar. Both go through Vista,
 * which checks the view's marker div and the CSS and JS tags that Theme builds from DepFiles.
 * Condicion builds the hidden Condition input that registration screens fill with a filter made
 * from the id and the session company.
 */
using System.Net;
using Xunit;

namespace framework.web.logistica.Tests
{
    // Habla HTTP con la aplicación levantada por run.sh test (LOGISTICA_URL)
    public class PantallasTests
    {
        /// <summary>
        /// The trailing slash matters: relative paths such as "Reportes/Resumen" resolve under it,
        /// whereas without it the last segment of the base would be replaced.
        /// </summary>
        private static readonly Uri Base = new Uri(Environment.GetEnvironmentVariable("LOGISTICA_URL") ?? "http://127.0.0.1:8080/");

        private static HttpClient Cliente()
        {
            // Each client gets its own CookieContainer, so the session cookie from login reaches
            // its later requests while a fresh client starts with no company in session.
            return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = Base };
        }

        private static async Task<string> Ingresar(HttpClient cliente, string ruta)
        {
            // LoginController stores the company and redirects to ReturnUrl or ~/Reportes/Resumen.
            // The handler follows that redirect, so the OK status and body belong to the
            // destination page.
            var respuesta = await cliente.PostAsync(ruta, new FormUrlEncodedContent(new Dictionary<string, string> { ["empresa"] = "E01" }));
            Assert.Equal(HttpStatusCode.OK, respuesta.StatusCode);
            // Theme HTML-encodes ViewBag values, so decoding lets the assertions compare raw text
            // such as quotes and accented titles.
            return WebUtility.HtmlDecode(await respuesta.Content.ReadAsStringAsync());
        }

        private static async Task<string> Abrir(string ruta)
        {
            var cliente = Cliente();
            // The body is discarded; this call only leaves the session cookie in the client.
            await Ingresar(cliente, "Login/Index");
            var respuesta = await cliente.GetAsync(ruta);
            Assert.Equal(HttpStatusCode.OK, respuesta.StatusCode);
            return WebUtility.HtmlDecode(await respuesta.Content.ReadAsStringAsync());
        }

        private static string Etiqueta(string archivo)
        {
            // Mirrors the formats in Theme.Etiquetas and assumes the app sits at the site root, so
            // "Reportes/Resumen.js" becomes <script src="/Content/Reportes/Resumen.js"></script>.
            // Any name not ending in .css is treated as a script.
            return archivo.EndsWith(".css") ? "<link rel=\"stylesheet\" href=\"/Content/" + archivo + "\" />" : "<script src=\"/Content/" + archivo + "\"></script>";
        }

        private static async Task<string> Vista(string ruta, string vista, string[] archivos)
        {
            string html = await Abrir(ruta);
            // The expected empty div, whose id is the view name, shows which .html file Theme put
            // at {{View}}.
            Assert.Contains("<div id=\"" + vista + "\"></div>", html);
            // Only presence is checked: extra tags do not fail, and an empty list checks nothing.
            Assert.All(archivos, archivo => Assert.Contains(Etiqueta(archivo), html));
            return html;
        }

        private static async Task<string> Pagina(string ruta, string titulo, string vista, params string[] archivos)
        {
            string html = await Vista(ruta, vista, archivos);
            Assert.Contains("<title>" + titulo + "</title>", html);
            Assert.Contains("<h1>" + titulo + "</h1>", html);
            Assert.Contains("id=\"sidebar\"", html);
            return html;
        }

        private static async Task<string> Modal(string ruta, string vista, params string[] archivos)
        {
            string html = await Vista(ruta, vista, archivos);
            // Both checks scan the whole body, so even the word "sidebar" in plain text would fail
            // a modal.
            Assert.DoesNotContain("<html", html);
            Assert.DoesNotContain("sidebar", html);
            return html;
        }

        private static string Condicion(string condicion)
        {
            // Compared after decoding, so quotes in the value appear raw.
            return "<input type=\"hidden\" id=\"Condition\" value=\"" + condicion + "\" />";
        }

        [Fact]
        public async Task Reportes_MuestranPaginaCompleta()
        {
            await Pagina("Reportes/Resumen", "Resumen Compras", "Resumen", "Reportes/Resumen.css", "Reportes/Resumen.js");
            await Pagina("Reportes/Reportes", "Reporte de Compras", "Reportes", "Reportes/Reportes.css", "Reportes/Reportes.js");
            // The lowercase URL checks case handling: Leer matches files ignoring case, and
            // Etiquetas lowercases the action to find its DepFiles key, yet the view div and tag
            // keep their mixed case.
            await Pagina("reportes/reportesegcompras", "Reporte de seguimiento de compras", "ReporteSegCompras", "Reportes/ReporteSegCompras.js");
            foreach (var (accion, titulo) in new[] { ("ReporteCarteraProveedor", "Cartera de proveedores"), ("ReporteEstadisticos", "Reporte estadístico"), ("ResumenCompras", "Resumen de compras"), ("ReporteCompraDetalladas", "Reporte de compras detalladas") })
                await Pagina("Reportes/" + accion, titulo, accion, "Reportes/" + accion + ".js");
        }

        [Fact]
        public async Task ModalesDeReportes_UsanLayoutVacio()
        {
            await Modal("Reportes/ModalEstadistico", "ModalEstadistico");
            await Modal("Reportes/ModalDetallado", "ModalDetallado");
        }

        [Fact]
        public async Task Mantenimiento_MuestraSusPantallas()
        {
            await Pagina("Mantenimiento/Configuraciones", "Configuraciones", "Configuraciones", "Mantenimiento/Configuraciones.css", "Mantenimiento/Configuraciones.js");
            foreach (var (accion, titulo) in new[] { ("CargarDatos", "Carga Masiva de Datos"), ("Categorias", "Categorias"), ("Servicio", "Servicios"), ("Clientes", "Clientes"), ("Proveedores", "Mis Proveedores") })
                await Pagina("Mantenimiento/" + accion, titulo, accion, "Mantenimiento/" + accion + ".js");
        }

        [Fact]
        public async Task RegistrosDeMantenimiento_LlevanCondicionOCrear()
        {
            // Matching is exact, so the unspaced C_PRODUCTO='S1' of this screen must stay as it
            // is.
            Assert.Contains(Condicion("C_PRODUCTO='S1' AND C_EMPRESA = 'E01'"), await Pagina("Mantenimiento/ServicioRegistro/S1", "Registro de Servicios", "ServicioRegistro", "Mantenimiento/ServicioRegistro.js"));
            Assert.Contains(Condicion("C_CLIENTE = 'C1' AND C_EMPRESA = 'E01'"), await Pagina("Mantenimiento/ClientesRegistro/C1", "Registro de Clientes", "ClientesRegistro", "Mantenimiento/ClientesRegistro.js"));
            // An id of CREAR switches to the empty layout, sets Crear to True and leaves the
            // condition empty.
            string crear = await Modal("Mantenimiento/ProveedoresRegistro/CREAR", "ProveedoresRegistro", "Mantenimiento/ProveedoresRegistro.js");
            Assert.Contains("<input type=\"hidden\" id=\"Crear\" value=\"True\" />", crear);
            Assert.Contains(Condicion(""), crear);
        }

        [Fact]
        public async Task IdConComilla_SeDuplicaYLlevaLaEmpresa()
        {
            // The apostrophe in a'b is doubled to 'a''b' inside the quoted filter.
            Assert.Contains(Condicion("C_PROVEEDOR = 'a''b' AND C_EMPRESA = 'E01'"), await Abrir("Mantenimiento/ProveedoresRegistro/a'b"));
        }

        [Fact]
        public async Task CrearEnMinusculas_AbreLayoutVacio()
        {
            // The lowercase id crear is still treated as a create request.
            Assert.Contains("<input type=\"hidden\" id=\"Crear\" value=\"True\" />", await Modal("Mantenimiento/ClientesRegistro/crear", "ClientesRegistro"));
        }

        [Fact]
        public async Task Productos_UsanSusVistas()
        {
            // Products use views whose names differ from the action, so the marker div is
            // productos_logistica.
            await Pagina("Mantenimiento/Productos", "Productos", "productos_logistica");
            string registro = await Pagina("Mantenimiento/ProductoRegistro/P1", "Registro de Productos", "productos_registro_logistica", "Mantenimiento/ModalGlobal.css");
            Assert.Contains(Condicion("C_PRODUCTO = 'P1' AND C_EMPRESA = 'E01'"), registro);
        }

        [Fact]
        public async Task ModalesDeMantenimiento_UsanLayoutVacio()
        {
            foreach (string accion in new[] { "CentroCostoRegistro", "BusquedaCliente", "BusquedaProveedor", "BusquedaPlanContable", "BusquedaProductoGuia" })
                await Modal("Mantenimiento/" + accion, accion);
            foreach (string accion in new[] { "BusquedaProductoCompra", "BusquedaProductoOrdenCompra" })
                await Modal("Mantenimiento/" + accion, accion, "Mantenimiento/" + accion + ".js");
        }

        [Fact]
        public async Task RegistrosDeCompras_MuestranPaginaCompleta()
        {
            foreach (var (accion, titulo) in new[] { ("RegistroOrdenCompra", "Ordenes de compra"), ("RegistroGuia", "Registro Guia"), ("RegistroCompra", "Registro de Compra"), ("ComprasPorValidar", "Compras por validar"), ("Importaciones", "Registro importación") })
                await Pagina("Procesos/" + accion, titulo, accion, "Procesos/" + accion + ".js");
        }

        [Fact]
        public async Task NuevosYEdicionDeCompras()
        {
            // Each tuple holds the action, the title without an id, the title with id X1, and the
            // expected filter. NuevaCompra and ImportacionesRegistro change their title when
            // editing, and the import filter lists C_EMPRESA first.
            foreach (var (accion, nuevo, editar, condicion) in new[] {
                ("NuevaOrdenCompra", "Nueva orden de compra", "Nueva orden de compra", "C_ORDEN_COMPRA = 'X1' AND C_EMPRESA = 'E01'"),
                ("NuevaGuia", "Nueva guia", "Nueva guia", "C_COMPRA = 'X1' AND C_EMPRESA = 'E01'"),
                ("NuevaCompra", "Nueva compra", "Editar compra", "C_COMPRA = 'X1' AND C_EMPRESA = 'E01'"),
                ("ImportacionesRegistro", "Registro importación", "Editar importación", "C_EMPRESA = 'E01' AND ID_OPERACION = 'X1'") })
            {
                Assert.Contains(Condicion(""), await Pagina("Procesos/" + accion, nuevo, accion, "Procesos/" + accion + ".js"));
                // With an id, no script tags are asserted.
                Assert.Contains(Condicion(condicion), await Pagina("Procesos/" + accion + "/X1", editar, accion));
            }
        }

        [Fact]
        public async Task ImportacionConIdVacio_NoPoneCondicion()
        {
            // An empty id in the query string counts as no id: the condition stays empty and the
            // new-record title is shown.
            Assert.Contains(Condicion(""), await Pagina("Procesos/ImportacionesRegistro?id=", "Registro importación", "ImportacionesRegistro", "Procesos/OperacionesInternacionales.css"));
        }

        [Fact]
        public async Task ModalesDeCompras_UsanLayoutVacio()
        {
            foreach (string accion in new[] { "BusquedaImportacion", "BusquedaOrdenCompra", "ReenviarEmail", "EnviarEmailOc", "AdjuntarGuia", "BusquedaPedidoInterno", "VerDetalleOperacion", "EscogerProducto" })
                await Modal("Procesos/" + accion, accion);
        }

        [Fact]
        public async Task CargarXML_UsaVistaDeVentasComoCompras()
        {
            // The purchases screen reuses the ventas_xml view and sets these hidden fields to its
            // own mode and book values.
            string html = await Pagina("Procesos/CargarXML", "Cargar XML de Compras", "ventas_xml");
            Assert.Contains("id=\"ModoTrabajo\" value=\"Compras\"", html);
            Assert.Contains("id=\"Libro\" value=\"052\"", html);
            Assert.Contains("id=\"CodLibro\" value=\"COMP\"", html);
        }

        [Fact]
        public async Task SinEmpresa_VaAlInicioDeSesionYLuegoALaPantalla()
        {
            // SessionCheck answers 401 without a company, and the client is expected to end up on
            // the login form with the screen as ReturnUrl; for example, Reportes/Resumen gives
            // Login/Index?ReturnUrl=%2fReportes%2fResumen.
            foreach (string ruta in new[] { "Reportes/Resumen", "Mantenimiento/Clientes", "Procesos/RegistroGuia" })
            {
                var cliente = Cliente();
                var respuesta = await cliente.GetAsync(ruta);
                Assert.Equal(new Uri(Base, "Login/Index?ReturnUrl=%2f" + ruta.Replace("/", "%2f")), respuesta.RequestMessage!.RequestUri);
                Assert.Contains("name=\"empresa\"", await respuesta.Content.ReadAsStringAsync());
                // Posting to the same path and query lets the POST action read ReturnUrl and
                // redirect back. The second path segment (for example Resumen) names the view div
                // expected there.
                Assert.Contains("<div id=\"" + ruta.Split('/')[1] + "\"></div>", await Ingresar(cliente, respuesta.RequestMessage.RequestUri!.PathAndQuery));
            }
        }
    }
}
