/*
 * Describes one node of the configurable command menu and its children, and turns that subtree
 * into drop-down menu items on demand. The tree is saved by serialization, but the parent link and
 * the built menu item are not stored: SetParent rebuilds parents after loading, and GetMenu
 * recreates the menu item and remembers it in CurrentMenuItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WelteTix.Menu;
using WelteTix.ConfigInterup;

namespace WelteTix.Settings
{
    [Serializable]
    public class CommandItem
    {
        private string _Id;
        private string _label;
        private string _condition;
        private string _command_function;
        /// <summary>
        /// Not serialized, so it is null after loading until SetParent is run over the tree.
        /// </summary>
        [NonSerialized]
        private CommandItem _parent;
        private string _shortcut;
        private int _icon_id;
        /// <summary>
        /// Not serialized; it refers only to the item built by the latest GetMenu call.
        /// </summary>
        [NonSerialized]
        private HyperwordMenuItem _CurrentMenuItem;
        /// <summary>
        /// Items are shown by default; GetMenu returns null for any item set to false, which hides
        /// its whole subtree.
        /// </summary>
        private bool _show_default = true;
        /// <summary>
        /// These collections start empty rather than null, though the setters accept any value.
        /// </summary>
        private Dictionary<string, string> _command_params = new Dictionary<string, string>();
        private Dictionary<string, ItemUrl> _urls = new Dictionary<string, ItemUrl>();
        private List<CommandItem> _childs = new List<CommandItem>();

        public CommandItem()
        { }

        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }

        public string Condition
        {
            get
            {
                return _condition;
            }
            set
            {
                _condition = value;
            }
        }

        public bool Show_default
        {
            get
            {
                return _show_default;
            }
            set
            {
                _show_default = value;
            }
        }

        public string Command_function
        {
            get
            {
                return _command_function;
            }
            set
            {
                _command_function = value;
            }
        }

        public Dictionary<string, string> Command_params
        {
            get
            {
                return _command_params;
            }
            set
            {
                _command_params = value;
            }
        }

        public Dictionary<string, ItemUrl> Urls
        {
            get
            {
                return _urls;
            }
            set
            {
                _urls = value;
            }
        }

        public List<CommandItem> Childs
        {
            get
            {
                return _childs;
            }
            set
            {
                _childs = value;
            }
        }

        public CommandItem Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        public string Shortcut
        {
            get
            {
                return _shortcut;
            }
            set
            {
                _shortcut = value;
            }
        }

        public int Icon_Id
        {
            get
            {
                return _icon_id;
            }
            set
            {
                _icon_id = value;
            }
        }

        public HyperwordMenuItem CurrentMenuItem
        {
            get
            {
                return _CurrentMenuItem;
            }
            set
            {
                _CurrentMenuItem = value;
            }
        }

        /// <summary>
        /// Returns null for hidden items and for items labelled "-". Otherwise it builds a new menu
        /// item, recurses into every child and skips null results, so children [A, "-", B hidden]
        /// add only A.
        /// </summary>
        public object GetMenu()
        {
            if (!Show_default)
                return null;
            
            if (this.Label == "-")
                return null;

            HyperwordMenuItem menuItem = new HyperwordMenuItem();
            menuItem.Build(this);
            _CurrentMenuItem = menuItem;
            List<object> items = new List<object>();
            object item;
            foreach (CommandItem cItem in Childs)
            {
                item = cItem.GetMenu();
                if(item!=null)
                    items.Add(item);
            }
            // Only results that are ToolStripItem instances are added; anything else a child
            // returns is dropped.
            menuItem.DropDownItems.AddRange(items.OfType<ToolStripItem>().ToArray());            
            return menuItem;
        }

        /// <summary>
        /// Walks the whole subtree recursively and points each child at this node; the caller
        /// chooses the parent of the starting node.
        /// </summary>
        public void SetParent(CommandItem parent)
        {
            this.Parent = parent;
            foreach (CommandItem child in this.Childs)
            {
                child.SetParent(this);
            }
        }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so Urls, Childs and Parent stay shared with the
        /// original, while Command_params gets its own copy and the menu item link is cleared.
        /// </summary>
        public CommandItem Clone()
        {
            CommandItem item = MemberwiseClone() as CommandItem;
            item._CurrentMenuItem = null;
            item.Command_params = new Dictionary<string, string>(this.Command_params);
            return item;
        }
    }
}
