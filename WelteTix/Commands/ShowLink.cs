/*
 * Turns a command's URL template and the entered text into a ShowLink callback that carries the
 * target URL and the HTTP method. The template is chosen by key: "_" first, then
 * Configuration.DEFAULT_URL_TAG_NAME, then "US". For a POST template the query part is split off
 * into the result's parameters, and only the path stays in Text. A command with no templates
 * returns the text itself as a GET link, and if the text is also empty the result is null.
 */
using System;
using System.Collections.Generic;
using WelteTix.Settings;

namespace WelteTix.Commands
{
    public class ShowLink : IMellanixCommand
    {
        public ShowLink()
        {
        }

        /// <summary>
        /// Implements the command ShowLink interface
        /// </summary>
        /// <param name="value">text to lookup</param>
        /// <param name="commandData">command properties</param>
        public object Execute(string value, CommandItem commandData, bool valueChanged, bool mouseHover)
        {
            // A null or empty Urls dictionary falls through to the raw-text branch.
            if (commandData.Urls != null && commandData.Urls.Count > 0)
            {
                // The templates put the text into a query, so '&', '=', '#' and '?' in it are
                // encoded too.
                value = Uri.EscapeDataString(value ?? string.Empty);
                ConfigInterup.ItemUrl url;
                string result = string.Empty;
                if (commandData.Urls.ContainsKey("_"))
                {
                    url = commandData.Urls["_"];
                    result = Utils.BuildUrl(url.Url, value);
                }
                else if (commandData.Urls.ContainsKey(Configuration.DEFAULT_URL_TAG_NAME))
                {
                    url = commandData.Urls[Configuration.DEFAULT_URL_TAG_NAME];
                    result = Utils.BuildUrl(url.Url, value);
                }
                else
                {
                    // When neither preferred key exists, "US" must be present, otherwise the
                    // indexer throws KeyNotFoundException.
                    url = commandData.Urls["US"];
                    result = Utils.BuildUrl(url.Url, value);
                }
                CallBackResult r = new CallBackResult();
                r.Text = result;
                r.Code = (int)ResultCodes.ShowLink;
                // SplitPostParams adds the form fields to this same dictionary next to "method". A
                // form field that is itself named "method" would make Add throw.
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("method", url.Method);
                r.Parameters = parameters;
                if (url.Method == "POST")
                {
                    r.Text = SplitPostParams(r.Text, ref parameters);
                }
                return r;
            }
            else if (value.Length > 0)
            {
                // The text is not escaped here because it is passed on as the URL itself.
                CallBackResult r = new CallBackResult();
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("method", "GET");
                r.Parameters = parameters;
                r.Text = value;
                r.Code = (int)ResultCodes.ShowLink;
                return r;
            }
            return null;
        }

        /// <summary>
        /// Example: "path?q=a&amp;lang=en" returns "path" and adds q=a and lang=en. The values stay
        /// in their encoded form, and a key that appears twice makes Add throw.
        /// </summary>
        private String SplitPostParams(string url, ref Dictionary<string, string> parameters)
        {
            // A link without a query posts no parameters.
            if (url.IndexOf('?') < 0)
                return url;
            string urlPath = url.Substring(0, url.IndexOf('?'));
            string urlParams = url.Substring(url.IndexOf('?') + 1);
            string[] chunk = urlParams.Split(new char[]{'&'});
            foreach (var item in chunk)
            {
                // A part without '=', such as the empty one after a trailing '&', is skipped.
                if (item.IndexOf('=') < 0)
                    continue;
                string key = item.Substring(0, item.IndexOf('='));
                // Only the first '=' splits the pair, so "a=b=c" gives key "a" and value "b=c".
                string value = item.Substring(item.IndexOf('=') + 1);
                parameters.Add(key, value);
            }
            return urlPath;
        }
    }
}
