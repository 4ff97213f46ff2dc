using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace WelteTix.RequestHelpers
{
    /// <summary>
    /// Sends form-encoded GET or POST requests and returns a reader for a 200 response, or null
    /// otherwise.
    /// </summary>
    public abstract class HttpRequestHelperBase
    {
        public HttpRequestHelperBase()
        {
        }

        protected TextReader SendRequest(string URL, Dictionary<string, string> parameters, string method)
        {
            StringBuilder paramsQuery = new StringBuilder();
            HttpWebRequest webRequest = null;

            if (method == "POST")
            {
                webRequest = (HttpWebRequest)WebRequest.Create(URL);
            }
            else
            {
                // For GET query must be after base-path
                if (parameters != null)
                {
                    // url params
                    paramsQuery = GetParams(parameters);
                    // Adds to an existing query with '&', otherwise starts one with '?'.
                    string startToken = URL.Contains('?') ? "&" : "?";
                    paramsQuery = new StringBuilder(startToken + paramsQuery.ToString());
                }

                webRequest = (HttpWebRequest)WebRequest.Create(URL + paramsQuery);
            }

            webRequest.Method = method;
            webRequest.ContentType = "application/x-www-form-urlencoded";

            //Post parameters
            if (parameters != null && method == "POST")
            {
                // here post-method params wrapping
                paramsQuery = GetParams(parameters);

                // ASCII is sufficient because UrlEncode leaves only ASCII characters.
                byte[] bytes = Encoding.ASCII.GetBytes(paramsQuery.ToString());
                // ContentLength must be set before GetRequestStream is opened.
                webRequest.ContentLength = bytes.Length; // We need to count how many bytes we're sending.

                // Request stream errors are thrown to the caller, because only the response step
                // is inside the try.
                Stream os = webRequest.GetRequestStream();

                os.Write(bytes, 0, bytes.Length); //Push it out there
                os.Close();
            }

            
            webRequest.KeepAlive = true;

            HttpWebResponse resp = null;
            try
            {
                resp = (HttpWebResponse)webRequest.GetResponse();

                if (resp.StatusCode == HttpStatusCode.OK)
                {
                    // The caller owns the reader and the response behind it and must dispose it;
                    // a reply that names no charset is read as UTF-8.
                    return string.IsNullOrEmpty(resp.CharacterSet) ? new StreamReader(resp.GetResponseStream()) : new StreamReader(resp.GetResponseStream(), Encoding.GetEncoding(resp.CharacterSet));
                }

                resp.Close();
                return null;
            }
            catch (Exception)
            {
                if (resp != null)
                    resp.Close();
                return null;
            }

        }

        private StringBuilder GetParams(Dictionary<string, string> parameters)
        {
            StringBuilder builder = new StringBuilder();

            foreach (KeyValuePair<string, string> pair in parameters)
            {
                // Keys are not encoded and every pair ends with '&', so "a=1&b=2&" is sent with a
                // trailing separator.
                builder.Append(string.Format("{0}={1}&", pair.Key, HttpUtility.UrlEncode(pair.Value)));
            }

            return builder;
        }
    }

    public class HttpGetRequestHelper : HttpRequestHelperBase, IHttpRequestHelper
    {
        public HttpGetRequestHelper()
            : base()
        {
        }

        /// <summary>
        /// Sends a GET request; the parameters are appended to the URL query.
        /// </summary>
        /// <param name="URL"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public TextReader SendRequest(string URL, Dictionary<string, string> parameters)
        {
            return SendRequest(URL, parameters, "GET");
        }
    }
}
