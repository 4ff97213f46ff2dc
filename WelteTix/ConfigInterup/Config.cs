/*
 * Holds the deserialised configuration as six string-keyed dictionaries, each a private field
 * behind a get/set property. A deserialiser can assign whole tables through the setters, and
 * readers get the same instance on every get, so changes made through a getter are seen by all
 * later readers.
 */
using System.Collections.Generic;

namespace WelteTix.ConfigInterup
{
    /// <summary>
    /// The configuration JSON as deserialised: commands by id, the special menus (name to command
    /// id) and the lookup tables. Every dictionary starts empty, so a reply with only "commands"
    /// still loads.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// The setter stores whatever it is given, null included, and replaces the whole table
        /// rather than merging it.
        /// </summary>
        private Dictionary<string, Command> _commands = new Dictionary<string, Command>();
        public Dictionary<string, Command> Commands
        {
            get { return _commands; }
            set { _commands = value; }
        }
        private Dictionary<string, string> _specialcommandids = new Dictionary<string, string>();
        public Dictionary<string, string> Specialcommandids
        {
            get { return _specialcommandids; }
            set { _specialcommandids = value; }
        }
        private Dictionary<string, string> _googleurls = new Dictionary<string, string>();
        public Dictionary<string, string> Googleurls
        {
            get { return _googleurls; }
            set { _googleurls = value; }
        }
        private Dictionary<string, string> _countries = new Dictionary<string, string>();
        public Dictionary<string, string> Countries
        {
            get { return _countries; }
            set { _countries = value; }
        }
        private Dictionary<string, string> _wikilangs = new Dictionary<string, string>();
        public Dictionary<string, string> Wikilangs
        {
            get { return _wikilangs; }
            set { _wikilangs = value; }
        }
        /// <summary>
        /// Settings values are kept as strings, so any numeric or boolean setting has to be parsed
        /// by the code that reads it.
        /// </summary>
        private Dictionary<string, string> _settings = new Dictionary<string, string>();
        public Dictionary<string, string> Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }
    }
}
