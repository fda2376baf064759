using System.Configuration;
using System.Data;
using System.IO;
using System.Web;

namespace FT.TradingBL
{
    public class ConfigManager
    {
        public static string CONST_SECONDLEVEL_AUTH_STATUS
        {
            get { return ConfigurationManager.AppSettings["CONST_SECONDLEVEL_AUTH_STATUS"]; }
        }

        public static string CONST_LBS_MENUS_ALLOWED
        {
            get { return ConfigurationManager.AppSettings["CONST_LBS_MENUS_ALLOWED"]; }
        }
    }

    public class User
    {
        public string VendorId { get; set; }
    }

    public class NetNetMenu
    {
        // Table 0 is the top menu, table 1 the page menus; cached for every user.
        public static DataSet GetMenuFromCache()
        {
            DataSet dsMenu = (DataSet)HttpRuntime.Cache["NetNetMenu"];
            if (dsMenu == null)
            {
                dsMenu = new DataSet();
                dsMenu.ReadXml(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "Menu.xml"));
                // The entry has no file dependency or expiry, so changes to Menu.xml show only
                // after eviction or an application restart.
                HttpRuntime.Cache.Insert("NetNetMenu", dsMenu);
            }
            return dsMenu;
        }
    }
}
