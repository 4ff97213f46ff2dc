/*
 * Holds a fixed "hidden" marker and the decimal separators of the current thread's culture, read
 * again on each access so that a culture change takes effect at once.
 */
using System.Threading;

namespace WelteTix
{
    class Constants
    {
        public const string Hidden = "hidden";
        public static string CurrencyDecimalSeparator
        {
            get { return Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator; }
        }
        public static string NumberDecimalSeparator
        {
            get { return Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }
    }
}
