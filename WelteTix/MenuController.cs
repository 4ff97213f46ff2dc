/*
 * Central static state for the popup menu and the windows shown beside it. BuildMenu stores the
 * configuration, runs the exchange rate updater and replaces the cached item list. GetMenu pushes
 * the given text into that list and fixes separator visibility and margins before returning it.
 * Each helper window is created by its first Show call and reused afterwards, and its Hide method
 * only hides it. Static delegate fields behind custom events pass callback, bring-to-top and
 * hide-form notifications to their subscribers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WelteTix.Commands;
using WelteTix.Commands.Convert.Currency;
using WelteTix.Commands.Updaters;
using WelteTix.Forms;
using WelteTix.Menu;
using WelteTix.Settings;
using AlvoNex.Theme;

namespace WelteTix
{
    public static class MenuController
    {
        #region Properties
        private static string _currentWindowTitle;
        public static string CurrentWindowTitle
        {
            get
            {
                return MenuController._currentWindowTitle;
            }
            set
            {
                MenuController._currentWindowTitle = value;
            }
        }
        #endregion

        #region Show text
        /// <summary>
        /// Created by the first ShowTextForm call and never released here; later calls reuse it.
        /// </summary>
        static frmShowText _frmShowText = null;
        public static void ShowTextForm(string text, int x, int y, int menuWidth)
        {
            if (_frmShowText == null)
            {
                _frmShowText = new frmShowText();
            }
            _frmShowText.ShowText(x, y, menuWidth, text);
        }

        /// <summary>
        /// Does nothing when the form was never created or is already hidden. The form is hidden,
        /// not closed, so the next Show reuses it; the other Hide methods work the same way.
        /// </summary>
        public static void HideTextForm()
        {
            if (_frmShowText != null)
            {
                if (_frmShowText.Visible)
                {
                    _frmShowText.Visible = false;
                }
            }

        }
        #endregion

        #region Show text to copy
        static frmCopy _frmCopy = null;
        public static void ShowCopyForm(string text, int x, int y, int menuWidth)
        {
            if (_frmCopy == null)
            {
                _frmCopy = new frmCopy();
            }
            _frmCopy.ShowText(x, y, menuWidth, text);
        }

        public static void HideCopyForm()
        {
            if (_frmCopy != null)
            {
                if (_frmCopy.Visible)
                {
                    _frmCopy.Visible = false;
                }
            }

        }
        #endregion

        #region Show Info Panel

        static frmInfoPanel _frmInfoPanel = null;
        public static void ShowInfoPanel(int x, int y, int menuWidth, Dictionary<string, string> parameters)
        {
            if (_frmInfoPanel == null)
            {
                _frmInfoPanel = new frmInfoPanel();
            }

            _frmInfoPanel.Show(x, y, menuWidth, parameters);
        }

        public static void HideInfoPanel()
        {
            if (_frmInfoPanel != null)
            {
                if (_frmInfoPanel.Visible)
                {
                    _frmInfoPanel.Visible = false;
                }
            }

        }
        #endregion

        #region Show form with search

        static frmShowSearch _frmShowSearch = null;
        public static void ShowSearchForm(int x, int y, int menuWidth, ListSearchItems SearchItems, bool IsClearListView, string Caption, bool IsAbsoluteLocation)
        {
            if (_frmShowSearch == null)
            {
                _frmShowSearch = new frmShowSearch();
            }
            _frmShowSearch.ShowSearch(x, y, menuWidth, SearchItems, IsClearListView, Caption, IsAbsoluteLocation);
        }
        public static void HideSearchForm()
        {
            if (_frmShowSearch != null)
            {
                if (_frmShowSearch.Visible)
                {
                    _frmShowSearch.Visible = false;
                }
            }
        }

        /// <summary>
        /// Reads the form field directly, so reading this before the first ShowSearchForm call
        /// throws NullReferenceException. SearchFormSize behaves the same way.
        /// </summary>
        public static Point SearchFormLocation
        {
            get
            {
                return _frmShowSearch.Location;
            }
        }

        public static Size SearchFormSize
        {
            get
            {
                return _frmShowSearch.Size;
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// This flag and IsMouseOverMenu are only stored and returned here; nothing in this class
        /// acts on them.
        /// </summary>
        static bool _canCloseMenu = true;

        public static bool CanCloseMenu
        {
            get { return MenuController._canCloseMenu; }
            set { MenuController._canCloseMenu = value; }
        }

        static bool _isMouseOverMenu = false;

        public static bool IsMouseOverMenu
        {
            get { return MenuController._isMouseOverMenu; }
            set { MenuController._isMouseOverMenu = value; }
        }

        #endregion

        #region Build Menu

        /// <summary>
        /// Null until the first BuildMenu call. GetMenu needs it set, because InvokeChangeValue
        /// enumerates it and throws NullReferenceException on null.
        /// </summary>
        static List<object> _Menu = null;
        /// <summary>
        /// Starts as a new Configuration and is replaced by each BuildMenu call or by the setter.
        /// </summary>
        static Configuration configuration = new Configuration();
		
		public static Configuration Configuration
		{
			get { return configuration; }
			set { configuration = value; }
		}
		
        /// <summary>
        /// Refreshes exchange rates and rebuilds the item list from config. The config passed in
        /// also becomes the one the Configuration property returns. The replaced items leave the
        /// menu that shows them.
        /// </summary>
        public static List<object> BuildMenu(Configuration config)
        {
            configuration = config;
            CurrencyExchangeRateUpdater.Run();
            // On the first call _Menu is null, so an empty list is walked instead. Entries that
            // are not ToolStripItems, or that have no owner, are left as they are.
            foreach (var item in _Menu ?? new List<object>())
            {
                var shown = item as ToolStripItem;
                if (shown != null && shown.Owner != null)
                {
                    shown.Owner.Items.Remove(shown);
                }
            }
            // The new list comes from the configuration just stored, so Configuration and _Menu
            // stay in step.
            _Menu = config.Menu.GetMenu();
            return _Menu;
        }

        public static List<object> GetMenu(string value)
        {
            // A null value throws in Trim. Surrounding whitespace is removed before any item sees
            // the text, so "  word " reaches the items as "word".
            InvokeChangeValue(value.Trim());
            return MenuController._Menu;
        }

        public static void RebuildMenu()
        {
            // Rebuilds from the current configuration, so the exchange rate updater runs again
            // too.
            BuildMenu(configuration);
        }

        /// <summary>
        /// Runs three passes in a fixed order. Values are set first because the later passes read
        /// each item's VisibleState, and they need it read after SetValue has run.
        /// </summary>
        private static void InvokeChangeValue(string value)
        {
            foreach(var item in _Menu)
            {
                var menu = item as HyperwordMenuItem;
                if (menu != null)
                {
                    menu.SetValue(value);
                    continue;
                }
                //Show all separators
                var sep = item as ToolStripSeparator;
                if (sep != null)
                {
                    sep.Visible = true;
                }
            }

            // visible becomes true at the first visible menu item and stays true, so only
            // separators before that item are hidden. For [separator, hidden item, separator,
            // visible item, separator], the first two separators are hidden and the last stays
            // shown.
            bool visible = false;
            foreach (var item in _Menu)
            {
                var menu = item as HyperwordMenuItem;
                if (menu != null)
                {
                    visible |= menu.VisibleState;
                }
                //Hide separators if needed
                var sep = item as ToolStripSeparator;
                if(!visible && sep != null)
                {
                    sep.Visible = false;
                }
            }

            //As well we need to adjust paddings
            HyperwordMenuItem curr = null;
            HyperwordMenuItem prev = null;
            // curr ends as the first visible item and prev as the last. Every item, hidden or not,
            // first gets the standard theme margins.
            foreach (var item in _Menu)
            {
                var menu = item as HyperwordMenuItem;
                if (menu != null)
                {
                    if (menu.VisibleState)
                    {
                        if (curr == null)
                        {
                            curr = menu;
                        }
                        prev = menu;
                    }
                    menu.Margin = new Padding(BlackSharpTheme.PaddingLeft, BlackSharpTheme.PaddingTop, BlackSharpTheme.PaddingRight, BlackSharpTheme.PaddingBottom);
                }
            }
            // The first visible item gets Menu_PaddingTop and the last gets Menu_PaddingBottom.
            // With one visible item, curr and prev are the same object, and the later assignment
            // sets its margin, leaving PaddingTop at its top.
            if (curr != null)
            {
                curr.Margin = new Padding(BlackSharpTheme.PaddingLeft, BlackSharpTheme.Menu_PaddingTop, BlackSharpTheme.PaddingRight, BlackSharpTheme.PaddingBottom);
            }
            if (prev != null)
            {
                prev.Margin = new Padding(BlackSharpTheme.PaddingLeft, BlackSharpTheme.PaddingTop, BlackSharpTheme.PaddingRight, BlackSharpTheme.Menu_PaddingBottom);
            }
        }
        #endregion

        static CallBackInvokeDelegate _callBack;
        /// <summary>
        /// Invokes the subscribed handlers in subscription order; with none subscribed, the call
        /// does nothing.
        /// </summary>
        public static void OnCallBack(CallBackResult result)
        {
            if (_callBack != null)
            {
                _callBack(result);
            }
        }

        /// <summary>
        /// Handlers are stored in the static _callBack field, so a subscription lasts until it is
        /// removed and is shared by every caller.
        /// </summary>
        public static event CallBackInvokeDelegate CallBack
        {
            add { _callBack += value; }
            remove { _callBack -= value; }
        }

        #region Settings

        static frmSettings _frmSettings = null;

        /// <summary>
        /// Creates the form on the first call. Called from a thread other than the form's, the
        /// method runs itself again on the form's thread through Invoke and returns, so RefreshData
        /// and Show run on that thread. Invoke waits until that second run finishes.
        /// </summary>
        public static void ShowSettings()
        {
            if (_frmSettings == null)
            {
                _frmSettings = new frmSettings();
            }

            if (_frmSettings.InvokeRequired)
            {
                _frmSettings.Invoke(new System.Threading.ThreadStart(ShowSettings));
                return;
            }

            _frmSettings.RefreshData();
            _frmSettings.Show();
        }

        #endregion

        public delegate void BringToTopDelegate();
        static BringToTopDelegate _bringToTopNeeded = null;
        /// <summary>
        /// Like OnCallBack, this runs the subscribed handlers only when there are any;
        /// InvokeHideForm follows the same pattern.
        /// </summary>
        public static void InvokeBringToTop()
        {
            if(_bringToTopNeeded != null)
            {
                _bringToTopNeeded();
            }
        }

        public static event BringToTopDelegate BringToTopNeeded
        {
            add { _bringToTopNeeded += value; }
            remove { _bringToTopNeeded -= value; }
        }

        public delegate void HideFormDelegate();
        static HideFormDelegate _hideFormNeeded = null;
        public static void InvokeHideForm()
        {
            if(_hideFormNeeded != null)
            {
                _hideFormNeeded();
            }
        }
        public static event HideFormDelegate HideFormNeeded
        {
            add { _hideFormNeeded += value; }
            remove { _hideFormNeeded -= value; }
        }

    }
}
