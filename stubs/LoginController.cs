// Stand-in: el inicio de sesión es de la aplicación principal, no de este módulo.
// Solo pide el código de empresa y lo deja en Session["SESSION_EMPRESA"], que leen SessionCheck y las pantallas.
using System.Web.Mvc;

namespace framework.web.logistica.Controllers
{
    public class LoginController : Controller
    {
        [HttpGet]
        public ActionResult Index()
        {
            return Formulario("");
        }

        [HttpPost]
        public ActionResult Index(string empresa, string ReturnUrl)
        {
            if (string.IsNullOrEmpty(empresa))
                return Formulario("Ingrese el código de empresa");

            Session["SESSION_EMPRESA"] = empresa;
            return Redirect(ReturnUrl ?? "~/Reportes/Resumen");
        }

        private ActionResult Formulario(string mensaje)
        {
            return Content("<!DOCTYPE html><html><head><meta charset=\"utf-8\" /><title>Iniciar sesión</title></head><body><form method=\"post\"><p>" + mensaje + "</p><label>Empresa <input name=\"empresa\" /></label> <button type=\"submit\">Ingresar</button></form></body></html>", "text/html");
        }
    }
}
