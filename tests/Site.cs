using System;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Hosting;

// A copy of the site in a temporary folder, hosted by ASP.NET in an application domain of its own.
public class Site : MarshalByRefObject
{
    public string Log
    {
        // The path belongs to whichever domain runs this getter. Through the proxy, that is the
        // hosted site, not the test runner.
        get { string log = HttpRuntime.AppDomainAppPath + "App_Data/ErrorLog.txt"; return File.Exists(log) ? File.ReadAllText(log) : ""; }
    }

    public static Site Start(string status)
    {
        // Goes four levels up from the test build output to reach the repository's src folder.
        string src = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../src"));
        string root = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid());
        foreach (string file in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
        {
            string copy = root + file.Substring(src.Length);
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        // The hosted domain loads Site from the site's own bin folder, so the test assembly has to
        // be copied there.
        File.Copy(typeof(Site).Assembly.Location, Path.Combine(root, "bin", "Tests.dll"));
        string config = Path.Combine(root, "web.config");
        // Every quoted "ON" in the file changes together, not a single named setting.
        File.WriteAllText(config, File.ReadAllText(config).Replace("\"ON\"", "\"" + status + "\""));
        // Hands back a proxy, so later calls on it run inside the new application domain.
        return (Site)ApplicationHost.CreateApplicationHost(typeof(Site), "/", root);
    }

    // Renders page?query with the session cookie given, and hands back the one the site sets.
    public string Get(string page, string query, ref string cookie)
    {
        StringWriter writer = new StringWriter();
        Request request = new Request(page, query, writer) { Cookie = cookie };
        HttpRuntime.ProcessRequest(request);
        // Processing can finish on another thread, so the output is read only after EndOfRequest
        // signals.
        request.Done.WaitOne();
        // When the site sets no cookie, the one passed in is handed back unchanged.
        cookie = request.Cookie;
        return writer.ToString();
    }

    public object Call(Func<object> f)
    {
        // The delegate runs in the hosted domain, so statics such as the menu cache are the site's
        // own.
        return f();
    }

    class Request : SimpleWorkerRequest
    {
        public string Cookie;
        public ManualResetEvent Done = new ManualResetEvent(false);

        public Request(string page, string query, TextWriter output) : base(page, query, output) { }

        public override string GetKnownRequestHeader(int index)
        {
            return index == HeaderCookie ? Cookie : base.GetKnownRequestHeader(index);
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            if (index == HeaderSetCookie)
                Cookie = value.Split(';')[0];
        }

        public override void EndOfRequest()
        {
            Done.Set();
        }
    }
}
