/*
 * Command contract: Execute takes input text and settings and returns any object. The special-menu
 * variant also fills a parent item's submenu.
 */
using WelteTix.Settings;

namespace WelteTix
{
    public interface IMellanixCommand
    {
        object Execute(string value, CommandItem commandData, bool valueChanged, bool mouseHover);
    }

    public interface IMellanixSpecialMenuCommand:IMellanixCommand
    {
        /// <summary>
        /// The parent is passed by ref, so an implementation may replace the caller's item, not
        /// just change it.
        /// </summary>
        void GetSubMenu(ref CommandItem parent); 
    }
}
