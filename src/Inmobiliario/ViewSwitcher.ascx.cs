using Microsoft.AspNet.FriendlyUrls.Resolvers;
using System;
using System.Web;
using System.Web.Routing;

namespace Inmobiliario
{
    /// <summary>
    /// Renders a link that toggles between the desktop and mobile views.
    /// </summary>
    public class ViewSwitcher : System.Web.UI.UserControl
    {
        protected string CurrentView { get; private set; }
        protected string AlternateView { get; private set; }
        protected string SwitchUrl { get; private set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            var maybeMobile = WebFormsFriendlyUrlResolver.IsMobileView(new HttpContextWrapper(Context));

            CurrentView = maybeMobile ? "Mobile" : "Desktop";
            // Always the opposite of CurrentView, so the link offers only the view not being
            // shown.
            AlternateView = maybeMobile ? "Desktop" : "Mobile";

            var routeName = "AspNet.FriendlyUrls.SwitchView";
            // If the friendly URL routes can't find the switch view route, then don't display the controls on the page.
            var switchViewRoute = RouteTable.Routes[routeName];
            if (switchViewRoute == null)
            {
                // Hidden and returning early, SwitchUrl stays null, so the markup must not rely on
                // it when this control is not visible.
                Visible = false;
                return;
            }

            // This generates a url using the friendly URLs.
            var switchUrl = GetRouteUrl(routeName, new { newView = AlternateView, enableFriendlyUrls = true });
            // Use UrlEncode because the switchToDesktopLink is returned to us url encoded from the call to this.Request.RawUrl.
            switchUrl += "?ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl);
            SwitchUrl = switchUrl;
        }
    }
}
