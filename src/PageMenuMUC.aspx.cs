using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using FT.GenericBL;
using FT.TradingBL;
/// <summary>
/// This code should contain the list of menu Links and the process flow.
/// </summary>

public class PageMenuMUC : FT.BaseUC
{
   protected HtmlGenericControl divM;

   #region Properties

   protected System.Web.Profile.DefaultProfile Profile
   {
       get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
   }

   protected ASP.global_asax ApplicationInstance
   {
       get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
   }
   #endregion
   #region Functions

   public void CreatePageMenu(string strPageName)
   {
       try
       {
           DataSet dsMenu = NetNetMenu.GetMenuFromCache();            

           //check if datatable exist in dataset
           if (dsMenu != null && dsMenu.Tables[1].Rows.Count > 0)
           {
               string sFilterClauses;

               // Single quotes are doubled because the page name is embedded in a DataView
               // RowFilter literal; an unescaped quote would break the filter expression and land
               // in the catch block. A null name is treated as empty.
               sFilterClauses = "sPage ='" + (strPageName ?? "").Replace("'", "''") + "'";

               #region Condition based Menus
               //Condition based Menus
               if (ConfigManager.CONST_SECONDLEVEL_AUTH_STATUS == "ON")
               {
                   FT.TradingBL.User objUser = FT.SessionManager.GetLoggedinUser;
                   // Item 541 stays visible only when second-level auth is ON and the logged-in
                   // user's VendorId is exactly the string "3"; with auth OFF it is always
                   // excluded.
                   if (objUser.VendorId != "3")
                       sFilterClauses += " and nMenuId not in (541)";
               }
               else
                   sFilterClauses += " and nMenuId not in (541)";

               // Item 511 is excluded for every page and user, regardless of the auth setting.
               sFilterClauses += " and nMenuId not in (511)";
               #endregion Condition based Menus
               // A view of this request's own; the cached table's DefaultView is shared by every request.
               DataView view = new DataView(dsMenu.Tables[1]);
               view.RowFilter = sFilterClauses;
               view.Sort = "nSequence asc";

               //Clone to new datatable
               DataTable dt = dsMenu.Tables[1].Clone();
               
               //looping enumerator to items in filter view
               IEnumerator myEnumerator = view.GetEnumerator();

               //declare new datarowview object
               DataRowView drv;
               
               //Adding dropdownMenu items 
               while (myEnumerator.MoveNext())
               {
                   drv = (DataRowView)myEnumerator.Current;
                   dt.Rows.Add(drv.Row.ItemArray);
               }

               // The count is taken after copying, so the loop walks only the filtered,
               // sequence-ordered rows; an empty result adds only the heading, if any.
               int iMenuLen = dt.Rows.Count; //returning number of MenuItems                                                        
               Panel panel = null;

               Label menu = null;


               if (ConfigManager.CONST_LBS_MENUS_ALLOWED == "ON")
               {
                   if (strPageName != "")
                   {
                       menu = new Label();

                       // "OrderEntry" is shown with the heading "Place Order". General,
                       // MarketWatch and Profile get no heading, and their name is cleared, so
                       // they can never take the Reports branch below.
                       if (strPageName == "OrderEntry")
                       {
                           strPageName = "Place Order";
                           menu.Text = strPageName;
                           menu.Attributes.Add("class", "lnkTxt pA2");
                           panel = new Panel();
                           panel.Controls.Add(menu);
                           divM.Controls.Add(panel);
                       }
                       else if (strPageName == "General" || strPageName == "MarketWatch" || strPageName == "Profile")
                       {
                           strPageName = "";
                       }
                       else
                       {
                           menu.Text = strPageName;
                           menu.Attributes.Add("class", "lnkTxt pA2");
                           panel = new Panel();
                           panel.Controls.Add(menu);
                           divM.Controls.Add(panel);
                       }

                   }

               }

               // Rows are 1-based here; index iCounter - 1 reads the matching zero-based row.
               for (int iCounter = 1; iCounter <= iMenuLen; iCounter++) //Iterating Only Ture Menu Items
               {
                   string sscriptFile = dt.Rows[iCounter - 1]["sJScriptFunct"].ToString().Trim();
                   string sDisplayName = dt.Rows[iCounter - 1]["sDisplayName"].ToString().Trim();
                   string nmenuid = dt.Rows[iCounter - 1]["nMenuId"].ToString().Trim();
                   HtmlAnchor link;
                   panel = new Panel();
          
                   //Dont Show Menu Item
                   if (Request.QueryString["MenuId"] != nmenuid)
                   {

                   //Generate menu items

                   if (strPageName == "Reports")
                   {
                       //Create child Menu
                       string sIndentFlag = dt.Rows[iCounter - 1]["sIndentFlag"].ToString().Trim();
                       // On Reports only, rows flagged "Y" become indented sub-items with a "- "
                       // prefix and submenu styling.
                       if (sIndentFlag == "Y")
                       {
                           link = new HtmlAnchor();
                           link.InnerText = "- " + sDisplayName;
                           // The "~/" prefix makes the script file path app-relative; HtmlAnchor
                           // resolves it when rendering.
                           link.HRef = "~/" + sscriptFile;
                           link.Attributes.Add("class", "submenuText pA2");
                       }
                       else //All other normal ROOT type Menu
                       {
                           link = new HtmlAnchor();
                           link.InnerText = sDisplayName;
                           link.HRef = "~/" + sscriptFile;
                           link.Attributes.Add("class", "lnkTxt pA2");
                       }
                   }
                   else //for normal topdrop down menus other than MISReports
                   {

                       link = new HtmlAnchor();
                       link.InnerText = sDisplayName;
                       link.HRef = "~/" + sscriptFile;
                       link.Attributes.Add("class", "lnkTxt pA2");
                   }


                       panel.Controls.Add(link);
                       divM.Controls.Add(panel);

                   }
               }
           }
       }
       catch (Exception ex)
       {
           // Any failure, including a missing table 1 or column, is logged and swallowed, so the
           // menu may render partially or empty.
           ErrorLog.WriteLog("MenuUC.ascx", "CreatePageMenu", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
       }
   }
   #endregion
}
