/*
 * Data holder for one command entry read from the configuration JSON. ConfigReader copies its
 * fields into CommandItem objects and uses Parent to nest them into the menu tree. The only logic
 * is in the defaults: Urls and Command_params start as empty dictionaries and Show_default starts
 * at 1, so JSON that leaves them out still gives usable values.
 */
using System;
using System.Collections.Generic;

namespace WelteTix.ConfigInterup
{
    public class Command
    {

        /// <summary>
        /// ConfigReader does not read this value; it uses the entry's dictionary key as the item
        /// id.
        /// </summary>
        private string _id;
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _type;
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        private string _label;
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }
        private string _shortcut;
        public string Shortcut
        {
            get { return _shortcut; }
            set { _shortcut = value; }
        }
        private Dictionary<string, ItemUrl> _urls = new Dictionary<string, ItemUrl>();
        public Dictionary<string, ItemUrl> Urls
        {
            get { return _urls; }
            set { _urls = value; }
        }
        private string _condition;
        public string Condition
        {
            get { return _condition; }
            set { _condition = value; }
        }
        private string _command_function;
        public string Command_function
        {
            get { return _command_function; }
            set { _command_function = value; }
        }
        /// <summary>
        /// Holds the dictionary key of the parent entry, and "0" or null marks a top-level entry.
        /// </summary>
        private string _parent;
        public string Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
        private string _left;
        public string Left
        {
            get { return _left; }
            set { _left = value; }
        }
        private string _right;
        public string Right
        {
            get { return _right; }
            set { _right = value; }
        }
        private string _child;
        public string Child
        {
            get { return _child; }
            set { _child = value; }
        }
        private Dictionary<string, string> _command_params = new Dictionary<string, string>();
        public Dictionary<string, string> Command_params
        {
            get { return _command_params; }
            set { _command_params = value; }
        }
        /// <summary>
        /// ConfigReader turns this into a bool that is true only for exactly 1, so a value such as
        /// 2 counts as false.
        /// </summary>
        private int _show_default = 1;
        public int Show_default
        {
            get { return _show_default; }
            set { _show_default = value; }
        }
        /// <summary>
        /// ConfigReader copies this unchanged into CommandItem.Icon_Id.
        /// </summary>
        private int _icon_id;
        public int Icon_Id
        {
            get { return _icon_id; }
            set { _icon_id = value; }
        }        
    }
}
