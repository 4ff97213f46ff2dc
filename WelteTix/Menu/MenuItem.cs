/*
 * Names two menu results by ResultCodes.InsertText and EventCode.ExitRequest.
 */
namespace WelteTix.Menu
{
    public static class MenuItem
    {
        public enum eMenuItemResult
        {
            Paste = ResultCodes.InsertText,
            Exit = EventCode.ExitRequest
        }
    }
}
