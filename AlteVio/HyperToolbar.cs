/*
 * A panel that hosts a search box and an image button. Pressing Return in the box or clicking the
 * button sends the box text to a callback with the OpenSearchResults code. SetDelegate registers
 * that callback and also passes it to the button's context menu. On every resize, PrepareControls
 * restyles and nests the child controls, and the layout is then computed from the toolbar's
 * height. If the Controller reports an expired date, the search box is hidden and a read-only red
 * notice is shown in its place.
 */
using WelteTix;
using AlvoNex;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlteVio
{
    public class HyperToolbar : Panel
    {
        [System.Runtime.InteropServices.DllImport("uxtheme", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public extern static Int32 SetWindowTheme(IntPtr hWnd, String textSubAppName, String textSubIdList);

        /// <summary>
        /// With PreserveSig false, a failing HRESULT is raised as an exception and the bool is the
        /// call's output value. UpdatePanelStyle calls this only when the OS major version is above
        /// 5, where dwmapi.dll exists.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("dwmapi.dll", PreserveSig = false)]
        public static extern bool DwmIsCompositionEnabled();

        /// <summary>
        /// Stays null until SetDelegate is called. Both search handlers check for null, so a search
        /// made before registration is dropped.
        /// </summary>
        private CallBackInvokeDelegate _delegate;
        /// <summary>
        /// The constructor makes this the button's right-click menu, and SetDelegate keeps its
        /// callback equal to the toolbar's.
        /// </summary>
        private ToolbarContextMenu _contextMenu = new ToolbarContextMenu();
        private AlvoNex.Controller _controller = new AlvoNex.Controller();
        
        private System.ComponentModel.IContainer components;
        private Button button;
        private TextBox textBox;
        private Panel pnlTextBox;
        private Panel pnlTextBoxWrapper;

        /// <summary>
        /// Handlers are attached after InitializeComponent because the controls only exist once it
        /// has run.
        /// </summary>
        public HyperToolbar()
        {
            InitializeComponent();
            button.Click += new EventHandler(button_Click);
            textBox.KeyUp += new KeyEventHandler(textBox_KeyUp);
            this.pnlTextBox.ForeColor = System.Drawing.Color.Black;
            this.textBox.ForeColor = System.Drawing.Color.Black;

            button.ContextMenuStrip = _contextMenu;
        }

        /// <summary>
        /// Returns the button's current menu, which is _contextMenu unless a caller replaced it.
        /// </summary>
        public ContextMenuStrip GetContextMenuStrip
        {
            get
            {
                return button.ContextMenuStrip;
            }
        }

        /// <summary>
        /// Each call overwrites the previous callback for both the toolbar and its menu.
        /// </summary>
        public void SetDelegate(CallBackInvokeDelegate callBackDelegate)
        {
            _delegate = callBackDelegate;
            _contextMenu.SetDelegate(_delegate);
        }

        /// <summary>
        /// Goes through the protected overload with disposing set to true, so the designer
        /// container is released before the base panel.
        /// </summary>
        public void DisposeToolbar()
        {
            this.Dispose(true);
        }

        void textBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Every key release is marked handled, not only Return.
            e.Handled = true;
            // The search fires on release of Return and sends the text as it stands, even when it
            // is empty.
            if (e.KeyCode == Keys.Return)
            {
                if (_delegate != null)
                {
                    CallBackResult res = new CallBackResult();
                    res.Text = textBox.Text;
                    res.Code = (int)EventCode.OpenSearchResults;
                    _delegate(res);
                }
            }
        }

        /// <summary>
        /// Sends the same payload as the Return key, so both paths reach the receiver identically.
        /// </summary>
        void button_Click(object sender, EventArgs e)
        {
            if (_delegate != null)
            {
                CallBackResult res = new CallBackResult();
                res.Text = textBox.Text;
                res.Code = (int)EventCode.OpenSearchResults;
                _delegate(res);
            }
        }

        /// <summary>
        /// Recomputes the whole layout from the current size, with offset 2. Example: a 300x30
        /// toolbar gives a 30x30 button at left 300-30-4-1=265, because offset/2 is 1 in integer
        /// division.
        /// </summary>
        private void HyperToolbar_SizeChanged(object sender, EventArgs e)
        {
            // Runs first so the nesting and styles exist before sizing. It also re-reads the
            // composition state on each resize.
            PrepareControls();
            int offset = 2;

            button.Top = 0;
            button.Height = this.Height;
            button.Width = this.Height;
            button.Left = this.Width - button.Width - 2 * offset - offset / 2;
            
            pnlTextBox.Left = 0;
            pnlTextBox.Height = this.Height;
            pnlTextBox.Width = this.Width;
            pnlTextBox.Top = 0;

            // The wrapper is the text box height plus 2 px above and below, and it is centred
            // vertically. For a 20 px box in a 30 px toolbar: height 24, top 3.
            pnlTextBoxWrapper.Height = textBox.Height + 2 * offset;
            pnlTextBoxWrapper.Top = (pnlTextBox.Height - pnlTextBoxWrapper.Height) / 2;
            // Leaves room for the button plus 8 px margins on each side. For width 300:
            // 300-16-30=254 wide, starting at left 8. The text box inside is then 250 wide.
            pnlTextBoxWrapper.Width = pnlTextBox.Width - 4 * 2 * offset - button.Width;
            pnlTextBoxWrapper.Left = 4 * offset;

            textBox.Top = offset;
            textBox.Left = offset;
            textBox.Width = pnlTextBoxWrapper.Width - 2 * offset;

            // Checked on every resize, so the notice appears at the first layout and is re-placed
            // on later ones.
            if (AlvoNex.Controller.IsExpiredDate())
            {
                ShowExpiredDate();
            }
        }

        /// <summary>
        /// Reparents the controls. The text box moves into the wrapper, and the wrapper and button
        /// move into the bordered pnlTextBox. InitializeComponent had added the button and
        /// pnlTextBox directly to the toolbar.
        /// </summary>
        private void PrepareControls()
        {
            this.button.BackColor = System.Drawing.Color.Transparent;
            this.button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button.FlatAppearance.BorderSize = 0;
            this.button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            
            // Anchoring on all four sides keeps the borderless box stretched with the wrapper
            // between explicit layouts.
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            
            this.pnlTextBoxWrapper.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                    | System.Windows.Forms.AnchorStyles.Left)
                                    | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTextBoxWrapper.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlTextBoxWrapper.Controls.Add(this.textBox);
            
            // The single border on pnlTextBox draws the visible frame around the search area.
            this.pnlTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTextBox.Controls.Add(this.pnlTextBoxWrapper);
            this.pnlTextBox.Controls.Add(this.button);

            UpdatePanelStyle();
        }

        /// <summary>
        /// Looks up the notice by the name "txt" among pnlTextBox's direct children. Repeated
        /// resizes therefore reuse one notice, and the freshly created box is discarded when a
        /// match is found. It is centred using the hidden search box's height.
        /// </summary>
        private void ShowExpiredDate()
        {
            textBox.Visible = false;

            TextBox expiredDate = new TextBox();
            expiredDate.Name = "txt";
            var res = pnlTextBox.Controls.Find("txt", false);
            if (res.Length == 0)
            {
                pnlTextBox.Controls.Add(expiredDate);
            }
            else
            {
                expiredDate = (TextBox)res[0];
            }
            
            expiredDate.Anchor =
                ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            expiredDate.Top = (pnlTextBox.Height - textBox.Height) / 2;
            expiredDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            expiredDate.Left = 10;
            expiredDate.Width = pnlTextBox.Width - 20;
            expiredDate.BackColor = System.Drawing.SystemColors.ControlLightLight;
            expiredDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            expiredDate.ForeColor = Color.Red;
            
            Font f = expiredDate.Font;
            // Builds a bold italic font based on the box's current font.
            f = new Font(f,(FontStyle.Bold | FontStyle.Italic));
            expiredDate.Font = f;

            expiredDate.ReadOnly = true;
            expiredDate.Text = "Beta Expired";
        }

        /// <summary>
        /// On OS major versions above 5 with desktop composition on, the panel and toolbar use
        /// WindowText. Otherwise, including on older systems, they use Window.
        /// </summary>
        private void UpdatePanelStyle()
        {
            if (Environment.OSVersion.Version.Major > 5)
            {
                if (DwmIsCompositionEnabled())
                {
                    this.pnlTextBox.BackColor = System.Drawing.SystemColors.WindowText;
                    this.BackColor = System.Drawing.SystemColors.WindowText;
                }
                else
                {
                    this.pnlTextBox.BackColor = System.Drawing.SystemColors.Window;
                    this.BackColor = System.Drawing.SystemColors.Window;
                }
            }
            else
            {
                this.pnlTextBox.BackColor = System.Drawing.SystemColors.Window;
                this.BackColor = System.Drawing.SystemColors.Window;
            }
        }

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base panel dispose itself
        /// and its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Creates the four child controls with placeholder sizes that HyperToolbar_SizeChanged
        /// later overwrites, and hooks SizeChanged. The button image comes from the project
        /// resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox = new System.Windows.Forms.TextBox();
            this.pnlTextBox = new System.Windows.Forms.Panel();
            this.pnlTextBoxWrapper = new System.Windows.Forms.Panel();
            this.button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.ForeColor = System.Drawing.Color.Black;
            this.textBox.Location = new System.Drawing.Point(0, 0);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(100, 20);
            this.textBox.TabIndex = 0;
            // 
            // pnlTextBox
            // 
            this.pnlTextBox.ForeColor = System.Drawing.Color.Black;
            this.pnlTextBox.Location = new System.Drawing.Point(0, 0);
            this.pnlTextBox.Name = "pnlTextBox";
            this.pnlTextBox.Size = new System.Drawing.Size(200, 100);
            this.pnlTextBox.TabIndex = 0;
            // 
            // pnlTextBoxWrapper
            // 
            this.pnlTextBoxWrapper.ForeColor = System.Drawing.Color.Black;
            this.pnlTextBoxWrapper.Location = new System.Drawing.Point(0, 0);
            this.pnlTextBoxWrapper.Name = "pnlTextBoxWrapper";
            this.pnlTextBoxWrapper.Size = new System.Drawing.Size(200, 100);
            this.pnlTextBoxWrapper.TabIndex = 0;
            // 
            // button
            // 
            this.button.BackgroundImage = global::AlteVio.Properties.Resources.hypersphere_2010;
            this.button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button.Location = new System.Drawing.Point(0, 0);
            this.button.Margin = new System.Windows.Forms.Padding(0);
            this.button.Name = "button";
            this.button.Size = new System.Drawing.Size(75, 23);
            this.button.TabIndex = 0;
            this.button.UseVisualStyleBackColor = true;
            // 
            // HyperToolbar
            // 
            this.Controls.Add(this.button);
            this.Controls.Add(this.pnlTextBox);
            this.ForeColor = System.Drawing.Color.Black;
            this.SizeChanged += new System.EventHandler(this.HyperToolbar_SizeChanged);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
