using System.Web.Mvc;

namespace @global.helper
{
    public class Session
    {
        // Sin empresa en sesión la acción no se ejecuta: el 401 lo lleva Forms al inicio de sesión
        public class SessionCheck : ActionFilterAttribute
        {
            public override void OnActionExecuting(ActionExecutingContext filterContext)
            {
                // Only null is rejected; any stored value, even an empty one, lets the action run.
                if (filterContext.HttpContext.Session["SESSION_EMPRESA"] == null)
                    filterContext.Result = new HttpUnauthorizedResult();
            }
        }
    }
}
