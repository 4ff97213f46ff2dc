/*
 * Holds the top-level command items and collects the menu objects they build, skipping items
 * hidden by Show_default.
 */
using System;
using System.Collections.Generic;

namespace WelteTix.Settings
{
    [Serializable]
    public class CommandsTree
    {
        private List<CommandItem> _Nodes = new List<CommandItem>();

        public CommandsTree()
        { }

        public List<CommandItem> Nodes
        {
            get
            {
                return _Nodes;
            }
            set
            {
                _Nodes = value;
            }
        }

        public List<object> GetMenu()
        {
            List<object> nodesList = new List<object>();
            foreach (CommandItem item in _Nodes)
            {
                if (item.Show_default)
                {
                    // GetMenu still returns null for a top-level item labelled "-", so the list
                    // can contain null entries.
                    nodesList.Add(item.GetMenu());
                }
            }
            return nodesList;
        }
    }
}
