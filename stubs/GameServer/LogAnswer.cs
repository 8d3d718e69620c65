// Stand-in for the game's log server: POST /api/log/cdnlogp (the form ExceptionHandler sends: did
// and log, the log in Base64) keeps each log it gets, decoded, in memory.
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServerStandIn
{
    public static class LogAnswer
    {
        public const string PATH = "/api/log/cdnlogp";

        static readonly List<string> _logs = new List<string>();

        /// <summary>The logs received so far, oldest first.</summary>
        public static string[] Logs
        {
            get { lock (_logs) return _logs.ToArray(); }
        }

        public static byte[] Answer(byte[] body)
        {
            foreach (string pair in Encoding.UTF8.GetString(body).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && pair.Substring(0, eq) == "log")
                {
                    string log = Encoding.UTF8.GetString(Convert.FromBase64String(Uri.UnescapeDataString(pair.Substring(eq + 1))));
                    lock (_logs) _logs.Add(log);
                }
            }
            return Encoding.UTF8.GetBytes("OK");
        }
    }
}
