/*
 * Converts a currency amount found in a menu value from one configured currency to another and
 * formats the result. Execute reads the From and To command parameters and maps them through the
 * configured Currencies table. It splits the value with ParseValue into currency text, number and
 * an mn or bn suffix, then scales the number by the ratio of the two configured exchange rates.
 * GetStringResult attaches the target currency's symbol and name, and the caller's flags decide
 * whether the result goes back as a tooltip, a plain string or a submenu title update. The Regex
 * property describes the shape of value this parsing expects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using WelteTix.Commands.Convert;
using WelteTix.Commands.Convert.Currency;
using WelteTix.Commands.Convert.Interfaces;
using WelteTix.Settings;
using WelteTix.Commands.Convert.Attributes;

namespace WelteTix.Commands
{
    [ConvertCommand(Name = "Currency", Command = "ConvertCurrency", Order = 0)]
    public class ConvertCurrency : ConvertBase, IMellanixCommand, IConvertCommand
    {
        static ConvertCurrency()
        {
        }

        public ConvertCurrency()
        {
        }
        
        #region Helper functions

        /// <summary>
        /// Returns true when the item is absent from _unitsNames, which holds the defaults from
        /// InitializeValues or whatever list was last assigned through the UnitsNames setter.
        /// </summary>
        public bool DisableItem(string item)
        {
            return (!_unitsNames.Contains(item));
        }
        
        public List<string> UnitsNames
        {
            // Builds a new list on each read from the keys of the configured Currencies table, not
            // from _unitsNames, so assigning this property does not change what is read back.
            get
            {
                List<string> listNames = new List<string>();
                foreach (KeyValuePair<string, string> entry in MenuController.Configuration.Currencies)
                    listNames.Add(entry.Key);
                
                return listNames;
            }

            set
            {
                this._unitsNames = value;
            }
        }
        #endregion
        
        /// <summary>
        /// Seeds the list DisableItem checks; any item outside these ten names reports as disabled.
        /// </summary>
        protected override void InitializeValues()
        {
            _unitsNames = new List<string>() { "U.S. Dollar", "British Pound",
                                               "Euro", "Australian Dollar", 
                                               "Canadian Dollar", "Chinese Yuan", 
                                               "Japanese Yen", "Singapore Dollar",
                                               "Swiss Franc", "Hong Kong Dollar" };

        }

        public override object Execute(string value, CommandItem commandData, bool valueChanged, bool mouseHover)
        {
            string sourceArg = string.Empty;
            string destinationArg = string.Empty;

            // Each parameter value is a key into the configured Currencies table, and the value
            // mapped to it is what the symbol, rate and placement lookups use.
            commandData.Command_params.TryGetValue("From", out sourceArg);
            commandData.Command_params.TryGetValue("To", out destinationArg);

            string sourceCurrency = string.Empty;
            string destinationCurrency = string.Empty;

            // Both ends must be known currencies, otherwise nothing is converted and null is
            // returned.
            if (MenuController.Configuration.Currencies.TryGetValue(sourceArg, out sourceCurrency) &&
                MenuController.Configuration.Currencies.TryGetValue(destinationArg, out destinationCurrency) )
            {

                string currencyValue;
                string numberValue;
                string suffix;

                ParseValue(value, out currencyValue, out numberValue, out suffix);

                // On a real selection rather than a hover, text typed with the number that matches
                // the source symbol or mapped value italicizes the parent and grandparent menu
                // items. Both are changed only when both ancestors exist. Font(Font, FontStyle)
                // builds a copy with only the italic style, so other styles such as bold are
                // dropped.
                if (!mouseHover)
                {
                    string sourceSign;
                    CurrencySymbols.Symbols.TryGetValue(sourceCurrency, out sourceSign);

                    if (!string.IsNullOrEmpty(currencyValue))
                    {
                        if (currencyValue == sourceSign || currencyValue == sourceCurrency)
                        {
                            if (commandData.Parent != null && commandData.Parent.Parent != null)
                            {
                                commandData.Parent.CurrentMenuItem.Font = new Font(commandData.Parent.CurrentMenuItem.Font,
                                                                           FontStyle.Italic);
                                commandData.Parent.Parent.CurrentMenuItem.Font = new Font(commandData.Parent.Parent.CurrentMenuItem.Font,
                                                                                          FontStyle.Italic);
                            }
                        }
                    }
                }

                float sourceExchateRate, destinationExchaneRate;
                double numberValueNumber;

                // A missing rate for either currency or a number that does not parse also ends in
                // null.
                if (MenuController.Configuration.CurrenciesExchangeRate.TryGetValue(sourceCurrency, out sourceExchateRate) &&
                    MenuController.Configuration.CurrenciesExchangeRate.TryGetValue(destinationCurrency, out destinationExchaneRate) &&
                    Double.TryParse(numberValue, out numberValueNumber))
                {

                    // The number is multiplied by source rate over destination rate and rounded to
                    // two decimals; 10 with rates 1.5 and 1.2 gives 10 × 1.25 = 12.5. The ratio is
                    // computed in float before it is widened to double.
                    double newValue = Math.Round(numberValueNumber * (sourceExchateRate / destinationExchaneRate), 2);
                    string convertedValue = GetStringResult(newValue.ToString(), commandData, "To", suffix);

                    // Hover returns a tooltip callback and a changed value returns the bare
                    // string. Any other call returns a callback that updates submenu titles and
                    // records this command as the last one used.
                    if(valueChanged || mouseHover)
                    {
                        if (mouseHover)
                        {
                            return new CallBackResult() { Code = (int)ConvertDefault.CallBackCodes.ShowMinuteTooltip, Text = convertedValue};
                        }
                        else
                        {
                            return convertedValue;
                        }
                    }
                    else
                    {
                        CallBackResult rez = new CallBackResult() { Code = (int)ConvertDefault.CallBackCodes.UpdateSubMenuTitles, Text = String.Format(" ({0})",convertedValue)};
                        ConvertDefault.LastCommandData = commandData;
                        return rez;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// commandParameter picks which command parameter names the currency. For example, amount
        /// 12.5 with suffix mn and a $ symbol placed Before gives $12.5mn, then a space and the
        /// mapped currency value in parentheses. With After the same input gives 12.5mn $ followed
        /// by the same parenthesised value.
        /// </summary>
        public static string GetStringResult(string amount, CommandItem commandData, string commandParameter, string suffix)
        {
            string sourceArg = string.Empty;
            
            commandData.Command_params.TryGetValue(commandParameter, out sourceArg);

            string sourceCurrency;
            MenuController.Configuration.Currencies.TryGetValue(sourceArg, out sourceCurrency);

            string sourceSign;
            CurrencySymbols.Symbols.TryGetValue(sourceCurrency, out sourceSign);

            CurrencyPlace place;
            CurrencySymbols.CurrencyPlaces.TryGetValue(sourceCurrency, out place);

            // Symbols longer than three characters are dropped, leaving only the parenthesised
            // currency value to name the unit.
            if (sourceSign.Length > 3)
                sourceSign = string.Empty;

            string result = String.Format("{0}{1}", amount, suffix);
            // A place value other than Before or After leaves the amount without a symbol.
            switch(place)
            {
                case CurrencyPlace.Before:
                    result = sourceSign + result;
                    break;
                case CurrencyPlace.After:
                    result = result + " " + sourceSign;
                    break;
            }
             result += String.Format(" ({0})", sourceCurrency);

            return result;
        }

        /// <summary>
        /// Matches up to three characters, an optional space, digits with optional separator
        /// characters and more digits, an optional mn or bn, another optional space and up to three
        /// characters. The separators come from Constants and are backslash-escaped so they match
        /// literally inside the character class.
        /// </summary>
        public static string Regex
        {
            get
            {
                return @".{0,3}( ){0,1}[0-9]+[\" + Constants.NumberDecimalSeparator + @"\" + Constants.CurrencyDecimalSeparator + @"]*[0-9]*(mn|bn)*( ){0,1}.{0,3}";
            }
        }

        /// <summary>
        /// If Utils.GetNumberValue yields 12 for $12mn, currency becomes $, rest is mn, suffix is
        /// mn and nothing follows it. For 12 EUR nothing precedes the number, so the trailing EUR
        /// becomes the currency once trimmed. Both splits use the first occurrence of the number
        /// string in the value.
        /// </summary>
        public static void ParseValue(string value, out string currency, out string numbervalue, out string suffix)
        {
            numbervalue = Utils.GetNumberValue(value, Constants.NumberDecimalSeparator);
            currency = value.Substring(0, value.IndexOf(numbervalue));
            string rest = value.Substring(value.IndexOf(numbervalue) + numbervalue.Length);

            int charToTrim = 0;
            // Only a two-letter mn or bn directly after the number counts as a suffix; anything
            // else stays in the trailing text.
            if(rest.StartsWith("mn") || rest.StartsWith("bn"))
            {
                suffix = rest.Substring(0,2);
                charToTrim = 2;
            }
            else
            {
                suffix = string.Empty;
            }
            string tmp = rest.Substring(charToTrim, rest.Length - charToTrim);

            // Text before the number wins; trailing text becomes the currency only when nothing
            // precedes the number.
            if (string.IsNullOrEmpty(currency) && !string.IsNullOrEmpty(tmp))
                currency = tmp;

            currency = currency.Trim();
        }
    }
}
