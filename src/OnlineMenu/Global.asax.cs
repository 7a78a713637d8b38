using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using OnlineMenu.Models;

namespace OnlineMenu
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            WebApiConfig.Register(GlobalConfiguration.Configuration);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            using (var ent = new OrderEntites())
            {
                ent.Database.EnsureCreated();
            }
        }
    }
}
