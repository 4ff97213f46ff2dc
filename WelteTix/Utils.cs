using System;
using System.Text.RegularExpressions;


namespace WelteTix
{
    public static class Utils
    {
        /// <summary>
        /// The condition is used as a regex pattern, so an invalid pattern makes the Regex
        /// constructor throw ArgumentException.
        /// </summary>
        public static Boolean CheckCondition(String value, String condition)
        {
            Regex re = new Regex(condition);
            return re.IsMatch(value);
        }

        /// <summary>
        /// Returns the first run of digits, with a leading minus sign if there is one, and single
        /// separator characters allowed between digits. For "ab-12,345x" with separator ",": the
        /// digits sit at 3,4,6,7,8, first drops to 2 for the '-', and the result is "-12,345".
        /// Returns an empty string when there is no digit.
        /// </summary>
        public static String GetNumberValue(String value, String separator)
        {
            Regex re = new Regex("[0-9]");
            MatchCollection matches = re.Matches(value);
            if (matches.Count > 0)
            {
                bool isNumber = true;
                int first = matches[0].Index;
                int last = first;
    
                if (first > 0)
                {
                    if (value[first - 1] == '-')
                    {
                        first--;
                    }
                }

                // Each step extends last only across an adjacent digit or across one separator
                // character. The first other gap stops the scan, so for "1 2" the result is "1".
                // Because one character is compared, a separator longer than one character never
                // matches.
                for (int i = 0; i < matches.Count - 1 && isNumber != false; i++)
                {
                    if (matches[i + 1].Index - matches[i].Index == 1)
                    {
                        last = matches[i + 1].Index;
                    }
                    else if (matches[i + 1].Index - matches[i].Index == 2 && value.Substring(matches[i].Index + 1, 1) == separator)
                    {
                        last = matches[i + 1].Index;
                    }
                    else
                    {
                        isNumber = false;
                    }
                }

             
               // The substring runs from first to last inclusive, which is why the length is last
               // - first + 1.
               return value.Substring(first, last - first + 1);
                 
            }
            return String.Empty;
        }

        /// <summary>
        /// Every placeholder test uses the original url, while replacements build up in urlText, so
        /// each placeholder is handled once in this fixed order.
        /// </summary>
        public static string BuildUrl(String url, String value)
        {
            string urlText = url;

            if (url.Contains("%googleurl%"))
            {
                urlText = ReplaceGoogleUrl(urlText);


                // The client value is appended to the end of the whole URL, not placed where
                // %googleurl% was.
                if (MenuController.Configuration.Settings.ContainsKey("googleClientUrl"))
                {
                    urlText = urlText + MenuController.Configuration.Settings["googleClientUrl"];
                }

            }

            

            if (url.Contains("%selectedText%"))
            {
                // Quotes are added only when the option is set and the template contains lowercase
                // "google", because the Contains check is case-sensitive.
                if (MenuController.Configuration.GoogleAddQuotesArroundSearch && url.Contains("google"))
                {
                    urlText = urlText.Replace("%selectedText%", "\"" + value + "\"");
                }
                else
                {
                    urlText = urlText.Replace("%selectedText%", value);
                }
            }

            if (url.Contains("%wpLang%"))
            {
                if (string.IsNullOrEmpty(MenuController.Configuration.WikiLanguage))
                {
                    urlText = urlText.Replace("%wpLang%", "en");

                }
                else
                {
                    urlText = urlText.Replace("%wpLang%", MenuController.Configuration.WikiLanguage);
                }

            }

            if (url.Contains("%GoogleMapsHome%"))
            {

                // An empty setting opens a blocking dialog. Whatever is entered, even an empty
                // string, is stored and saved before it is substituted. The work and country
                // blocks below follow the same pattern.
                if (string.IsNullOrEmpty(MenuController.Configuration.GoogleMapsHome))
                {
                    Forms.frmInputBox input = new Forms.frmInputBox();
                    input.LabelText = "Please enter your home location for Google Maps!!";
                    input.Text = "Home Location:";

                    input.TopMost = true;
                    input.ShowDialog();

                    MenuController.Configuration.GoogleMapsHome = input.Value;
                    MenuController.Configuration.SaveSettings();

                }

                urlText = urlText.Replace("%GoogleMapsHome%", MenuController.Configuration.GoogleMapsHome);

            }

            if (url.Contains("%GoogleMapsWork%"))
            {

                if (string.IsNullOrEmpty(MenuController.Configuration.GoogleMapsWork))
                {
                    Forms.frmInputBox input = new Forms.frmInputBox();
                    input.LabelText = "Please enter your work location for Google Maps!!";
                    input.Text = "Work Location:";

                    input.TopMost = true;
                    input.ShowDialog();

                    MenuController.Configuration.GoogleMapsWork = input.Value;
                    MenuController.Configuration.SaveSettings();

                }

                urlText = urlText.Replace("%GoogleMapsWork%", MenuController.Configuration.GoogleMapsWork);

            }



            if (url.Contains("%hwGoogleMapsCountry%"))
            {

                if (string.IsNullOrEmpty(MenuController.Configuration.GoogleMapsCountry))
                {
                    Forms.frmInputBox input = new Forms.frmInputBox();
                    input.LabelText = "Please enter your country location for Google Maps!!";
                    input.Text = "Country Location:";

                    input.TopMost = true;
                    input.ShowDialog();

                    MenuController.Configuration.GoogleMapsCountry = input.Value;
                    MenuController.Configuration.SaveSettings();

                }

                urlText = urlText.Replace("%hwGoogleMapsCountry%", MenuController.Configuration.GoogleMapsCountry);

            }


            if (url.Contains("%title%"))
            {

                urlText = urlText.Replace("%title%", MenuController.CurrentWindowTitle);

            }

            if (url.Contains("%emailquery%"))
            {
                string subject = value;

                // Values longer than 103 characters are cut to 100 plus "...", so a 150-character
                // value gives a 103-character subject and a 103-character value stays whole. The
                // body always carries the full value.
                if (value.Length > 103)
                {
                    subject = value.Substring(0, 100) + "...";
                }

                subject = "Mellanix: " + subject;

                string emailquery = "subject=" + subject + "&body=" + value;
                urlText = urlText.Replace("%emailquery%", emailquery);
            }

            return urlText;
        }

        private static string ReplaceGoogleUrl(String url)
        {
            if (string.IsNullOrEmpty(MenuController.Configuration.GoogleLocale))
            {
                /* Find Out Which Google To ISSUE */
                string CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

                // Takes everything after the first '-', so "en-GB" gives "GB". With no '-',
                // IndexOf returns -1 and the whole name is used, so "en" stays "en".
                string LocaleDomain = CurrentCulture.Substring(CurrentCulture.IndexOf('-') + 1);

                if (MenuController.Configuration.Googleurls.ContainsKey(LocaleDomain))
                {
                    String CurrentValue = string.Empty;
                    if (MenuController.Configuration.Googleurls.TryGetValue(LocaleDomain, out CurrentValue))
                    {

                        return url.Replace("%googleurl%", CurrentValue);
                    }

                }

                return url.Replace("%googleurl%", "www.google.com");
            }
            else
            {

                if (MenuController.Configuration.Googleurls.ContainsKey(MenuController.Configuration.GoogleLocale))
                {
                    String CurrentValue = string.Empty;
                    if (MenuController.Configuration.Googleurls.TryGetValue(MenuController.Configuration.GoogleLocale, out CurrentValue))
                    {

                        return url.Replace("%googleurl%", CurrentValue);
                    }
                }
                return url.Replace("%googleurl%", "www.google.com");
            }

        }
    }
}
