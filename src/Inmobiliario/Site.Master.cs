/*
 * Protects postbacks on pages using this master against cross-site request forgery. Page_Init
 * takes a token from a cookie or creates one, ties view state to it through ViewStateUserKey and
 * hooks master_Page_PreLoad. On the first request that handler stores the token and user name in
 * view state, and on each postback it compares them. The logout handler signs the user out of OWIN
 * authentication.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security;

namespace Inmobiliario
{
    public partial class SiteMaster : MasterPage
    {
        private const string AntiXsrfTokenKey = "__AntiXsrfToken";
        private const string AntiXsrfUserNameKey = "__AntiXsrfUserName";
        /// <summary>
        /// Token for the current request, set in Page_Init and read in master_Page_PreLoad.
        /// </summary>
        private string _antiXsrfTokenValue;

        protected void Page_Init(object sender, EventArgs e)
        {
            // El código que se incluye a continuación ayuda a proteger frente a ataques
            // XSRF
            var requestCookie = Request.Cookies[AntiXsrfTokenKey];
            Guid requestCookieGuidValue;
            // A cookie whose value is not a Guid counts as missing, so a new token replaces it.
            if (requestCookie != null && Guid.TryParse(requestCookie.Value, out requestCookieGuidValue))
            {
                // Utilización del token Anti-XSRF de la cookie
                _antiXsrfTokenValue = requestCookie.Value;
                Page.ViewStateUserKey = _antiXsrfTokenValue;
            }
            else
            {
                // Generación de un nuevo token Anti-XSRF y almacenamiento en la cookie
                _antiXsrfTokenValue = Guid.NewGuid().ToString("N");
                // A new token is 32 hex digits (Guid format "N").
                Page.ViewStateUserKey = _antiXsrfTokenValue;

                var responseCookie = new HttpCookie(AntiXsrfTokenKey)
                {
                    HttpOnly = true,
                    Value = _antiXsrfTokenValue
                };
                // The HttpOnly cookie is marked Secure only when forms authentication requires SSL
                // and this request is HTTPS.
                if (FormsAuthentication.RequireSSL && Request.IsSecureConnection)
                {
                    responseCookie.Secure = true;
                }
                Response.Cookies.Set(responseCookie);
            }

            // The check waits for PreLoad, after view state has been loaded, so the stored values
            // can be compared.
            Page.PreLoad += master_Page_PreLoad;
        }

        protected void master_Page_PreLoad(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Establecimiento del token Anti-XSRF
                ViewState[AntiXsrfTokenKey] = Page.ViewStateUserKey;
                // A null name is stored as empty so that it compares equal to the same null name
                // on postback.
                ViewState[AntiXsrfUserNameKey] = Context.User.Identity.Name ?? String.Empty;
            }
            else
            {
                // Validación del token Anti-XSRF
                if ((string)ViewState[AntiXsrfTokenKey] != _antiXsrfTokenValue
                    || (string)ViewState[AntiXsrfUserNameKey] != (Context.User.Identity.Name ?? String.Empty))
                {
                    // Rejects a postback whose stored token or user name differs from the current
                    // cookie token or signed-in user.
                    throw new InvalidOperationException("Error de validación del token Anti-XSRF.");
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Unnamed_LoggingOut(object sender, LoginCancelEventArgs e)
        {
            // Signs out through the OWIN authentication manager when the logging-out event fires.
            Context.GetOwinContext().Authentication.SignOut();
        }
    }

}
