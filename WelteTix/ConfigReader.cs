/*
 * Builds the application Configuration from JSON, taken either from a file path or from text,
 * using JavaScriptSerializer. The flat command dictionary is turned into a menu tree: top-level
 * entries go into config.Menu.Nodes, and every other entry is placed under the entry whose key
 * equals its Parent. Entries listed in Specialcommandids get their children from a special-menu
 * command rather than from the JSON. Both load methods fill and return the same config instance,
 * so nodes from a second load on one reader are added next to the nodes from the first.
 */
using WelteTix.Settings;
using System.Web.Script.Serialization;
using System.IO;
using WelteTix.ConfigInterup;

namespace WelteTix
{
    public class ConfigReader
    {
        /// <summary>
        /// Shared by both load methods and returned from them.
        /// </summary>
        Configuration config = new Configuration();

        public ConfigReader()
        {
        }

        /// <summary>
        /// Returns null when the file does not exist, and malformed JSON throws from Deserialize.
        /// </summary>
        public Configuration ReadConfiguration(string configFilePath)
        {
            if (File.Exists(configFilePath)) 
            { 
                string fileContents = File.ReadAllText(configFilePath); 
                JavaScriptSerializer deserializer = new JavaScriptSerializer(); 
                Config c = deserializer.Deserialize<Config>(fileContents);
                BuildConfiguration(c);
                config.Googleurls = c.Googleurls;
                config.Countries = c.Countries;
                config.Wikilangs = c.Wikilangs;
                config.Settings = c.Settings;
                return config;
            } 
            return null;
        }

        /// <summary>
        /// Works like ReadConfiguration but takes the JSON text directly and never returns null.
        /// </summary>
        public Configuration LoadConfiguration(string configText)
        {
            JavaScriptSerializer deserializer = new JavaScriptSerializer();
            Config c = deserializer.Deserialize<Config>(configText);
            BuildConfiguration(c);

            config.Googleurls = c.Googleurls;
            config.Countries = c.Countries;
            config.Wikilangs = c.Wikilangs;
            config.Settings = c.Settings;
            return config;
        }

        private void BuildConfiguration(Config c)
        {
            BuildMenuTree(c, null);
        }

        /// <summary>
        /// For each node it places, it scans every command again, so the work grows with the square
        /// of the command count. An entry whose Parent matches no key is never placed. For example,
        /// with A (Parent "0") and B (Parent "A"), the root pass adds A, then recurses with A and
        /// adds B to A.Childs.
        /// </summary>
        private void BuildMenuTree(Config c, CommandItem parent)
        {
            CommandItem cmdItem;
            foreach (var cKey in c.Commands)
            {
                cmdItem = new CommandItem();
                cmdItem.Command_params = cKey.Value.Command_params;
                cmdItem.Urls = cKey.Value.Urls;
                cmdItem.Shortcut = cKey.Value.Shortcut;
                cmdItem.Show_default = (cKey.Value.Show_default == 1);
                string specialMenu = IsSpecialMenu(cKey.Key, c);
                // A null parent means this is the root pass, which only places top-level entries.
                if (parent == null)
                {
                    if (cKey.Value.Parent == "0" || cKey.Value.Parent == null)
                    {
                        // The item is filled in before recursing so that its Id is set for
                        // matching children.
                        FillItem(cKey.Key, cKey.Value, ref cmdItem);
                        cmdItem.Parent = null;
                        if (string.IsNullOrEmpty(specialMenu))
                        {
                            // Children are gathered before the node is added to the menu.
                            BuildMenuTree(c, cmdItem);
                        }
                        else
                        {
                            // If GetSpecialMenu returns null, the item is added with no children
                            // at all.
                            IMellanixSpecialMenuCommand spMenu = CommandFacade.GetSpecialMenu(specialMenu);
                            if (spMenu != null)
                            {
                                spMenu.GetSubMenu(ref cmdItem);
                            }
                        }
                        config.Menu.Nodes.Add(cmdItem);
                    }
                }
                else if (parent.Id == cKey.Value.Parent)
                {
                    // Children match on the parent's Id, which FillItem set from the dictionary
                    // key.
                    FillItem(cKey.Key, cKey.Value, ref cmdItem);
                    cmdItem.Parent = parent;
                    if (!string.IsNullOrEmpty(specialMenu))
                    {
                        IMellanixSpecialMenuCommand spMenu = CommandFacade.GetSpecialMenu(specialMenu);
                        if (spMenu != null)
                        {
                            spMenu.GetSubMenu(ref cmdItem);
                        }
                    }
                    else
                    {
                        BuildMenuTree(c, cmdItem);
                    }
                    parent.Childs.Add(cmdItem);
                }
            }
        }

        private void FillItem(string id, Command c, ref CommandItem item)
        {
            item.Command_function = c.Command_function;
            item.Condition = c.Condition;
            item.Id = id;
            item.Label = c.Label;
            item.Icon_Id = c.Icon_Id;
        }

        /// <summary>
        /// Returns the Specialcommandids key whose value equals this command's key, and the first
        /// match wins. For example, the entry "x": "12" makes command "12" special under the name
        /// "x". Returns an empty string when no entry matches.
        /// </summary>
        private string IsSpecialMenu(string id, Config c)
        {
            foreach (var item in c.Specialcommandids)
            {
                if (item.Value == id)
                {
                    return item.Key;              
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Takes only the menu from the new configuration and keeps the other sections of current.
        /// The current object is changed in place and returned.
        /// </summary>
        public Configuration UpdateWithNewVersion(Configuration current, Configuration newConfig)
        {
            current.Menu = newConfig.Menu;
            return current;
        }
    }
}
