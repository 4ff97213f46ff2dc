/*
 * Posts a menu value as a link comment to a Facebook wall through the REST API, after letting the
 * user edit it. Execute runs the edit dialog and then DoPost, each on an STA thread it waits for.
 * DoPost reuses the session key and user id kept in the configuration when both are set, and
 * otherwise requests a token, shows a login form and fetches a new session. CallFaceBook signs
 * every request and stores the session after each success. After an error reply it clears the
 * session and, if a stored session was in use, reruns DoPost once to log in afresh.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Xml;
using WelteTix.Forms;
using WelteTix.Settings;
using System.Threading;

namespace WelteTix.Commands.Share
{
    public class FacebookCommand : IMellanixCommand
    {
        private string _value;
        /// <summary>
        /// Set by ShowValueToEdit when the edit dialog is not confirmed, telling Execute to skip
        /// posting.
        /// </summary>
        private bool _terminate;

        /// <summary>
        /// True while a stored session is in use. CallFaceBook retries through DoPost only in that
        /// state and clears the flag first, so the retry happens at most once.
        /// </summary>
        private bool _credentials_exist;
        private string _apiKey = "YOUR_FACEBOOK_API_KEY";
        private string _secret = "YOUR_FACEBOOK_APP_SECRET";

        /// <summary>
        /// Filled in order by GetAuthToken, then GetSession, which also sets _uid; PostToWall sends
        /// _session and _uid.
        /// </summary>
        private string _authToken = string.Empty;
        private string _session = string.Empty;
        private string _uid = string.Empty;

        public FacebookCommand()
        {

        }

        public object Execute(string value, CommandItem commandData, bool valueChanged, bool mouseHover)
        {
            if (!mouseHover)
            {
                this._value = value;
                _terminate = false;
                Thread t = new Thread(new ThreadStart(ShowValueToEdit));
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                // Join blocks the calling thread until the dialog closes and again until posting
                // finishes, so the steps run in order and Execute returns only afterwards.
                t.Join();

                if (_terminate)
                    return null;

                t = new Thread(DoPost);
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                t.Join();
            }

            return null;
        }



        private void ShowValueToEdit()
        {
            // The dialog opens with the value to post; on OK the edited text replaces it.
            frmMultiLineInputBox form = new frmMultiLineInputBox();
            form.Text = "Facebook:";
            form.ResetTextLimit();
            form.SetText(this._value);
            form.ShowDialog();
            if (form.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                this._value = form.EditedText;
            }
            else
            {
                _terminate = true;
                return;
            }
        }


        private void DoPost()
        {
            try
            {
                // Either field being empty counts as no stored login.
                if (string.IsNullOrEmpty(MenuController.Configuration.FacebookSessionKey) || string.IsNullOrEmpty(MenuController.Configuration.FacebookUid))
                {
                    _credentials_exist = false;
                    // GetAuthToken and GetSession throw when a request fails or the reply lacks the
                    // element they read, for example if the user closed the login form without
                    // signing in.
                    _authToken = GetAuthToken();
                    Login();
                    _session = GetSession();

                    // An error reply on this path ends with the failure message; no retry follows
                    // because _credentials_exist is false.
                    if (PostToWall().Contains("error_code"))
                    {
                        System.Windows.MessageBox.Show("Fail to post message", "FaceBook");
                        return;
                    }
                }
                else
                {
                    _credentials_exist = true;
                    _session = MenuController.Configuration.FacebookSessionKey;
                    _uid = MenuController.Configuration.FacebookUid;
                    // On an error reply CallFaceBook has already signed in and posted again through
                    // DoPost, which told the user how that went.
                    if (PostToWall().Contains("error_code"))
                        return;
                }
            }
            catch
            {
                // Any exception ends here, including one from the XML reads or from a nested
                // retry.
                System.Windows.MessageBox.Show("Fail to post message", "FaceBook");
                return;
            }

            System.Windows.MessageBox.Show("Message posted.");
        }
        
        private void Login()
        {
            // The token from GetAuthToken goes into the login address together with the API key
            // and the requested read and publish permissions.
            string authorizeUrl = "http://www.facebook.com/login.php?api_key=" + _apiKey + "&v=1.0&popup=&req_perms=read_stream,publish_stream&auth_token=" + _authToken;

            frmShareLogin loginform = new frmShareLogin();
            loginform.Login(authorizeUrl);
        }

        private string PostToWall()
        {
            // links.post sends the edited text as the comment on a fixed link; the sorted
            // dictionary keeps the keys in the order the signature needs.
            var parameters = new SortedDictionary<string, string>();
            parameters.Add("method", "links.post");
            parameters.Add("session_key", _session);
            parameters.Add("uid", _uid);
            parameters.Add("url", "http://www.mellanix.example/");
            parameters.Add("comment", _value);
            parameters.Add("status_includes_verb", "1");
            return CallFaceBook(parameters);
        }

        private string GetAuthToken()
        {
            var parameters = new SortedDictionary<string, string>();
            parameters.Add("method", "facebook.auth.createToken");

            string postResult = CallFaceBook(parameters);
            var doc = new XmlDocument();
            doc.LoadXml(postResult);
            // Throws if the reply has no auth_createToken_response element, which DoPost catches.
            return doc.GetElementsByTagName("auth_createToken_response")[0].InnerXml;
        }

        private string GetSession()
        {
            var parameters = new SortedDictionary<string, string>();
            parameters.Add("method", "facebook.auth.getSession");
            parameters.Add("auth_token", _authToken);

            string postResult = CallFaceBook(parameters);
            var doc = new XmlDocument();
            doc.LoadXml(postResult);
            // _uid is read from the reply here, before the session key is returned.
            _uid = doc.GetElementsByTagName("uid")[0].InnerXml;

            return doc.GetElementsByTagName("session_key")[0].InnerXml;
        }

        private string CallFaceBook(SortedDictionary<string, string> parameters)
        {
            // Common fields go in before the signature, and sig is added last so it covers every
            // other field. Add throws on a repeated key, so each call needs a fresh dictionary.
            // call_id uses clock ticks so successive calls carry increasing ids.
            parameters.Add("api_key", _apiKey);
            parameters.Add("v", "1.0");
            parameters.Add("call_id", System.DateTime.Now.Ticks.ToString());
            parameters.Add("format", "XML");
            parameters.Add("sig", GenerateFacebookParametersMD5Hash(parameters, _secret));

            string result;
            using (WebClient wc = new WebClient())
            {
                string url = string.Format("https://api.facebook.com/restserver.php?{0}",
                                       BuildFacebookPostString(parameters));
                // The signed parameters travel in the query string of a GET request made by
                // DownloadString.
                result = wc.DownloadString(url);

                // An error reply clears the stored session in memory without saving settings. Any
                // other reply stores the current _session and _uid and saves, so the pair saved
                // after a successful post is the one that post used.
                if (result.Contains("error_code"))
                {
                    MenuController.Configuration.FacebookSessionKey = string.Empty;
                    MenuController.Configuration.FacebookUid = string.Empty;

                    if (_credentials_exist)
                    {
                        _credentials_exist = false;
                        DoPost();
                    }
                }
                else
                {
                    MenuController.Configuration.FacebookSessionKey = _session;
                    MenuController.Configuration.FacebookUid = _uid;
                    MenuController.Configuration.SaveSettings();
                }
            }

            return result;
        }

        /// <summary>
        /// Joins key=value for each key in sorted order with no separator, appends the secret and
        /// returns the lowercase hex MD5; a=1 and b=2 with secret S hash the text a=1b=2S. Values
        /// go in raw here, while the query string encodes them.
        /// </summary>
        private string GenerateFacebookParametersMD5Hash(SortedDictionary<string, string> parameters, string facebookSecret)
        {
            StringBuilder hashInput = new StringBuilder();
            foreach (string key in parameters.Keys)
            {
                hashInput.Append(string.Format(
                  System.Globalization.CultureInfo.InvariantCulture, "{0}={1}", key, parameters[key]));
            }
            hashInput.Append(facebookSecret);

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] data = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(hashInput.ToString()));
            StringBuilder returnValue = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                returnValue.Append(data[i].ToString("x2"));
            }
            return returnValue.ToString().ToLower();
        }

        private string BuildFacebookPostString(SortedDictionary<string, string> parameters)
        {
            StringBuilder buildPostString = new StringBuilder();
            foreach (string key in parameters.Keys)
            {
                buildPostString.Append(key + "=" + HttpUtility.UrlEncode(parameters[key]) + "&");
            }
            // Drops the trailing ampersand; CallFaceBook always passes several parameters, so the
            // builder is never empty here.
            buildPostString.Remove(buildPostString.Length - 1, 1);
            return buildPostString.ToString();
        }
    }
}
