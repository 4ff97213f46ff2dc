/*
 * Runs the three-step OAuth 1.0 flow against Twitter and then posts a status update as the user.
 * AuthorizationLinkGet fetches a request token and builds the authorize link, AccessTokenGet
 * exchanges that token together with the user's PIN for an access token, and PostMessage sends a
 * signed form POST. Token and TokenSecret are shared state that each step overwrites with what the
 * server returned, so the steps must run in this order on one instance. oAuthWebRequest signs
 * every call through GenerateSignature from OAuthBase. WebRequest and WebResponseGet then send the
 * request and read the response body.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Web;
using System.Security.Cryptography;


namespace WelteTix.Commands.Share
{
    public class oAuthTwitter : OAuthBase
    {
        /// <summary>
        /// The member name is used as the HTTP verb and as the method in the signature, so the
        /// names must remain the exact upper-case verbs.
        /// </summary>
        public enum Method { GET, POST };
        // Over TLS, so the tokens that come back and the requests signed with them can't be read
        // on the way.
        public const string REQUEST_TOKEN = "https://twitter.com/oauth/request_token";
        public const string AUTHORIZE = "https://twitter.com/oauth/authorize";
        public const string ACCESS_TOKEN = "https://twitter.com/oauth/access_token";
        public const string POST_TO_TWITTER = "https://twitter.com/statuses/update.xml";

        /// <summary>
        /// Sent with every request, so the real values must be set through ConsumerKey and
        /// ConsumerSecret before the first call.
        /// </summary>
        private string _consumerKey = "YOUR_CONSUMER_KEY";
        private string _consumerSecret = "YOUR_CONSUMER_SECRET";
        /// <summary>
        /// Stay empty until a token response fills them, so the request-token call is signed
        /// without a token.
        /// </summary>
        private string _token = "";
        private string _tokenSecret = "";

        /// <summary>
        /// Set only by AccessTokenGet and then passed into every later signature.
        /// </summary>
        private string _pin;

        public oAuthTwitter()
        {
        }

        public string ConsumerKey
        {
            get { return _consumerKey; }
            set { _consumerKey = value; }
        }
        public string ConsumerSecret
        {
            get { return _consumerSecret; }
            set { _consumerSecret = value; }
        }
        public string Token
        {
            get { return _token; }
            set { _token = value; }
        }
        public string TokenSecret
        {
            get { return _tokenSecret; }
            set { _tokenSecret = value; }
        }

        /// <summary>
        /// Returns null when the response is empty or carries no oauth_token. For example, a
        /// response "oauth_token=abc&amp;oauth_token_secret=xyz" stores both values and returns
        /// AUTHORIZE followed by "?oauth_token=abc".
        /// </summary>
        public string AuthorizationLinkGet()
        {
            string ret = null;

            string response = oAuthWebRequest(Method.GET, REQUEST_TOKEN, String.Empty);
            if (response.Length > 0)
            {
                //response contains token and token secret.
                NameValueCollection qs = HttpUtility.ParseQueryString(response);
                if (qs[OAuthTokenKey] != null)
                {
                    Token = qs[OAuthTokenKey];
                    ret = AUTHORIZE+ "?oauth_token=" + qs[OAuthTokenKey];
                }
                if (qs[OAuthTokenSecretKey] != null)
                {
                    TokenSecret = qs[OAuthTokenSecretKey];
                }
            }
            return ret;
        }

        /// <summary>
        /// Replaces the request-token pair with the access-token pair so that later posts are
        /// signed as the user. A key missing from the response leaves the previous value in place.
        /// </summary>
        public void AccessTokenGet(string pin)
        {
            _pin = pin;

            string response = oAuthWebRequest(Method.GET, ACCESS_TOKEN, String.Empty);

            if (response.Length > 0)
            {
                //Store the Token and Token Secret
                NameValueCollection qs = HttpUtility.ParseQueryString(response);
                if (qs[OAuthTokenKey] != null)
                {
                    Token = qs[OAuthTokenKey];
                }
                if (qs[OAuthTokenSecretKey] != null)
                {
                    TokenSecret = qs[OAuthTokenSecretKey];
                }
            }
        }

        public void PostMessage(string text)
        {
            // The text is encoded, so '&', '=', '+' and '%' in it stay part of the status.
            string prefix = "source=mellanix&status=";
            string status = UrlEncode(text);
            string postData = prefix + status;
            // The response body is discarded, so a failure shows up only as an exception thrown
            // from the web request.
            oAuthWebRequest(Method.POST, POST_TO_TWITTER, postData);
        }

        /// <summary>
        /// For a POST, the form fields are first moved into the URL query so that the signature
        /// covers them. After signing, the whole signed parameter string becomes the body and the
        /// URL loses its query. For a GET, the signed parameters stay on the URL. Returns the
        /// response body.
        /// </summary>
        public string oAuthWebRequest(Method method, string url, string postData)
        {
            string outUrl = "", querystring = "", ret = "";

            //Setup postData for signing.
            //Add the postData to the querystring.
            if (method == Method.POST && postData.Length > 0)
            {
                // The fields are rebuilt as key=value pairs joined by '&'; a field named twice
                // comes back from the collection as one key.
                NameValueCollection qs = HttpUtility.ParseQueryString(postData);
                postData = "";
                foreach (string key in qs.AllKeys)
                {
                    if (postData.Length > 0)
                    {
                        postData += "&";
                    }
                    // ParseQueryString has decoded each value once; it is encoded again for signing.
                    qs[key] = UrlEncode(qs[key]);
                    postData += key + "=" + qs[key];

                }
                // Appends to an existing query, or starts a new one.
                if (url.IndexOf("?") > 0)
                {
                    url += "&";
                }
                else
                {
                    url += "?";
                }
                url += postData;
            }

            Uri uri = new Uri(url);

            // A new nonce and timestamp are made for each request, and both go into the signature.
            // The out values below provide the base URL and the parameter string that are actually
            // sent.
            string nonce = GenerateNonce();
            string timeStamp = GenerateTimeStamp();

                //Generate Signature
                string sig = GenerateSignature(uri,
                    ConsumerKey,
                    ConsumerSecret,
                    _pin ,
                    Token  ,
                    TokenSecret,
                    method.ToString(), 
                    timeStamp,
                    nonce,
                    out outUrl,
                    out querystring);


                // Added after signing, because the signature is computed over the other
                // parameters.
                querystring += "&oauth_signature=" + HttpUtility.UrlEncode(sig);

                //Convert the querystring to postData
                if (method == Method.POST)
                {
                    postData = querystring;
                    querystring = "";
                }

                // Only a GET that has parameters gets the '?', since for a POST querystring was
                // emptied above.
                if (querystring.Length > 0)
                {
                    outUrl += "?";
                }
                ret =  WebRequest(method, outUrl + querystring, postData);

            return ret;
        }

        /// <summary>
        /// Web Request Wrapper
        /// </summary>
        /// <param name="method">Http Method</param>
        /// <param name="url">Full url to the web resource</param>
        /// <param name="postData">Data to post in querystring format</param>
        /// <returns>The web server response.</returns>
        public string WebRequest(oAuthTwitter.Method method, string url, string postData)
        {
            HttpWebRequest webRequest = null;
            StreamWriter requestWriter = null;

            string responseData = "";

            webRequest = System.Net.WebRequest.Create(url) as HttpWebRequest;
            webRequest.Method = method.ToString();
            // Without this, the request first sends only the headers and waits for a 100-Continue
            // reply before sending the body.
            webRequest.ServicePoint.Expect100Continue = false;
            webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;


            if (method == Method.POST)
            {
                // The body is written as form-encoded text. The finally block closes the writer,
                // and with it the request stream, before the response is requested.
                webRequest.ContentType = "application/x-www-form-urlencoded";
                //POST the data.
                requestWriter = new StreamWriter(webRequest.GetRequestStream());
                try
                {
                    requestWriter.Write(postData);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    requestWriter.Close();
                    requestWriter=null;
                }
            }

            // Runs after the request stream is closed, so the POST body has been completely sent.
            responseData = WebResponseGet(webRequest);
            webRequest = null;

            return responseData;

        }

        /// <summary>
        /// Process the web response.
        /// </summary>
        /// <param name="webRequest">The request object.</param>
        /// <returns>The response data.</returns>
        public string WebResponseGet(HttpWebRequest webRequest)
        {
            // Reads the whole response body as one string. Any exception from GetResponse, such as
            // a WebException for an HTTP error status, is rethrown to the caller.
            StreamReader responseReader = null;
            string responseData = "";

            try
            {
                responseReader = new StreamReader(webRequest.GetResponse().GetResponseStream());
                responseData = responseReader.ReadToEnd();
            }
            catch
            {
                throw;
            }
            finally
            {
                webRequest.GetResponse().GetResponseStream().Close();
                responseReader.Close();
                responseReader = null;
            }

            return responseData;
        }

    }
}
