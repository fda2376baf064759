using System.Web;
using System.Web.UI;

namespace FT
{
    public class BaseUC : UserControl
    {
    }

    public class SessionManager
    {
        internal const string LoggedinUserKey = "LoggedinUser";

        public static TradingBL.User GetLoggedinUser
        {
            // Null when nobody is signed in, since no user is stored under this key.
            get { return (TradingBL.User)HttpContext.Current.Session[LoggedinUserKey]; }
        }
    }
}
