/*
 * Delegate for handlers that receive a changed value as a string.
 */
namespace WelteTix.Settings
{
    public delegate void ValueChangedDelegate(string value);
}
