// Stand-in for Owin, Microsoft.Owin.Security and Microsoft.AspNet.Identity(.Owin), which NuGet does not serve here.
// Only what Site.Master uses: its usings, and Context.GetOwinContext().Authentication.SignOut(),
// which signs out through System.Web's forms authentication and ends the session.
using System.Web.Security;

namespace Microsoft.AspNet.Identity
{
    internal static class Identity { }
}

namespace Microsoft.AspNet.Identity.Owin
{
    internal static class IdentityOwin { }
}

namespace Microsoft.Owin.Security
{
    public class AuthenticationManager
    {
        private readonly System.Web.HttpContext context;

        public AuthenticationManager(System.Web.HttpContext context)
        {
            this.context = context;
        }

        public void SignOut()
        {
            FormsAuthentication.SignOut();
            if (context.Session != null)
            {
                context.Session.Clear();
                context.Session.Abandon();
            }
        }
    }

    public class OwinContext
    {
        public OwinContext(System.Web.HttpContext context)
        {
            Authentication = new AuthenticationManager(context);
        }

        public AuthenticationManager Authentication { get; private set; }
    }
}

namespace System.Web
{
    public static class HttpContextExtensions
    {
        public static Microsoft.Owin.Security.OwinContext GetOwinContext(this HttpContext context)
        {
            return new Microsoft.Owin.Security.OwinContext(context);
        }
    }
}
