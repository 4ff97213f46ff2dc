/*
 * Repeats the most recently stored conversion on a new value and shapes the result for the menu.
 * Execute works on the CommandItem kept in LastCommandData. For currency conversions it first
 * parses the value's symbol and may rewrite the stored From parameter to match it, then runs the
 * command through CommandFacade. The reply is a CallBackResult with a tooltip code on hover, a
 * formatted line when the value changed, or a parenthesized suffix otherwise. It is
 * Constants.Hidden when nothing is stored, when source and target coincide, or when anything
 * throws.
 */
using WelteTix.Commands.Convert;
using WelteTix.Commands.Convert.Attributes;
using WelteTix.Commands.Convert.Currency;
using WelteTix.Commands.Convert.Interfaces;
using WelteTix.Settings;

namespace WelteTix.Commands
{
    [ConvertCommand(Name = "Default", Command = "ConvertDefault", Order = -1)]
    public class ConvertDefault : ConvertBase, IMellanixCommand, IConvertCommand
    {
        public static CommandItem LastCommandData
        {
            get { return _LastCommandData; }
            // Stores a clone, so later edits to the caller's item do not leak in. The getter
            // returns the stored clone itself, so the edits Execute makes to it persist into later
            // calls.
            set { _LastCommandData = value.Clone(); }
        }

        private static CommandItem _LastCommandData;

        /// <summary>
        /// These numbers are sent to the caller as CallBackResult.Code.
        /// </summary>
        public enum CallBackCodes
        {
            UpdateSubMenuTitles = 1,
            ShowMinuteTooltip = 12
        }

        protected override void InitializeValues()
        {
        }

        object IMellanixCommand.Execute(string value, CommandItem commandData, bool valueChanged, bool mouseHover)
        {
            if (LastCommandData == null)
                return Constants.Hidden;

            try
            {
                LastCommandData.Parent = null;

                bool dynamicPairs = false;
                string currencyText = string.Empty;
                string currencyCode = string.Empty;
                // Only a command whose function is convertcurrency, compared case-insensitively,
                // gets symbol detection; dynamicPairs then selects the currency-aware result text.
                if (LastCommandData.Command_function != null && LastCommandData.Command_function.ToLower() == "convertcurrency")
                {
                    dynamicPairs = true;
                    string currencySymbol;
                    ConvertCurrency.ParseValue(value, out currencySymbol, out currencyText, out currencyCode);

                    string confFromCode = "";
                    // The configured From code is mapped through Currencies and then through
                    // CurrencySymbols.Symbols to the symbol it is expected to carry. When the
                    // parsed symbol is present and differs, a new source currency is sought.
                    if (LastCommandData.Command_params.TryGetValue("From", out confFromCode))
                    {
                        string confFromSymbol = "";
                        if (MenuController.Configuration.Currencies.TryGetValue(confFromCode, out confFromSymbol))
                        {
                            string currFromSymbol;
                            CurrencySymbols.Symbols.TryGetValue(confFromSymbol, out currFromSymbol);
                            if (!string.IsNullOrEmpty(currencySymbol) && currencySymbol != currFromSymbol)
                            {
                                int symbolsCount = 0;
                                string newFromCode = string.Empty;

                                // High-priority symbols resolve directly. Otherwise every Symbols
                                // entry whose key or value equals the parsed symbol counts as a
                                // candidate, and the scan stops at the second, because two matches
                                // make the symbol ambiguous. For example, a symbol shared by two
                                // entries gives symbolsCount 2 and leaves From unchanged.
                                if (CurrencySymbols.HighPrioritySymbols.ContainsKey(currencySymbol))
                                {
                                    newFromCode = CurrencySymbols.HighPrioritySymbols[currencySymbol];
                                    symbolsCount = 1;
                                }
                                else
                                {
                                    foreach (string symbol in CurrencySymbols.Symbols.Keys)
                                    {
                                        if (symbol == currencySymbol || CurrencySymbols.Symbols[symbol] == currencySymbol)
                                        {
                                            newFromCode = symbol;
                                            symbolsCount++;
                                        }
                                        if (symbolsCount > 1)
                                            break;
                                    }
                                }

                                if(symbolsCount == 1 && !string.IsNullOrEmpty(newFromCode))
                                {
                                    string newFromCountry = string.Empty;
                                    // The first configured entry whose value equals the new code
                                    // supplies the replacement From; if none matches, From stays
                                    // as it was.
                                    foreach (string country in MenuController.Configuration.Currencies.Keys)
                                    {
                                        if (MenuController.Configuration.Currencies[country] == newFromCode)
                                        {
                                            newFromCountry = country;
                                            break;
                                        }
                                    }

                                    if(!string.IsNullOrEmpty(newFromCountry))
                                    {
                                        LastCommandData.Command_params["From"] = newFromCountry;
                                    }

                                    // This is checked even when From was not replaced; converting
                                    // a currency to itself hides the item.
                                    if (LastCommandData.Command_params["From"] == LastCommandData.Command_params["To"])
                                    {
                                        return Constants.Hidden;
                                    }
                                }
                            }
                        }
                    }
                }

                string result = (string)CommandFacade.ExecuteCommand(value, LastCommandData, true, false);
                // Hover returns ShowMinuteTooltip with the bare result; a changed value returns a
                // full "amount = result" line.
                if (valueChanged || mouseHover)
                {
                    if (mouseHover)
                    {
                        return new CallBackResult
                        {
                            Code = (int)CallBackCodes.ShowMinuteTooltip,
                            Text = result
                        };
                    }
                    else
                    {
                        if (dynamicPairs)
                        {
                            return string.Format("{0} = {1}", ConvertCurrency.GetStringResult(currencyText, LastCommandData, "From", currencyCode), result);
                        }
                        else
                        {
                            // For example, value 10, From abc and result 12 give "10 abc = 12".
                            return string.Format("{0} {1} = {2}",value, LastCommandData.Command_params["From"], result);
                        }
                    }
                }

                // Otherwise the result is returned in parentheses under UpdateSubMenuTitles, ready
                // to follow the original text.
                CallBackResult callBackResult = new CallBackResult
                {
                    Code = (int)CallBackCodes.UpdateSubMenuTitles,
                    Text = string.Format(" ({0})", result)
                };

                return callBackResult;
            }
            catch
            {
            }

            // Any exception from parsing, lookup or execution is swallowed and the item is hidden.
            return Constants.Hidden;
        }

        /// <summary>
        /// Never disables any item.
        /// </summary>
        public bool DisableItem(string item)
        {
            return false;
        }
    }
}
