/*
 * Code-behind for the mobile master page; its load handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI;

namespace Inmobiliario
{
    public partial class Site_Mobile : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
