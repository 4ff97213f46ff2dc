using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WelteTix.Commands;
using WelteTix.Settings;
using System.Web.Script.Serialization;

namespace WelteTix.Commands
{
    /// <summary>
    /// Builds a two-level language menu and translates text between the chosen pair. Execute
    /// returns a CallBackResult whose code and text form depend on hover. It also records the
    /// command in TranslateDefault.LastCommandData, so the "Default" entry can repeat the last
    /// pair.
    /// </summary>
    public class Translate : IMellanixSpecialMenuCommand
    {
        public static Dictionary<string, string> TranslateLanguages { get; set; }

        static Translate()
        {
            // Dictionary.Add throws on a repeated key, so every code listed here must be unique;
            // the keys are what Execute receives as "From" and "To".
            TranslateLanguages = new Dictionary<string, string>();
            
            TranslateLanguages.Add("ar", "Arabic");
            TranslateLanguages.Add("lwa_bg", "Bulgarian");
            TranslateLanguages.Add("zh_cn", "Chinese, simplified");
            TranslateLanguages.Add("zh_tw", "Chinese, traditional");
            TranslateLanguages.Add("lwa_cs", "Czech");
            TranslateLanguages.Add("lwa_da", "Danish");
            TranslateLanguages.Add("nl", "Dutch");
            TranslateLanguages.Add("en", "English");
            TranslateLanguages.Add("lwa_fa", "Farsi");
            TranslateLanguages.Add("lwa_fi", "Finnish");
            TranslateLanguages.Add("fr", "French");
            TranslateLanguages.Add("de", "German");
            TranslateLanguages.Add("el", "Greek");
            TranslateLanguages.Add("lwa_ha", "Hausa");
            TranslateLanguages.Add("lwa_he", "Hebrew");
            TranslateLanguages.Add("lwa_hi", "Hindi");
            TranslateLanguages.Add("lwa_hu", "Hungarian");
            TranslateLanguages.Add("it", "Italian");
            TranslateLanguages.Add("ja", "Japanese");
            TranslateLanguages.Add("ko", "Korean");
            TranslateLanguages.Add("lwa_no", "Norwegian");
            TranslateLanguages.Add("lwa_ps", "Pashto");
            TranslateLanguages.Add("lwa_pl", "Polish");
            TranslateLanguages.Add("pt", "Portuguese");
            TranslateLanguages.Add("lwa_ro", "Romanian");
            TranslateLanguages.Add("ru", "Russian");
            TranslateLanguages.Add("lwa_sr", "Serbian");
            TranslateLanguages.Add("es", "Spanish");
            TranslateLanguages.Add("sv", "Swedish");
            TranslateLanguages.Add("lwa_th", "Thai");
            TranslateLanguages.Add("lwa_tr", "Turkish");
            TranslateLanguages.Add("lwa_ur", "Urdu");               
        }

        /// <summary>
        /// Adds a "Default" entry and then one "X to" entry per language, each holding a child for
        /// every language, including its own. The 32 languages give 33 top-level items and 1024
        /// leaf items. parent.Childs must already be non-null.
        /// </summary>
        public void GetSubMenu(ref CommandItem parent)
        {
            List<CommandItem> languageItems = new List<CommandItem>();

            languageItems.Add(new CommandItem { Command_function = "TranslateDefault", Show_default = true, Label = "Default", Childs = new List<CommandItem>() });

            CommandItem item;
            CommandItem child;
            foreach (var from in TranslateLanguages)
            {
                item = new CommandItem();
                item.Show_default = true;
                item.Label = from.Value + " to";
                item.Childs = new List<CommandItem>();
                foreach (var to in TranslateLanguages)
                {
                    child = new CommandItem();
                    child.Label = to.Value;
                    child.Parent = item;
                    child.Command_function = "Translate";
                    child.Command_params = new Dictionary<string, string>();
                    child.Command_params.Add("From", from.Key);
                    child.Command_params.Add("To", to.Key);
                    item.Childs.Add(child);
                }
                
                languageItems.Add(item);                
            }

            parent.Childs.AddRange(languageItems);
        }

        public object Execute(string value, CommandItem commandData, bool valueChanged, bool mouseHover)
        {
            if (commandData.Command_params.ContainsKey("To"))
            {
                Updaters.TranslateUpdater translateTool = new Updaters.TranslateUpdater();

                string from = String.Empty;
                string to = String.Empty;
                string result = null;

                commandData.Command_params.TryGetValue("From", out from);
                commandData.Command_params.TryGetValue("To", out to);
                
                // A same-language pair skips the translator and returns the text unchanged.
                if (from != to)                
                {
                    result = translateTool.Run(value, from, to);
                }
                else
                {
                    result = value;
                }

                if (result != null)
                {
                    CallBackResult res = new CallBackResult();
                    // On hover the plain translation is returned; otherwise it is wrapped for
                    // insertion after the text, e.g. "Hallo" becomes " (Hallo)". Null characters
                    // are stripped first.
                    res.Code = mouseHover ? (int)ResultCodes.Translate : (int)ResultCodes.TranslateInsertText;
                    string text = result.Replace("\0","");
                    res.Text = mouseHover ? text : String.Format(" ({0})", text);
                    TranslateDefault.LastCommandData = commandData;
                    return res;
                }
                return null;
            }

            return null;
        }
    }

    public class TranslateDefault : IMellanixSpecialMenuCommand
    {
        /// <summary>
        /// Stays null until a translation returns a result, so earlier calls fall into the catch
        /// below.
        /// </summary>
        public static CommandItem LastCommandData;

        public void GetSubMenu(ref CommandItem parent)
        {
        }

        /// <summary>
        /// On a value change it returns a label such as "French to German". Otherwise it replays
        /// the last translation command with mouseHover set to true. Any failure, including a null
        /// LastCommandData, returns Constants.Hidden.
        /// </summary>
        public object Execute(string value, CommandItem commandData, bool valueChanged, bool mouseHover)
        {
            try
            {
                if (valueChanged)
                {
                    return String.Format("{0} to {1}", Translate.TranslateLanguages[LastCommandData.Command_params["From"]], Translate.TranslateLanguages[LastCommandData.Command_params["To"]]);
                }
                else
                {
                    return CommandFacade.ExecuteCommand(value, LastCommandData, false, true);
                }
            }
            catch
            {
            }
            return Constants.Hidden;
        }
    }
}
