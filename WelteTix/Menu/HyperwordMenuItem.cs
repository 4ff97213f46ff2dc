using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlvoNex.Theme;
using WelteTix.Commands;
using WelteTix.Commands.Updaters;
using WelteTix.Settings;

namespace WelteTix.Menu
{
    /// <summary>
    /// Menu entry of one CommandItem: shows or hides itself for the selected text and runs the
    /// item's command on a click or, for the commands that answer in hover form, on a hover.
    /// </summary>
    public class HyperwordMenuItem : ToolStripMenuItem
    {
        private CommandItem _item;
        private string _value;

        #region Build

        public void Build(CommandItem item)
        {
            _item = item;
            Text = item.Label;
            Font = BlackSharpTheme.TextFont;
            ForeColor = BlackSharpTheme.ForeColor;
            BackColor = BlackSharpTheme.BackColor;
        }

        /// <summary>
        /// Hides the hover forms and applies the theme's opacity to a menu that opens.
        /// </summary>
        public static void DropDown_Opening(ToolStrip menu)
        {
            HideHoverForms();
            ((ToolStripDropDown)menu).Opacity = BlackSharpTheme.Opacity;
        }

        private static void HideHoverForms()
        {
            MenuController.HideTextForm();
            MenuController.HideCopyForm();
            MenuController.HideInfoPanel();
        }

        #endregion

        #region Value

        public bool VisibleState
        {
            get { return Available; }
        }

        /// <summary>
        /// Items whose text comes from their command (an empty label, the Default entries) hide
        /// while the command answers "hidden".
        /// </summary>
        public void SetValue(string value)
        {
            _value = value;
            string function = (_item.Command_function ?? string.Empty).ToLower();
            bool visible = _item.Show_default && (string.IsNullOrEmpty(_item.Condition) || Utils.CheckCondition(value, _item.Condition));
            if (visible && (string.IsNullOrEmpty(_item.Label) || function == "convertdefault" || function == "translatedefault"))
            {
                string text = CommandFacade.ExecuteCommand(value, _item, true, false) as string;
                visible = text != null && text != Constants.Hidden;
                if (visible)
                {
                    Text = text;
                }
            }
            Available = visible;
            if (visible && function == "infopane")
            {
                Enabled = false;
                new StockChecker().Run(_item.Command_params["infopane"], value, this);
            }
        }

        protected override void OnDropDownShow(EventArgs e)
        {
            DropDown_Opening(DropDown);
            foreach (HyperwordMenuItem child in DropDownItems.OfType<HyperwordMenuItem>())
            {
                child.SetValue(_value);
            }
            base.OnDropDownShow(e);
        }

        #endregion

        #region Commands

        /// <summary>
        /// The command runs before the base click, so an item that the answer fills keeps its
        /// menu open.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (Enabled && !string.IsNullOrEmpty(_item.Command_function))
            {
                Execute(false);
            }
            base.OnClick(e);
        }

        /// <summary>
        /// Only the commands that answer in hover form run on a hover.
        /// </summary>
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            string function = (_item.Command_function ?? string.Empty).ToLower();
            if (function.StartsWith("convert") || function.StartsWith("translate") || function == "share_price" || function == "infopane")
            {
                Execute(true);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            MenuController.IsMouseOverMenu = true;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MenuController.IsMouseOverMenu = false;
        }

        /// <summary>
        /// A list of items fills the drop-down; Translate, ShowCopy and ShowInfoPanel results show
        /// beside the menu; any other result of a click goes to MenuController.OnCallBack and
        /// closes the menu.
        /// </summary>
        private void Execute(bool mouseHover)
        {
            CallBackResult result;
            MenuController.CanCloseMenu = false;
            try
            {
                object answer = CommandFacade.ExecuteCommand(_value, _item, false, mouseHover);
                List<ToolStripMenuItem> items = answer as List<ToolStripMenuItem>;
                if (items != null)
                {
                    DropDownItems.Clear();
                    DropDownItems.AddRange(items.ToArray());
                    ShowDropDown();
                }
                result = answer as CallBackResult;
            }
            finally
            {
                MenuController.CanCloseMenu = true;
            }
            if (result == null)
            {
                return;
            }
            if (result.Code == (int)ResultCodes.Translate || result.Code == (int)ResultCodes.ShowCopy || result.Code == (int)ResultCodes.ShowInfoPanel)
            {
                HideHoverForms();
                Point p = Owner.PointToScreen(new Point(0, Bounds.Top));
                if (result.Code == (int)ResultCodes.Translate)
                {
                    MenuController.ShowTextForm(result.Text, p.X, p.Y, Owner.Width);
                }
                else if (result.Code == (int)ResultCodes.ShowCopy)
                {
                    MenuController.ShowCopyForm(result.Text, p.X, p.Y, Owner.Width);
                }
                else
                {
                    MenuController.ShowInfoPanel(p.X, p.Y, Owner.Width, result.Parameters);
                }
            }
            else if (!mouseHover)
            {
                MenuController.OnCallBack(result);
                MenuController.InvokeHideForm();
            }
        }

        #endregion

        #region Search

        /// <summary>
        /// A cleared list opens beside the menu; later items keep the form where it stands.
        /// </summary>
        public void ShowSearchFormSearchItem(SearchItem item, bool clear, string caption)
        {
            Point p = clear ? Owner.PointToScreen(new Point(0, Bounds.Top)) : MenuController.SearchFormLocation;
            MenuController.ShowSearchForm(p.X, p.Y, Owner.Width, new ListSearchItems(item), clear, caption, !clear);
        }

        public void ShowSearchFormText(string text, bool clear, string caption)
        {
            ShowSearchFormSearchItem(new SearchItem(text, string.Empty), clear, caption);
        }

        public void HideSearchFormText()
        {
            MenuController.HideSearchForm();
        }

        #endregion
    }
}
