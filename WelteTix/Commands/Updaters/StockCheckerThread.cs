/*
 * Asks a web endpoint whether the selected text is available for a given info pane, and enables
 * the menu item when the answer is yes.
 */
using System;
using System.IO;
using WelteTix.Menu;

namespace WelteTix.Commands.Updaters
{
    class StockCheckerThread : WebUpdaterBase<bool>
    {
        private string _infopaneid;
        private string _value;
        private HyperwordMenuItem _menuItem;

        public StockCheckerThread(string infopaneid, string value, HyperwordMenuItem menuItem)
        {
            this._infopaneid = infopaneid;
            this._value = value;
            this._menuItem = menuItem;
        }

        public bool Run()
        {
            try
            {
                string ispurl = "http://www.wordmenu.example/hwserver/norvotos/infopanes/{infopaneid}/isavailable.php?keyword=%selectedText%";
                ispurl = ispurl.Replace("{infopaneid}", _infopaneid);
                // The selected text is percent-escaped before it goes into the query string, so
                // spaces or ampersands cannot break the URL.
                ispurl = ispurl.Replace("%selectedText%", Uri.EscapeDataString(_value));
                bool val = Run(ispurl, null, "GET");
                if (val)
                {
                    _menuItem.Enabled = true;
                }
                return val;

            }
            catch (Exception)
            {
                return false;
            }
        }

        protected override bool ConvertResponseToResult(System.IO.TextReader stream)
        {
            using (TextReader reader = stream)
            {
                // The reader is disposed here, and only a body of exactly "1" counts as available;
                // "1" followed by a newline gives false.
                return reader.ReadToEnd() == "1";
            }  
        }
    }
}
