/*
 * Drives the program's dialogs from inside tests: Answer hooks Application.Idle, which fires while
 * a modal dialog's message loop waits, and answers that dialog by setting controls and clicking as
 * a user would. The tests then check what the dialog's answer changed: a stored setting used by a
 * link, the clipboard, or a trimmed text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WelteTix;
using WelteTix.ConfigInterup;
using WelteTix.Forms;
using WelteTix.Settings;
using Xunit;

namespace AlteVio.Tests
{
    public class FormsTests
    {
        /// <summary>
        /// Runs run and answers each modal T it opens on this thread, as a user would; returns how
        /// many were answered. A click before the dialog can take it is tried again.
        /// </summary>
        static int Answer<T>(Action<T> answer, Action run) where T : Form
        {
            // A set, so a dialog that is answered again after a click it did not yet take counts
            // once.
            var answered = new HashSet<T>();
            EventHandler idle = (s, e) =>
            {
                // A dialog whose DialogResult is set is already closing, so it is skipped.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal && f.DialogResult == DialogResult.None);
                if (form != null)
                {
                    answered.Add(form);
                    answer(form);
                }
            };
            Application.Idle += idle;
            try
            {
                run();
            }
            finally
            {
                // Removed in finally, so a failing run leaves no handler to answer the dialogs of
                // later tests.
                Application.Idle -= idle;
            }
            return answered.Count;
        }

        static T Control<T>(Form form) where T : Control
        {
            // Single throws unless the form holds exactly one control of type T.
            return form.Controls.OfType<T>().Single();
        }

        [Fact]
        public void MapsLinkAsksHomeOnceAndCarriesIt()
        {
            // A new Configuration, so no home value is stored and the first link must ask for it.
            MenuController.Configuration = new Configuration();
            CommandItem item = new CommandItem();
            item.Command_function = "show_link";
            item.Urls = new Dictionary<string, ItemUrl> { { "_", new ItemUrl("http://maps.example/?saddr=%GoogleMapsHome%&daddr=%selectedText%", "GET") } };
            CallBackResult first = null, second = null;

            int asked = Answer<frmInputBox>(f => { Control<TextBox>(f).Text = "Berlin"; Control<Button>(f).PerformClick(); }, () =>
            {
                first = (CallBackResult)CommandFacade.ExecuteCommand("Paris", item, false, false);
                second = (CallBackResult)CommandFacade.ExecuteCommand("Rome", item, false, false);
            });

            // Only the first link asks; the second reuses "Berlin" kept from the first answer.
            Assert.Equal(1, asked);
            Assert.Equal("http://maps.example/?saddr=Berlin&daddr=Paris", first.Text);
            Assert.Equal("http://maps.example/?saddr=Berlin&daddr=Rome", second.Text);
        }

        [Fact]
        public void CopyButtonPutsTextOnClipboard()
        {
            // "before" makes sure the clipboard text seen at the end comes from the button.
            Clipboard.SetText("before");
            MenuController.ShowCopyForm("Hallo Welt", 100, 100, 200);
            frmCopy form = Application.OpenForms.OfType<frmCopy>().Single();

            Control<Button>(form).PerformClick();
            MenuController.HideCopyForm();

            Assert.Equal("Hallo Welt", Clipboard.GetText());
        }

        [Fact]
        public void MultiLineInputBoxKeepsToItsLimit()
        {
            frmMultiLineInputBox form = new frmMultiLineInputBox();
            form.SetText(new string('a', 200));
            // The limit is set after the 200-character text, yet EditedText is held to 160.
            form.SetTextLimit(160);
            Answer<frmMultiLineInputBox>(f => f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick(), () => form.ShowDialog());

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(new string('a', 160), form.EditedText);
        }
    }
}
