// Stand-in for OWIN and ASP.NET Identity (Microsoft.Owin.*, Microsoft.AspNet.Identity.*), which are
// not served here. Sign-in is the site's forms authentication (Account/Login.aspx); signing out of
// the application cookie ends it. The other namespaces are only imported by the pages.
using System.Web;
using System.Web.Security;

namespace Microsoft.AspNet.Identity
{
    public static class DefaultAuthenticationTypes
    {
        public const string ApplicationCookie = "ApplicationCookie";
    }
}

namespace Microsoft.Owin.Security
{
    public class AuthenticationManager
    {
        public void SignOut(params string[] authenticationTypes)
        {
            FormsAuthentication.SignOut();
        }
    }
}

namespace Microsoft.AspNet.Identity.Owin
{
    public class OwinContext
    {
        public Microsoft.Owin.Security.AuthenticationManager Authentication = new Microsoft.Owin.Security.AuthenticationManager();
    }

    public static class HttpContextExtensions
    {
        public static OwinContext GetOwinContext(this HttpContext context)
        {
            return new OwinContext();
        }
    }
}

namespace Microsoft.AspNet.Identity.EntityFramework { class imported { } }
namespace Microsoft.Owin.Builder { class imported { } }
