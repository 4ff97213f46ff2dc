/*
 * Two positions for placing a currency: before or after the amount.
 */
namespace WelteTix.Commands.Convert.Currency
{
    internal enum CurrencyPlace
    {
        Before,
        After
    }
}
