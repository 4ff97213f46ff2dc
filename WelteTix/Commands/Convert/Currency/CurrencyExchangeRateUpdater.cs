/*
 * Downloads a CSV of exchange rates from the Bank of Canada on a background thread and writes the
 * last column of each recognised row into MenuController.Configuration.CurrenciesExchangeRate. A
 * row is recognised by its first seven characters, which the static constructor maps to
 * three-letter currency codes. The first Run starts the prepared thread and a timer that calls Run
 * again every 12 hours. Later calls start a fresh thread for each refresh. Rates are written under
 * a lock on the rate dictionary, and only currencies already present in both Currencies and
 * CurrenciesExchangeRate are updated.
 */
using WelteTix.RequestHelpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace WelteTix.Commands.Convert.Currency
{
	public static class CurrencyExchangeRateUpdater
	{
		/// <summary>
		/// Keys are exact seven-character row prefixes, including trailing spaces, as in "Danish "
		/// mapping to DKK; values are currency codes.
		/// </summary>
		private static Dictionary<string, string> datasetCurrencyReferance = new Dictionary<string, string>();

        /// <summary>
        /// Keeping the timer in a static field keeps it referenced, so it is not garbage collected
        /// and keeps firing.
        /// </summary>
        private static Timer t = null;

        private static Thread updateThread;

		/// <summary>
		/// Prepares the first update thread without starting it; Run decides when it starts.
		/// </summary>
		static CurrencyExchangeRateUpdater()
		{
			updateThread = new Thread(Update);
			updateThread.IsBackground = true;
            updateThread.Priority = ThreadPriority.BelowNormal;
			datasetCurrencyReferance.Add("Canadia", "CAD");
			datasetCurrencyReferance.Add("U.S. Do", "USD");
			datasetCurrencyReferance.Add("Argenti", "ARS");
			datasetCurrencyReferance.Add("Austral", "AUD");
			datasetCurrencyReferance.Add("Bahamia", "BSD");
			datasetCurrencyReferance.Add("Brazili", "BRL");
			datasetCurrencyReferance.Add("Chilean", "CLP");
			datasetCurrencyReferance.Add("Chinese", "CNY");
			datasetCurrencyReferance.Add("Colombi", "COP");
			datasetCurrencyReferance.Add("Croatia", "HRK");
			datasetCurrencyReferance.Add("Czech R", "CZK");
			datasetCurrencyReferance.Add("Danish ", "DKK");
			datasetCurrencyReferance.Add("East Ca", "XCD");
			datasetCurrencyReferance.Add("Europea", "EUR");
			datasetCurrencyReferance.Add("Fiji Do", "FJD");
			datasetCurrencyReferance.Add("CFA Fra", "CFA");
			datasetCurrencyReferance.Add("CFP Fra", "CFP");
			datasetCurrencyReferance.Add("Ghanaia", "GHC");
			datasetCurrencyReferance.Add("Guatema", "GTQ");
			datasetCurrencyReferance.Add("Hondura", "HNL");
			datasetCurrencyReferance.Add("Hong Ko", "HKD");
			datasetCurrencyReferance.Add("Hungari", "HUF");
			datasetCurrencyReferance.Add("Iceland", "ISK");
			datasetCurrencyReferance.Add("Indian ", "INR");
			datasetCurrencyReferance.Add("Indones", "IDR");
			datasetCurrencyReferance.Add("Israeli", "ILS");
			datasetCurrencyReferance.Add("Jamaica", "JMD");
			datasetCurrencyReferance.Add("Japanes", "JPY");
			datasetCurrencyReferance.Add("Malaysi", "MYR");
			datasetCurrencyReferance.Add("Mexican", "MXN");
			datasetCurrencyReferance.Add("Morocca", "MAD");
			datasetCurrencyReferance.Add("Myanmar", "MMK");
			datasetCurrencyReferance.Add("Neth. A", "ANG");
			datasetCurrencyReferance.Add("New Zea", "NZD");
			datasetCurrencyReferance.Add("Norwegi", "NOK");
			datasetCurrencyReferance.Add("Pakista", "PKR");
			datasetCurrencyReferance.Add("Panaman", "PAB");
			datasetCurrencyReferance.Add("Peruvia", "PEN");
			datasetCurrencyReferance.Add("Philipp", "PHP");
			datasetCurrencyReferance.Add("Polish ", "PLN");
			datasetCurrencyReferance.Add("Russian", "RUB");
			datasetCurrencyReferance.Add("Singapo", "SGD");
			datasetCurrencyReferance.Add("Slovak ", "SKK");
			datasetCurrencyReferance.Add("South A", "ZAR");
			datasetCurrencyReferance.Add("South K", "KRW");
			datasetCurrencyReferance.Add("Sri Lan", "LKR");
			datasetCurrencyReferance.Add("Swedish", "SEK");
			datasetCurrencyReferance.Add("Swiss F", "CHF");
			datasetCurrencyReferance.Add("Taiwane", "TWD");
			datasetCurrencyReferance.Add("Thai Ba", "THB");
			datasetCurrencyReferance.Add("Trinida", "TTD");
			datasetCurrencyReferance.Add("Tunisia", "TND");
			datasetCurrencyReferance.Add("New Tur", "TRY");
			datasetCurrencyReferance.Add("U.K. Po", "GBP");
			datasetCurrencyReferance.Add("Venezue", "VEB");
			datasetCurrencyReferance.Add("Vietnam", "VND");
        }

        public static void Run()
        {
            // The thread is unstarted only on the first call, so the 12-hour timer (43,200,000 ms)
            // is created just once.
            if ((updateThread.ThreadState & ThreadState.Unstarted) == ThreadState.Unstarted)
            {
                updateThread.Start();

                t = new Timer(TimerCallback, null, 43200000, 43200000);
            }
            else
            {
                // A finished thread cannot be started again, so each timer tick builds a new one;
                // these later threads keep the default priority.
                updateThread = new Thread(Update);
                updateThread.IsBackground = true;
                updateThread.Start();
            }
        }

		private static void Update()
        {
			StartUpdate();
		}

        private static void TimerCallback(Object o)
        {
            Run();
        }

		private static bool StartUpdate()
        {
			HttpGetRequestHelper helper = new HttpGetRequestHelper();

            // A null reader means nothing was received, so the method returns false and the stored
            // rates stay as they were.
            using (TextReader response = helper.SendRequest("http://www.bankofcanada.ca/en/markets/csv/exchange_eng.csv", null))
            {
                if (response == null)
                {
                    return false;
                }

                String readString = String.Empty;
                // The lock is held for the whole read, so other code that locks the same
                // dictionary never sees a half-applied update.
                lock (MenuController.Configuration.CurrenciesExchangeRate)
                {
                    while ((readString = response.ReadLine()) != null)
                    {
                        // Skips lines that start with "#", and lines shorter than seven
                        // characters, on which the Substring below would throw.
                        if (!readString.StartsWith("#") && readString.Length >= 7)
                        {
                            String CurrencyName = String.Empty;
                            if (datasetCurrencyReferance.TryGetValue(readString.Substring(0, 7), out CurrencyName))
                            {
                                // The rate is taken from the last comma-separated field; for a row
                                // with fields A,B,C it is C.
                                String[] values = readString.Split(',');

                                if (MenuController.Configuration.Currencies.ContainsValue(CurrencyName) && MenuController.Configuration.CurrenciesExchangeRate.ContainsKey(CurrencyName))
                                {
                                    float resultNumber = 0;
                                    // Only a decimal point is allowed, in en-US format, so
                                    // "1.4321" parses but a sign, a thousands separator or an
                                    // empty field fails and leaves the old rate.
                                    if (Single.TryParse(values[values.Length - 1], System.Globalization.NumberStyles.AllowDecimalPoint, new CultureInfo("en-US"), out resultNumber))
                                    {
                                        MenuController.Configuration.CurrenciesExchangeRate[CurrencyName] = resultNumber;
                                    }
                                }
                            }
                        }
                    }
                }
            }
				
			// Returns true even if no row matched; Update ignores the result.
			return true;
		}
	}
}
