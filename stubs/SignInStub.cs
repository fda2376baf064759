// Stand-in for the larger site's sign-in, which is not part of this project:
// SignIn.axd?VendorId=N signs in a user with that VendorId in the session (mapped in web.config).
using System.Web;
using System.Web.SessionState;

namespace FT
{
    public class SignInStub : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            TradingBL.User objUser = new TradingBL.User();
            objUser.VendorId = context.Request.QueryString["VendorId"];
            context.Session[SessionManager.LoggedinUserKey] = objUser;
            context.Response.Write("Signed in");
        }
    }
}
