/*
 * Holds three lookup tables for currencies, each built on its first read. Symbols maps a
 * three-letter currency code to the text shown for it. CurrencyPlaces maps the same codes to
 * whether that text goes before or after the amount. HighPrioritySymbols maps back from a symbol
 * to the single code chosen when several codes share that symbol. Nothing here converts amounts;
 * callers read and combine the tables.
 */
using System;
using System.Collections.Generic;

namespace WelteTix.Commands.Convert.Currency
{
    class CurrencySymbols
    {
        /// <summary>
        /// Null until the first read of Symbols; nothing in this class sets it back to null, so the
        /// table is built once.
        /// </summary>
        static Dictionary<string, string> _symbols = null;
        public static Dictionary<string, string> Symbols
        {
            get
            {
                // The table is filled only while the field is still null. Dictionary.Add throws
                // ArgumentException on a repeated key, so listing a code twice makes the first
                // read fail.
                if (_symbols == null)
                {
                    _symbols = new Dictionary<string, string>();

                    // This table and CurrencyPlaces list the same 56 codes in the same order, so a
                    // code found in one is found in the other. Some symbols are shared: $ by USD,
                    // ARS, MXN and NZD; ¥ by CNY and JPY; kr by DKK, NOK and SEK; and ₨ by INR,
                    // PKR and LKR. A symbol alone therefore does not identify a code.
                    _symbols.Add("CAD", "C$");
                    _symbols.Add("USD", "$");
                    _symbols.Add("ARS", "$");
                    _symbols.Add("AUD", "A$");
                    _symbols.Add("BSD", "B$");
                    _symbols.Add("BRL", "R$");
                    _symbols.Add("CLP", "");
                    _symbols.Add("CNY", "¥");
                    _symbols.Add("COP", "");
                    _symbols.Add("HRK", "kn");
                    _symbols.Add("CZK", "Kč");
                    _symbols.Add("DKK", "kr");
                    _symbols.Add("XCD", "");
                    _symbols.Add("EUR", "€");
                    _symbols.Add("FJD", "");
                    _symbols.Add("CFA", "");
                    _symbols.Add("CFP", "");
                    _symbols.Add("GHC", "¢");
                    _symbols.Add("GTQ", "Q");
                    _symbols.Add("HNL", "L");
                    _symbols.Add("HKD", "");
                    _symbols.Add("HUF", "Ft");
                    _symbols.Add("ISK", "");
                    _symbols.Add("INR", "₨");
                    _symbols.Add("IDR", "Rp");
                    _symbols.Add("ILS", "₪");
                    _symbols.Add("JMD", "J$");
                    _symbols.Add("JPY", "¥");
                    _symbols.Add("MYR", "RM");
                    _symbols.Add("MXN", "$");
                    _symbols.Add("MAD", "");
                    _symbols.Add("MMK", "");
                    _symbols.Add("ANG", "ƒ");
                    _symbols.Add("NZD", "$");
                    _symbols.Add("NOK", "kr");
                    _symbols.Add("PKR", "₨");
                    _symbols.Add("PAB", "B/.");
                    _symbols.Add("PEN", "S/.");
                    _symbols.Add("PHP", "Php");
                    _symbols.Add("PLN", "zł");
                    _symbols.Add("RUB", "руб");
                    _symbols.Add("SGD", "S$");
                    _symbols.Add("SKK", "");
                    _symbols.Add("ZAR", "R");
                    _symbols.Add("KRW", "₩");
                    _symbols.Add("LKR", "₨");
                    _symbols.Add("SEK", "kr");
                    _symbols.Add("CHF", "Swiss Franc");
                    _symbols.Add("TWD", "NT$");
                    _symbols.Add("THB", "฿");
                    _symbols.Add("TTD", "TT$");
                    _symbols.Add("TND", "");
                    _symbols.Add("TRY", "TL");
                    _symbols.Add("GBP", "£");
                    _symbols.Add("VEB", "Bs");
                    _symbols.Add("VND", "₫");
                }

                // Returns the cached instance itself, so entries a caller adds or removes are seen
                // by every later reader.
                return _symbols;
            }
        }

        /// <summary>
        /// Keys are symbols and values are codes, the reverse of Symbols; it is built on first read
        /// like the other tables.
        /// </summary>
        static Dictionary<string, string> _HighPrioritysymbols = null;
        public static Dictionary<string, string> HighPrioritySymbols
        {
            get
            {
                // Only two of the shared symbols are resolved: $ to USD and ¥ to JPY. kr and ₨,
                // also shared in Symbols, have no entry here, so looking them up finds nothing.
                // Each value is a key of Symbols, so a resolved code can be looked up again there,
                // e.g. ¥ → JPY → ¥.
                if (_HighPrioritysymbols == null)
                {

                    _HighPrioritysymbols = new Dictionary<string, string>();
                    _HighPrioritysymbols.Add("$", "USD");
                    _HighPrioritysymbols.Add("¥", "JPY");
                }

                return _HighPrioritysymbols;
            }
        }

        /// <summary>
        /// Null until the first read of CurrencyPlaces.
        /// </summary>
        static Dictionary<string, CurrencyPlace> _CurrencyPlaces = null;
        public static Dictionary<string, CurrencyPlace> CurrencyPlaces
        {
            get
            {
                if (_CurrencyPlaces == null)
                {
                    _CurrencyPlaces = new Dictionary<string, CurrencyPlace>();

                    // Every code is Before except RUB, which is After. For example, CAD pairs with
                    // C$ placed before the amount, and RUB pairs with руб placed after it.
                    _CurrencyPlaces.Add("CAD", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("USD", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("ARS", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("AUD", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("BSD", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("BRL", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("CLP", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("CNY", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("COP", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("HRK", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("CZK", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("DKK", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("XCD", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("EUR", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("FJD", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("CFA", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("CFP", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("GHC", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("GTQ", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("HNL", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("HKD", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("HUF", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("ISK", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("INR", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("IDR", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("ILS", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("JMD", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("JPY", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("MYR", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("MXN", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("MAD", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("MMK", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("ANG", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("NZD", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("NOK", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("PKR", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("PAB", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("PEN", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("PHP", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("PLN", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("RUB", CurrencyPlace.After);
                    _CurrencyPlaces.Add("SGD", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("SKK", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("ZAR", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("KRW", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("LKR", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("SEK", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("CHF", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("TWD", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("THB", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("TTD", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("TND", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("TRY", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("GBP", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("VEB", CurrencyPlace.Before);
                    _CurrencyPlaces.Add("VND", CurrencyPlace.Before);
                }
                return _CurrencyPlaces;
            }
        }


    }
}
