using System;
using System.Linq;
using System.Text.RegularExpressions;
using FT.GenericBL;
using FT.TradingBL;
using Xunit;

public class PageMenuTests
{
    /// <summary>
    /// Both sites start once and are shared by every test. Each runs with the quoted "ON" values in
    /// its web.config set to that status.
    /// </summary>
    static readonly Site On = Site.Start("ON"), Off = Site.Start("OFF");

    static string SignIn(Site site, string vendorId)
    {
        string cookie = null;
        // The sign-in handler starts the session, and the cookie it sets ties later requests to
        // that user.
        site.Get("SignIn.axd", "VendorId=" + vendorId, ref cookie);
        return cookie;
    }

    static string Menu(Site site, string page, string cookie, string query = "")
    {
        // The page name is escaped so that spaces and apostrophes survive. The extra query is
        // appended as given, so it must start with "&".
        return site.Get("Default.aspx", "Page=" + Uri.EscapeDataString(page) + query, ref cookie);
    }

    // The inner texts of the page's elements of that tag, in page order.
    static string Texts(string html, string tag)
    {
        // Only elements with plain text and no nested tags match. For example, two links give
        // "Trade Book, Ledger".
        return string.Join(", ", Regex.Matches(html, "<" + tag + "[^>]*>([^<]*)</" + tag + ">").Cast<Match>().Select(m => m.Groups[1].Value));
    }

    [Fact]
    public void ReportsPageShowsItsRowsInSequence()
    {
        string html = Menu(On, "Reports", SignIn(On, "5"));
        Assert.Equal("Reports", Texts(html, "span"));
        Assert.Equal("Trade Book, - Intraday Trades, Ledger", Texts(html, "a"));
        // The href is HTML-encoded, so the query separator appears as "&amp;".
        Assert.Contains("<a href=\"Default.aspx?Page=Reports&amp;MenuId=101\" class=\"lnkTxt pA2\">Trade Book</a>", html);
        Assert.Contains("<a href=\"Default.aspx?Page=Reports&amp;MenuId=102\" class=\"submenuText pA2\">- Intraday Trades</a>", html);
        // The shared, cached table's view is left as it was.
        Assert.Equal("", On.Call(() => NetNetMenu.GetMenuFromCache().Tables[1].DefaultView.RowFilter));
    }

    [Fact]
    public void HeadingAndIndentFollowThePage()
    {
        string cookie = SignIn(On, "5");
        string html = Menu(On, "OrderEntry", cookie);
        Assert.Equal("Place Order", Texts(html, "span"));
        Assert.Contains("class=\"lnkTxt pA2\">Equity Order</a>", html);
        Assert.Equal("", Texts(Menu(On, "General", cookie), "span"));
        Assert.Equal("", Texts(Menu(Off, "Reports", null), "span"));
    }

    [Fact]
    public void Item541NeedsAuthOnAndVendor3()
    {
        // Only vendor 3 sees Bulk Order, and only while the second-level auth setting is ON.
        Assert.Equal("Bulk Order, Equity Order", Texts(Menu(On, "OrderEntry", SignIn(On, "3")), "a"));
        Assert.Equal("Equity Order", Texts(Menu(On, "OrderEntry", SignIn(On, "5")), "a"));
        Assert.Equal("Equity Order", Texts(Menu(Off, "OrderEntry", SignIn(Off, "3")), "a"));
    }

    [Fact]
    public void RequestedMenuIdIsLeftOutAndQuotedPageNamesWork()
    {
        string cookie = SignIn(On, "5");
        // Item 102 is the one requested, so it is missing from the list.
        Assert.Equal("Trade Book, Ledger", Texts(Menu(On, "Reports", cookie, "&MenuId=102"), "a"));
        Assert.Equal("Home", Texts(Menu(On, "Trader's Desk", cookie), "a"));
    }

    [Fact]
    public void NobodySignedInIsLoggedAndShowsNoLinks()
    {
        // Earlier tests have already written to this site's log, so only the text added after this
        // point is checked.
        int logged = On.Log.Length;
        Assert.Equal("", Texts(Menu(On, "Reports", null), "a"));
        Assert.Matches("MenuUC.ascx CreatePageMenu: .*\\s+at PageMenuMUC.CreatePageMenu", On.Log.Substring(logged));
    }

    [Fact]
    public void MenuDataIsCached()
    {
        // Reference equality shows that the second call returned the cached instance instead of
        // reading the file again.
        Assert.Equal(true, On.Call(() => NetNetMenu.GetMenuFromCache() == NetNetMenu.GetMenuFromCache()));
    }

    [Fact]
    public void WriteLogAddsStackTraceOnlyWhenOn()
    {
        string trace = (string)On.Call(() =>
        {
            try { throw new Exception("failed"); }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("Test", "On", "ON", ex);
                ErrorLog.WriteLog("Test", "Off", "OFF", ex);
                return ex.StackTrace;
            }
        });
        string log = On.Log;
        Assert.Contains("Test On: failed" + Environment.NewLine + trace + Environment.NewLine, log);
        // The OFF entry is written last and carries no trace, so the log ends right after its
        // message.
        Assert.EndsWith("Test Off: failed" + Environment.NewLine, log);
    }
}
