// Stand-in for Microsoft.AspNet.FriendlyUrls, which NuGet does not serve here.
// Only what ViewSwitcher and the application's start use: the route "AspNet.FriendlyUrls.SwitchView",
// which remembers the chosen view in a cookie and goes back to ReturnUrl; IsMobileView, which reads that choice;
// and a module that gives pages Site.Mobile.Master in the mobile view.
using System;
using System.Web;
using System.Web.Routing;
using System.Web.UI;

namespace Microsoft.AspNet.FriendlyUrls
{
    public static class RouteCollectionExtensions
    {
        /// <summary>
        /// The library's EnableFriendlyUrls also lets pages be reached without the .aspx extension;
        /// this stub only adds the view-switch route.
        /// </summary>
        public static void EnableFriendlyUrls(this RouteCollection routes)
        {
            var defaults = new RouteValueDictionary { { "enableFriendlyUrls", true } };
            routes.Add("AspNet.FriendlyUrls.SwitchView",
                new Route("__FriendlyUrls_SwitchView/{newView}", defaults, new Resolvers.SwitchViewHandler()));
        }
    }

    public class MobileMasterModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PreRequestHandlerExecute += (sender, e) =>
            {
                var context = HttpContext.Current;
                var page = context.Handler as Page;
                if (page != null && Resolvers.WebFormsFriendlyUrlResolver.IsMobileView(new HttpContextWrapper(context)))
                {
                    page.PreInit += (s, a) =>
                    {
                        if (page.MasterPageFile != null && page.MasterPageFile.EndsWith("/Site.Master"))
                        {
                            page.MasterPageFile = "~/Site.Mobile.Master";
                        }
                    };
                }
            };
        }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.AspNet.FriendlyUrls.Resolvers
{
    public class WebFormsFriendlyUrlResolver
    {
        public const string CookieName = "__FriendlyUrls_View";

        public static bool IsMobileView(HttpContextBase context)
        {
            var cookie = context.Request.Cookies[CookieName];
            if (cookie != null)
            {
                return cookie.Value == "Mobile";
            }
            return context.Request.Browser != null && context.Request.Browser.IsMobileDevice;
        }
    }

    public class SwitchViewHandler : IRouteHandler
    {
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return new SwitchView(Convert.ToString(requestContext.RouteData.Values["newView"]));
        }
    }

    public class SwitchView : IHttpHandler
    {
        private readonly string view;

        public SwitchView(string view)
        {
            this.view = view;
        }

        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.Cookies.Set(new HttpCookie(WebFormsFriendlyUrlResolver.CookieName, view) { Path = "/" });
            var returnUrl = context.Request.QueryString["ReturnUrl"];
            context.Response.Redirect(string.IsNullOrEmpty(returnUrl) ? "~/" : returnUrl, false);
        }
    }
}
