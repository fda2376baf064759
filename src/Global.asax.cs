namespace ASP
{
    // The site's application class; App_global.asax.compiled in bin makes ASP.NET use it.
    public class global_asax : System.Web.HttpApplication
    {
    }
}
