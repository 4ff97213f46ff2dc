/*
 * Holds the user settings, from the menu tree and shortcut to currency, map, wiki and account
 * values, and saves the whole object with BinaryFormatter to config.hw in the application data
 * folder. The constructor fills currency and translation defaults. SaveSettings stamps the running
 * version and writes through SerializeConfig, and Desirialize reads the file back and relinks menu
 * parents. Deserializing restores the saved field values instead of running initializers, so
 * defaults apply only to new objects. The startup flag changes only through
 * UpdateRunAtSystemStartUp, after the user confirms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelteTix.Shortcut;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace WelteTix.Settings
{
    [Serializable]
    public class Configuration
    {
        public const string DEFAULT_URL_TAG_NAME = "default";
        private bool _shortcutEnabled;

        /// <summary>
        /// Field initializers run before this body whatever their position in the class, so the
        /// dictionaries declared further down already exist when the currency table is filled.
        /// BinaryFormatter does not run this constructor when loading, so these defaults apply only
        /// to a new Configuration.
        /// </summary>
        public Configuration()
        {
            InitializeCurrenciesValues();
            InitializeTranslate();
        }
        /// <summary>
        /// Bool fields with no initializer, such as this one and _useHighContrastIcon, start false.
        /// </summary>
        private bool _GoogleAddQuotesArroundSearch;

        private bool _useHighContrastIcon;
        private string _FacebookSessionKey;
        private string _FacebookUid;
        private bool _UseAutoCopy;
        private string _DelicioName;

        /// <summary>
        /// Countries, Wikilangs, Googleurls and Settings start empty, and nothing in this class
        /// fills them.
        /// </summary>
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
        /// A new Version() is 0.0, so a configuration that was never saved reports version 0.0.
        /// </summary>
        private Version _LastProgramVersion = new Version();
        private CommandsTree _menu = new CommandsTree();

        public Version LastProgramVersion
        {
            get { return _LastProgramVersion; }
            set { _LastProgramVersion = value; }
        }

        public CommandsTree Menu
        {
            get { return _menu; }
            set { _menu = value; }
        }

        private Dictionary<string, string> _currencies = new Dictionary<string, string>();

        /// <summary>
        /// Fills the currency table only when it is empty. Each entry maps a display name to a
        /// code, and the loop then gives every code a rate entry, with CAD at 1 and all others at
        /// 0.
        /// </summary>
        private void InitializeCurrenciesValues()
        {
            if (_currencies.Count == 0)
            {
                _currencies.Add("Canadian Dollar", "CAD");
                _currencies.Add("U.S. Dollar", "USD");
                _currencies.Add("Argentina Peso", "ARS");
                _currencies.Add("Australian Dollar", "AUD");
                _currencies.Add("Bahamian Dollar", "BSD");
                _currencies.Add("Brazilian Real", "BRL");
                _currencies.Add("Chilean Peso", "CLP");
                _currencies.Add("Chinese Yuan", "CNY");
                _currencies.Add("Colombian Peso", "COP");
                _currencies.Add("Croatian Kuna", "HRK");
                _currencies.Add("Czech Republic Koruna", "CZK");
                _currencies.Add("Danish Krone", "DKK");
                _currencies.Add("East Caribbean Dollar", "XCD");
                _currencies.Add("Euro", "EUR");
                _currencies.Add("Fiji Dollar", "FJD");
                _currencies.Add("CFA Franc", "CFA");
                _currencies.Add("CFP Franc", "CFP");
                _currencies.Add("Ghanaian Cedi", "GHC");
                _currencies.Add("Guatemalan Quetzal", "GTQ");
                _currencies.Add("Honduran Lempira", "HNL");
                _currencies.Add("Hong Kong Dollar", "HKD");
                _currencies.Add("Hungarian Forint", "HUF");
                _currencies.Add("Icelandic Krona", "ISK");
                _currencies.Add("Indian Rupee", "INR");
                _currencies.Add("Indonesian Rupiah", "IDR");
                _currencies.Add("Israeli New Shekel", "ILS");
                _currencies.Add("Jamaican Dollar", "JMD");
                _currencies.Add("Japanese Yen", "JPY");
                _currencies.Add("Malaysian Ringgit", "MYR");
                _currencies.Add("Mexican Peso", "MXN");
                _currencies.Add("Moroccan dirham", "MAD");
                _currencies.Add("Myanmar (Burma) Kyat", "MMK");
                _currencies.Add("Neth. Antilles Guilder", "ANG");
                _currencies.Add("New Zealand Dollar", "NZD");
                _currencies.Add("Norwegian Krone", "NOK");
                _currencies.Add("Pakistan rupee", "PKR");
                _currencies.Add("Panamanian Balboa", "PAB");
                _currencies.Add("Peruvian New Sol", "PEN");
                _currencies.Add("Philippine Peso", "PHP");
                _currencies.Add("Polish Zloty", "PLN");
                _currencies.Add("Russian Rouble", "RUB");
                _currencies.Add("Singapore Dollar", "SGD");
                _currencies.Add("Slovak Koruna", "SKK");
                _currencies.Add("South African Rand", "ZAR");
                _currencies.Add("South Korean Won", "KRW");
                _currencies.Add("Sri Lanka Rupee", "LKR");
                _currencies.Add("Swedish Krona", "SEK");
                _currencies.Add("Swiss Franc", "CHF");
                _currencies.Add("Taiwanese New Dollar", "TWD");
                _currencies.Add("Thai Baht", "THB");
                _currencies.Add("Trinidad & Tobago Dollar", "TTD");
                _currencies.Add("Tunisian Dinar", "TND");
                _currencies.Add("New Turkish Lira", "TRY");
                _currencies.Add("British Pound", "GBP");
                _currencies.Add("Venezuelan Bolivar", "VEB");
                _currencies.Add("Vietnamese Dong", "VND");

                // No code in the table equals "---", so all 56 codes get a rate; a code listed
                // twice would make Dictionary.Add throw.
                foreach (KeyValuePair<string, string> item in _currencies)
                {
                    if (item.Value != "---")
                    {
                        if (item.Value == "CAD")
                            _currenciesExchangeRate.Add(item.Value, 1);
                        else
                            _currenciesExchangeRate.Add(item.Value, 0);
                    } 
                }
            }
        }

        public Dictionary<string, string> Currencies
        {
            get { return _currencies; }
            set { _currencies = value; }
        }


        /// <summary>
        /// Keyed by currency code rather than by display name.
        /// </summary>
        private Dictionary<string, float> _currenciesExchangeRate = new Dictionary<string, float>();

        public Dictionary<string, float> CurrenciesExchangeRate
        {
            get { return _currenciesExchangeRate; }
            set { _currenciesExchangeRate = value; }
        }

        private Dictionary<string, string> _Googleurls = new Dictionary<string, string>();

        public Dictionary<string, string> Googleurls
        {
            get { return _Googleurls; }
            set { _Googleurls = value; }
        }

        private Dictionary<string, string> _settings = new Dictionary<string, string>();
        public Dictionary<string, string> Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        private string _defaultTranslateFrom = "";

        public string DefaultTranslateFrom
        {
            get { return _defaultTranslateFrom; }
            set { _defaultTranslateFrom = value; }
        }

        private string _defaultTranslateTo = "";

        public string DefaultTranslateTo
        {
            get { return _defaultTranslateTo; }
            set { _defaultTranslateTo = value; }
        }

        /// <summary>
        /// Overrides the empty-string field defaults, so a new configuration translates from "en"
        /// to "es".
        /// </summary>
        private void InitializeTranslate()
        {
            DefaultTranslateFrom="en";
            DefaultTranslateTo = "es";
        }

        /// <summary>
        /// These flags start true for a new configuration; a loaded file keeps whatever values were
        /// stored.
        /// </summary>
        private bool _enabled = true;
        private bool _showToolbar = true;
        private bool _runAtSystemStartup = true;
        private bool _selectTextAndPointToIcon = true;

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public bool ShowToolbar
        {
            get
            {
                return _showToolbar;
            }
            set
            {
                _showToolbar = value;
            }
        }

        /// <summary>
        /// No setter: only UpdateRunAtSystemStartUp writes the value, so the registry entry and
        /// this flag change together.
        /// </summary>
        public bool RunAtSystemStartup
        {
            get
            {
                return _runAtSystemStartup;
            }
        }

        public bool SelectTextAndPointToIcon
        {
            get
            {
                return _selectTextAndPointToIcon;
            }
            set
            {
                _selectTextAndPointToIcon = value;
            }
        }

        /// <summary>
        /// Backed by a field with no initializer, so shortcuts start disabled in a new
        /// configuration.
        /// </summary>
        public bool ShortcutEnabled
        {
            get 
            {
                return _shortcutEnabled;
            }
            set 
            {
                _shortcutEnabled = value;
            }
        }

        /// <summary>
        /// Read-only and fixed to Control; only the letter key can be changed, and it starts as A.
        /// </summary>
        private readonly VirtualKeys _ShortcutSpecialKey = VirtualKeys.Control;
        private VirtualKeys _ShortcutLetterKey = VirtualKeys.A;

        public VirtualKeys ShortcutSpecialKey
        {
            get
            {
                return _ShortcutSpecialKey;
            }
        }

        public VirtualKeys ShortcutLetterKey
        {
            get
            {
                return _ShortcutLetterKey;
            }
            set
            {
                _ShortcutLetterKey = value;
            }
        }


        /// <summary>
        /// The locale, maps and wiki language strings start empty rather than null.
        /// </summary>
        private string _googleLocale = string.Empty;

        public string GoogleLocale
        {
            get
            {
                return _googleLocale;
            }
            set
            {
                _googleLocale = value;
            }
        }

        public bool GoogleAddQuotesArroundSearch
        {
            get { return _GoogleAddQuotesArroundSearch; }
            set { _GoogleAddQuotesArroundSearch = value; }
        }

        private string _googleMapsHome = string.Empty;
        public string GoogleMapsHome
        {
            get
            {
                return _googleMapsHome;
            }
            set
            {
                _googleMapsHome = value;
            }
        }

        private string _GoogleMapsCountry = string.Empty;
        public string GoogleMapsCountry
        {
            get { return _GoogleMapsCountry; }
            set { _GoogleMapsCountry = value; }
        }

        private string _googleMapsWork = string.Empty;
        public string GoogleMapsWork
        {
            get
            {
                return _googleMapsWork;
            }
            set
            {
                _googleMapsWork = value;
            }
        }

        private string _wikiLanguage = string.Empty;
        public string WikiLanguage
        {
            get
            {
                return _wikiLanguage;
            }
            set
            {
                _wikiLanguage = value;
            }
        }
        
        public bool UseHighContrastIcon
        {
            get
            {
                return _useHighContrastIcon;
            }
            set
            {
                _useHighContrastIcon = value;
            }
        }

        


        /// <summary>
        /// The token fields start as empty strings, while the FacebookSessionKey, FacebookUid and
        /// DelicioName fields have no initializer and start null.
        /// </summary>
        private string _TwitterToken = string.Empty;
        private string _TwitterTokenSecret = string.Empty;
        public string TwitterToken
        {
            get { return _TwitterToken; }
            set { _TwitterToken = value; }
        }
        public string TwitterTokenSecret
        {
            get { return _TwitterTokenSecret; }
            set { _TwitterTokenSecret = value; }
        }

        public string FacebookSessionKey
        {
            get { return _FacebookSessionKey; }
            set { _FacebookSessionKey = value; }
        }

        public string FacebookUid
        {
            get { return _FacebookUid; }
            set { _FacebookUid = value; }
        }

        public bool UseAutoCopy
        {
            get { return _UseAutoCopy; }
            set { _UseAutoCopy = value; }
        }

        public string DelicioName
        {
            get { return _DelicioName; }
            set { _DelicioName = value; }
        }

        /// <summary>
        /// The serial number object is saved along with the rest of the configuration.
        /// </summary>
        private SerialNumber _SerialCode=new SerialNumber();

        public SerialNumber SerialCode
        {
            get { return _SerialCode; }
            set { _SerialCode = value; }
        }

        /// <summary>
        /// Writes this object and everything reachable through its serializable fields, including
        /// the menu tree; fields marked NonSerialized, such as parent links and built menu items,
        /// are left out. The stream is passed by ref but never replaced.
        /// </summary>
        public void SerializeConfig(ref Stream stream)
        {

            try
            {
                BinaryFormatter serializer = new BinaryFormatter();
                // Every type reached from this object, such as CommandItem, ItemUrl and
                // SerialNumber, must be marked Serializable, or Serialize throws
                // SerializationException.
                serializer.Serialize(stream, this);
            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// The stream must contain a Configuration; any other type makes the as cast give null, and
        /// the next line then throws NullReferenceException. Parent links are rebuilt here because
        /// they are not stored.
        /// </summary>
        public static Configuration Desirialize(Stream stream)
        {
            BinaryFormatter deserializer = new BinaryFormatter();
            Configuration conf = deserializer.Deserialize(stream) as Configuration;
            conf.SetMenuItemsParents();
            return conf;
        }

      

        /// <summary>
        /// Stamps the running program version before writing, so the file records which version
        /// saved it, then writes to config.hw in the application data folder.
        /// </summary>
        public void SaveSettings()
        {
            LastProgramVersion = new Version(Base.PROGRAM_VERSION);
            string path = AppDataFolder.Path + "config.hw";
            Stream stream = null;
            try
            {
                
                 // FileMode.Create replaces any existing config.hw rather than appending to it.
                 stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                SerializeConfig(ref stream);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The stream is closed on success and on failure alike, and any exception still
                // reaches the caller.
                if (stream != null)
                    stream.Dispose();
            }            
        }

        /// <summary>
        /// Returns true only when the user confirms and the registry update succeeds; on No or a
        /// failed write the field keeps its old value and the result is false.
        /// </summary>
        public bool UpdateRunAtSystemStartUp(bool newValue)
        {
            if (MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                // The setting follows the registry only once the entry is written.
                if (RegistryHelper.SetRunAtSystemStartup(newValue))
                {
                    _runAtSystemStartup = newValue;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Top-level nodes get a null parent, and SetParent gives each descendant its direct
        /// parent.
        /// </summary>
        private void SetMenuItemsParents()
        {
            foreach (CommandItem item in this.Menu.Nodes)
            {
                item.SetParent(null);
            }

        }
    }

    
}
