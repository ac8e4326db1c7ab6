/*
 * Handles one incoming HTTP request. It parses the path into a command and query parameters, reads
 * the body, and passes both to overridable GET and POST hooks. A subclass answers through
 * SendResponse and reaches the rest of the program through OnNotifyParam and GetSensorValue1,
 * which forward to the owning WebServer. ProcessRequest is the entry point and closes the context
 * whether or not handling succeeds.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using GHIElectronics.NETMF.Net;

namespace FEZ_PandaApplication1
{
    public class WebRequest1
    {

        protected WebServer parent;
        /// <summary>
        /// Rebuilt for every request by GetInputStream. It holds the command under the key
        /// "command", plus each query parameter.
        /// </summary>
        private Hashtable table;  //dictionary
        protected HttpListenerRequest req = null;
        protected HttpListenerContext context = null;
        public WebRequest1(WebServer value1, HttpListenerContext value2)
        {
            parent = value1;
            context = value2;
        }

        public void ProcessRequest()
        {

            try
            {

                req = context.Request;

                // Drops the leading slash, so /register?uri=x becomes register?uri=x. Methods
                // other than GET and POST reach neither hook.
                string s = req.RawUrl.Substring(1);
                if (req.HttpMethod.ToUpper() == "GET") ProcessRequestG(s);
                if (req.HttpMethod.ToUpper() == "POST") ProcessRequestP(s);

            }
            catch (Exception e)
            {
                Microsoft.SPOT.Debug.Print(e.Message);
            }
            finally
            {
                context.Close();
            }

        }


        private void ProcessRequestG(string url)
        {
            string input = GetInputStream(url);

            OnProcessRequestG(url, input, table);
        }

        private void ProcessRequestP(string url)
        {
            
            string input = GetInputStream(url);

            OnProcessRequestP(url, input, table);
        }

        private string GetInputStream(string url)
        {

            // Parsed before the hooks run, since they receive this table.
            table = new Hashtable();

            GetQueryString(url);

            Stream sw = req.InputStream;

            if (sw.Length == 0) return "";

            byte[] bodyBytes = new byte[sw.Length];

            // The body may arrive in more than one piece.
            int count = 0;
            int n;
            while (count < bodyBytes.Length && (n = sw.Read(bodyBytes, count, bodyBytes.Length - count)) > 0)
                count += n;
            // Whitespace at both ends is trimmed, so a body of only spaces comes back empty.
            string body = new string(Encoding.UTF8.GetChars(bodyBytes));
            return body.Trim();
        }


        private void GetQueryString(String url1)
        {

            // A path with no question mark, or with one but no equals sign, is stored whole as the
            // command: a?b gives the command a?b.
            if (url1.IndexOf("?") == -1)
            {
                //??が無い場合、メソッド以下であるとする。
                table.Add("command", url1);

            }
            else if (url1.IndexOf("=") == -1)
            {
                //=が無い場合でも、メソッド以下は、すべてメソッドであるとする。
                table.Add("command", url1);

            }
            else
            {
                //??がある場合、処理する。

                string[] Piece1 = url1.Split('?');

                // Only the text between the first and second question mark is parsed as
                // parameters.
                table.Add("command", Piece1[0]);

                string strParam = Piece1[1];
                string[] Params = strParam.Split('&');

                foreach (string s in Params)
                {
                    // For register?uri=u1&uri=u2&flag, the command is register and uri is u1. A
                    // repeated key keeps its first value, a piece without = is skipped, and text
                    // after a second = is dropped. Values are not URL-decoded.
                    string[] pieces = s.Split('=');

                    if (table.Contains(pieces[0]))
                    {
                    }
                    else
                    {
                        if (pieces.Length < 2)
                        {
                            continue;
                        }
                        
                        
                        table.Add(pieces[0], pieces[1]);
                    }
                }
            }
        }



        /// <summary>
        /// Closes the response after writing, so it can answer only once per request.
        /// </summary>
        protected void SendResponse(string param)
        {

            byte[] bodyBytes = Encoding.UTF8.GetBytes(param);
            context.Response.ContentLength64 = bodyBytes.Length;
            context.Response.ContentType = "text/html";
            context.Response.OutputStream.Write(bodyBytes, 0, bodyBytes.Length);
            context.Response.Close();

        }


        /// <summary>
        /// The base hooks do nothing; a request they don't answer simply has its context closed.
        /// </summary>
        protected virtual void OnProcessRequestG(string url, string input, Hashtable table)
        {
        }

        protected virtual void OnProcessRequestP(string url, string input, Hashtable table)
        {
        }

        protected void OnNotifyParam(string command, Hashtable param)
        {
            parent.OnNotifyParam(command, param);
        }

        protected Object GetSensorValue1()
        {
            return parent.GetSensorValue1();
        }
    }
}
