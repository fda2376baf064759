using System;
using System.Configuration;
using System.IO;
using System.Web;

namespace FT.GenericBL
{
    public class GenericConfigManager
    {
        public static string EXCEPTION_STACKTRACE_STATUS
        {
            get { return ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]; }
        }
    }

    public class ErrorLog
    {
        static readonly object fileLock = new object();

        public static void WriteLog(string sSource, string sMethod, string sStackTraceStatus, Exception ex)
        {
            string sEntry = DateTime.Now + " " + sSource + " " + sMethod + ": " + ex.Message + Environment.NewLine;
            // Only the exact text "ON" adds the trace; "OFF", any other value or a missing setting
            // leaves it out.
            if (sStackTraceStatus == "ON")
                sEntry += ex.StackTrace + Environment.NewLine;
            // Requests can fail at the same time, so appends are serialised within this
            // application domain to keep entries from interleaving.
            lock (fileLock)
                File.AppendAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "ErrorLog.txt"), sEntry);
        }
    }
}
