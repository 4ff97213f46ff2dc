/*
 * Lets the user edit a text and post it to Twitter through an oAuthTwitter instance. Execute runs
 * two steps one after the other, each on its own single-threaded-apartment thread, and waits on
 * each with Join. ShowValueToEdit shows the edit dialog; StartPost signs in when needed and then
 * posts. The steps hand data to each other through _value and _terminate, which the caller reads
 * only after Join returns. Access tokens are kept in MenuController.Configuration, and StartPost
 * signs in again when they are missing or a post with them fails.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WelteTix.Forms;
using WelteTix.RequestHelpers;
using System.Web;

namespace WelteTix.Commands.Share
{
    public class TwitterCommand : IMellanixCommand
    {
        /// <summary>
        /// Set from Execute's value, then replaced by the edited text when the dialog returns OK.
        /// </summary>
        private string _value;
        /// <summary>
        /// Set when the edit dialog ends with anything but OK, and Execute then skips posting.
        /// </summary>
        bool _terminate;
        Point _startLocation = new Point();
        private oAuthTwitter oAuthTwitter = new oAuthTwitter();


        public TwitterCommand()
        {
        }

        public TwitterCommand(Point point)
        {
            _startLocation = point;
        }

        #region IMellanixCommand Members

        public object Execute(string value, Settings.CommandItem commandData, bool valueChanged,bool mouseHover)
        {
            // Hover calls do nothing; only a non-hover call opens the dialog and posts.
            if(!mouseHover)
            {
                _value = value;
                _terminate = false;

                // Windows Forms dialogs need an STA thread. Join blocks the caller until the
                // dialog closes.
                Thread t = new Thread(new ThreadStart(ShowValueToEdit));
                t.SetApartmentState(ApartmentState.STA);
                t.Start();

                t.Join();

                if(_terminate)
                {
                    return null;
                }

                t = new Thread(new ThreadStart(StartPost));
                t.SetApartmentState(ApartmentState.STA);
                t.Start();

                t.Join();
            }
            return null;
        }

        private void ShowValueToEdit()
        {
            frmMultiLineInputBox frm = new frmMultiLineInputBox();
            frm.Text = "Twitter";
            frm.SetText(_value);
            // The edit box accepts at most 160 characters.
            frm.SetTextLimit(160);
            frm.PrepareFormLocation(_startLocation);
            frm.ShowDialog();
            if(frm.DialogResult == DialogResult.OK)
            {
                _value = frm.EditedText;
            }
            else
            {
                _terminate = true;
            }
        }

        private void StartPost()
        {
            // The sign-in path starts when either stored token is empty. It ends by saving both
            // tokens, so later posts skip it.
            if (String.IsNullOrEmpty(MenuController.Configuration.TwitterToken) || String.IsNullOrEmpty(MenuController.Configuration.TwitterTokenSecret))
            {
                // The sign-in's requests run inside the try too, so a failed one is reported
                // rather than ending the program on this thread.
                try
                {
                    bool showPinForm = ShowOauthAuthorize();

                    if(!showPinForm)
                        return;

                    frmInputBox frmPin = new frmInputBox();
                    frmPin.LabelText = "Enter pin";
                    frmPin.Text = "Mellanix";
                    frmPin.ShowDialog();

                    if (String.IsNullOrEmpty(frmPin.Value))
                    {
                        System.Windows.MessageBox.Show("Pin is missing");
                        return;
                    }
                    // Only the length is checked. "123456" is rejected, while any entry of 7 or
                    // more characters, digits or not, goes on to the token request.
                    if (frmPin.Value.Length < 7)
                    {
                        System.Windows.MessageBox.Show("Pin should have 7 digits length");
                        return;
                    }

                    oAuthTwitter.AccessTokenGet(frmPin.Value);

                    MenuController.Configuration.TwitterToken = oAuthTwitter.Token;
                    MenuController.Configuration.TwitterTokenSecret = oAuthTwitter.TokenSecret;
                    // Saving before DoPost keeps the new tokens even if the post then fails.
                    MenuController.Configuration.SaveSettings();

                    DoPost();
                }
                catch
                {
                    System.Windows.MessageBox.Show("An error occured, post fail, try again");
                }
            }
            else
            {
                try
                {
                    oAuthTwitter.Token = MenuController.Configuration.TwitterToken;
                    oAuthTwitter.TokenSecret = MenuController.Configuration.TwitterTokenSecret;
                    DoPost();
                }
                catch (System.Net.WebException webException)
                {
                    // A 403 that has a response closes that response and keeps the stored tokens,
                    // so the next post uses them again.
                    if (webException.Response != null && webException.Message.Contains("(403)"))
                    {
                        webException.Response.Close();
                        System.Windows.MessageBox.Show("Posting is forbidden by server. Try to post another message.", "Mellanix");
                        return;
                    }

                    // Any other web error clears the tokens in memory, so the recursive call takes
                    // the sign-in branch. That branch catches every exception, so the recursion
                    // stops after one level.
                    MenuController.Configuration.TwitterToken = string.Empty;
                    MenuController.Configuration.TwitterTokenSecret = string.Empty;
                    StartPost();
                }
            }
        }

        private void DoPost()
        {
            oAuthTwitter.PostMessage(_value);
            System.Windows.MessageBox.Show("Message posted");
        }

        private bool ShowOauthAuthorize()
        {
            // Clears the tokens before asking for the link. An empty link returns false, and the
            // caller stops without a message.
            oAuthTwitter.Token = string.Empty;
            oAuthTwitter.TokenSecret = string.Empty;
            string link = oAuthTwitter.AuthorizationLinkGet();

            if (String.IsNullOrEmpty(link))
            {
                return false;
            }
            link += "&oauth_callback=http://localhost";

            frmShareLogin frm = new frmShareLogin();
            frm.Text = "Twitter";
            frm.ShowButtons = true;

            // Only an OK result from the login form lets the caller go on to the pin prompt.
            var dr = frm.Login(link);

            return dr == DialogResult.OK;
        }

        #endregion
    }
}
