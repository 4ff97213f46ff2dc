/*
 * Handles an info pane command in one of two ways. ReadParams first pulls the pane id, width and
 * height out of the command parameters into fields and joins every other parameter into a query
 * string. With type "share", Execute fetches the pane's data, wraps it as a commands configuration
 * and returns menu items built from its nodes; otherwise it returns a CallBackResult that tells
 * the notifier to show a panel at the built URL with the stored size.
 */
using WelteTix.Settings;
using WelteTix.RequestHelpers;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelteTix.Menu;

namespace WelteTix.Commands
{
    public class InfoPanel : IMellanixCommand
    {
        /// <summary>
        /// These fields keep their values across calls on the same instance, so a later command
        /// lacking these keys reuses the earlier values.
        /// </summary>
        private string infopane = string.Empty;
        private string _width="530";
        private string _height = "151";

        public InfoPanel()
		{
		}

        
        public object Execute(string value, CommandItem commandData, bool valueChanged, bool mouseHover)
        {
            //Read the parameters and set the infopname id and instance id to
            //be used by the callback
            string urlparams = ReadParams(commandData);
            // No pane id means there is nothing to show.
            if (string.IsNullOrEmpty(infopane))
            {
                return null;
            }

            if (commandData.Command_params.ContainsKey("type") && commandData.Command_params["type"] == "share")
            {
                //Get the share infopanes
                HttpGetRequestHelper rh = new HttpGetRequestHelper();
                // Only the selected text is sent here, escaped, and the query string from
                // ReadParams is not used.
                string url = "http://www.infopanes.example/server/panes/infopanes/{infopaneid}/paneldata.php?keyword=%selectedText%";
                url = url.Replace("{infopaneid}", infopane);
                url = url.Replace("%selectedText%", Uri.EscapeDataString(value ?? string.Empty));

                //Send a request to the server
                System.IO.TextReader infoPaneResult = rh.SendRequest(Utils.BuildUrl(url, value), null);

                string sm;
                if (infoPaneResult != null)
                {
                    // Disposes the reader after reading the whole response body.
                    using (infoPaneResult)
                    {
                        sm = infoPaneResult.ReadToEnd();
                    }
                    // The raw response is wrapped in an object under "commands" so ConfigReader
                    // can load it as a configuration.
                    sm = "{\"commands\": " + sm + " }";
                }
                else
                {
                    return null;
                }

                ConfigReader confReader = new ConfigReader();
                Configuration conf = confReader.LoadConfiguration(sm);
                List<ToolStripMenuItem> list = new List<ToolStripMenuItem>();

                HyperwordMenuItem menu_item;
                foreach (CommandItem ci in conf.Menu.Nodes)
                {
                    menu_item = new HyperwordMenuItem();
                    menu_item.Build(ci);

                    list.Add(menu_item);
                }

                // The share branch returns a list of menu items, not a CallBackResult, so callers
                // must check the returned type.
                return list;
            }

            // The "type" key, when present, is also carried into this query string.
            string panelUrl = "http://www.infopanes.example/server/panes/infopanes/{infopaneid}/index.php?{commandParams}";
            panelUrl = panelUrl.Replace("{commandParams}", urlparams);

            //Replace the place holder {infopaneid} with the actual id
            panelUrl = panelUrl.Replace("{infopaneid}", infopane);

            //The callback result
            CallBackResult cres = new CallBackResult();

            //Action code to communicate to the jsnotifier what action to do with the text
            cres.Code = (int)ResultCodes.ShowInfoPanel;
            //The value is not used by the notifier, added for advanced implementations
            cres.Text = value;//The selected text
            cres.Parameters = new Dictionary<string, string>();
            cres.Parameters.Add("url", Utils.BuildUrl(panelUrl, value));
            cres.Parameters.Add("width", _width);
            cres.Parameters.Add("height", _height);

            return cres;
        }


        private string ReadParams(CommandItem command)
        {
            //The parameters that will be passed to the url
            string res=string.Empty;

            foreach (KeyValuePair<string, string> kv in command.Command_params)
            {
                // "infopane" is matched case-sensitively, while width and height accept any
                // casing.
                if (kv.Key == "infopane")
                {
                    infopane = kv.Value;
                }
                else if (kv.Key.ToLower() == "width")
                {
                    _width = kv.Value;
                }
                else if (kv.Key.ToLower() == "height")
                {
                    _height = kv.Value;
                }
                else
                {
                    res += string.Format("{0}={1}&", kv.Key, kv.Value);
                }
            }

            // Drops the trailing ampersand: "a=1&b=2&" becomes "a=1&b=2".
            if (res.Length > 0)
            {
                res = res.Substring(0, res.Length - 1);
            }
            return res;
        }
    }
}
