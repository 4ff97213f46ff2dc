/*
 * Sends text to a web translation service as a form POST and returns the raw reply text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Web.Script.Serialization;

namespace WelteTix.Commands.Updaters
{
    public class TranslateUpdater : WebUpdaterBase<string>
    {
        public TranslateUpdater()
            : base()
        {
        }

        /// <summary>
        /// from and to are passed unchanged as the source and target language, and the text is
        /// declared as UTF-8. Any exception from the request yields null rather than propagating.
        /// </summary>
        public string Run(string value, string from, string to)
        {

            Dictionary<string, string> parameters = new Dictionary<string, string>();

            parameters.Add("wl_data", value);
            parameters.Add("wl_srclang", from);
            parameters.Add("wl_trglang", to);

            // default validation parameter
            parameters.Add("wl_password", "secret");
            parameters.Add("wl_errorstyle", "1");
            parameters.Add("wl_srcenc", "UTF8");

            try
            {
                return Run("http://www.worldlingo.com/YOUR_ACCOUNT_ID/api", parameters, "POST");
            }
            catch (Exception)
            {
                return null;
            }

        }

        protected override string ConvertResponseToResult(TextReader stream)
        {
            // Disposes the reader it is given, so the caller must not use that stream afterward.
            using (stream)
            {
                return stream.ReadToEnd();
            }
        }
    }
}
