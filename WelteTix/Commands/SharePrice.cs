/*
 * Looks up share prices for the entered text in two HTTP steps and returns them as menu items. The
 * first step requests the Yahoo Finance lookup page and scrapes the path of its "View Quotes for
 * All Above Symbols" link from the HTML. The second step requests the quotes CSV for that path and
 * matches every line made of two quoted fields and a decimal number. Each matching line becomes a
 * menu item that links to the quote page for its first field. A failed match at either step
 * returns a single "Company not found" item, and any exception returns null.
 */
using System;
using System.Collections.Generic;
using WelteTix.ConfigInterup;
using WelteTix.Menu;
using System.Windows.Forms;
using System.IO;
using WelteTix.RequestHelpers;
using WelteTix.Settings;
using System.Text.RegularExpressions;

namespace WelteTix.Commands
{
    public class SharePrice : IMellanixCommand
    {
        public SharePrice()
        {
        }

        public object Execute(string value, CommandItem commandData, bool valueChanged, bool mouseHover)
        {
            try
            {
                HttpGetRequestHelper requestHelper = new HttpGetRequestHelper();
                Dictionary<string, string> urlParameters = new Dictionary<string, string>();
                urlParameters.Add("s", value);
                urlParameters.Add("t", "S");
                urlParameters.Add("m", "ALL");
                string body = string.Empty;
                // The using block disposes the reader even when ReadToEnd throws.
                using (TextReader reader = requestHelper.SendRequest("http://sg.finance.yahoo.com/lookup", urlParameters))
                {
                    body = reader.ReadToEnd();
                }
                Match match = Regex.Match(body, "a href=\"\\/q([^>]*)\"\\>View Quotes for All Above Symbols");
                if (match.Success == false)
                {
                    return GetCompanyNotFound();
                }
                // Strips the anchor markup around the match. For example, a href="/q?s=ABC">View
                // Quotes for All Above Symbols becomes "/q?s=ABC", which is appended directly to
                // the CSV address.
                string quotesPath = match.Value.Replace("a href=\"", "");
                quotesPath = quotesPath.Replace("\">View Quotes for All Above Symbols", ""); 
                urlParameters = new Dictionary<string, string>();
                urlParameters.Add("f", "snl1");
                urlParameters.Add("e", ".csv");
                using (TextReader reader = requestHelper.SendRequest("http://download.finance.yahoo.com/d/quotes.csv" + quotesPath, urlParameters))
                {
                    body = reader.ReadToEnd();
                }
                // The number must contain a decimal point, so a line whose last field is a whole
                // number such as 12 is not matched.
                match = Regex.Match(body, "\"([^\"]*)\",\"([^\"]*)\",([0-9]+)(\\.)([0-9]+)", RegexOptions.Multiline);
                if (match.Success == false)
                {
                    return GetCompanyNotFound();
                }
                List<ToolStripMenuItem> menuItem = new List<ToolStripMenuItem>();
                menuItem.Add(GetItem(match.Value));
                // ReadData continues from this first match, so the items keep the order of the CSV
                // lines.
                ReadData(match, ref menuItem);

                return menuItem;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Recursive, with one call per further match, and it stops when NextMatch reports no
        /// success.
        /// </summary>
        private void ReadData(Match m, ref List<ToolStripMenuItem> menu)
        {
            Match nextMatch = m.NextMatch();
            if (nextMatch == null || nextMatch.Success == false)
            {
                return;
            }
            menu.Add(GetItem(nextMatch.Value));
            ReadData(nextMatch, ref menu);
        }

        private HyperwordMenuItem GetItem(string value)
        {
            // Example: "ABC","Acme Corp",12.50 loses its quotes and becomes ABC,Acme Corp,12.50.
            // The label is then "Acme Corp:12.50" and the link uses "ABC".
            value = value.Replace("\"", "");
            CommandItem cmdItem = new CommandItem();
            cmdItem.Label = FormatViewText(value);
            cmdItem.Command_function = "show_link";
            cmdItem.Urls = new Dictionary<string, ItemUrl>();
            // "_" is the first URL key that ShowLink.Execute looks up.
            cmdItem.Urls.Add("_", new ItemUrl(string.Format("http://sg.finance.yahoo.com/q?s={0}", GetUrlParam(value)), "GET"));
            HyperwordMenuItem hypItem = new HyperwordMenuItem();
            hypItem.Build(cmdItem);
            return hypItem;
        }

        private string GetUrlParam(string value)
        {
             return value.Substring(0, value.IndexOf(','));
        }

        private string FormatViewText(string value)
        {
            // Takes everything after the first comma and turns the remaining commas into colons.
            return value.Substring(value.IndexOf(',')+1).Replace(",", ":");
        }

        /// <summary>
        /// Returns a single item that has text only and no command attached.
        /// </summary>
        private List<ToolStripMenuItem> GetCompanyNotFound()
        {
            ToolStripMenuItem tsMenu = new ToolStripMenuItem();
            tsMenu.Text = "Company not found";
            return new List<ToolStripMenuItem>() { tsMenu }; 
        }
    }
}
