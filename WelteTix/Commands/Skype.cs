/*
 * Starts a callto: URI for the given value when neither a value change nor a hover triggered the
 * call, and returns the menu item's text only for value changes.
 */
using WelteTix.Settings;
using System.Diagnostics;

namespace WelteTix.Commands
{
    public class Skype : IMellanixCommand
    {
        public Skype()
        {
        }

        public object Execute(string value, CommandItem commandData, bool valueChanged, bool mouseHover)
        {
            if (!valueChanged && !mouseHover)
            {
                Process.Start(string.Format("callto:{0}", value));
            }
            if (valueChanged)
            {
                return commandData.CurrentMenuItem.Text;
            }
            else
            {
                return null;
            }
        }

    }
}
