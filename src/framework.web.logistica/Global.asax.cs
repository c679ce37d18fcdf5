/*
 * Registers one route at startup, {controller}/{action}/{id}, with only id optional and no default
 * controller or action.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace framework.web.logistica
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { id = UrlParameter.Optional });
        }
    }
}
