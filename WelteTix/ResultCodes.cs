/*
 * Defines a callback delegate that receives a CallBackResult, and the numeric codes telling the
 * caller what to do with it.
 */
using System.Windows.Forms;
using WelteTix.Settings;
using WelteTix.Forms;


namespace WelteTix
{
    public delegate void CallBackInvokeDelegate(CallBackResult r);

    public enum ResultCodes
    {
        /// <summary>
        /// InsertText starts at 1, so the codes run from 1 to 15 and zero is no code. Converters
        /// cast these to int for CallBackResult.Code.
        /// </summary>
        InsertText = 1,
        ShowLink,
        OpenInBrowser,
        SharePrice,
        Translate,
        ShowSettings,
        ShowMenu,
        ShowInfoPanel,
        ExitWithoutConfirm,
        ChangeEnabled,
        ChangeShortcut,
        ShowCopy,
        Search,
        Restart,
        TranslateInsertText
    }
}
