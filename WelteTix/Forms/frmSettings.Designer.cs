using System.Drawing;
using System.Windows.Forms;

namespace WelteTix.Forms
{
    partial class frmSettings
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblGoogle;
        private Label lblWiki;
        private Label lblHome;
        private Label lblWork;
        private Label lblCountry;
        private Label lblLetter;
        private ComboBox cbGoogle;
        private ComboBox cbWiki;
        private ComboBox cbCountry;
        private ComboBox cbLetter;
        private TextBox txtHome;
        private TextBox txtWork;
        private CheckBox chkQuotes;
        private CheckBox chkHighContrast;
        private TreeView treeMenu;
        private Button btnOK;
        private Button btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblGoogle = new Label();
            this.lblWiki = new Label();
            this.lblHome = new Label();
            this.lblWork = new Label();
            this.lblCountry = new Label();
            this.lblLetter = new Label();
            this.cbGoogle = new ComboBox();
            this.cbWiki = new ComboBox();
            this.cbCountry = new ComboBox();
            this.cbLetter = new ComboBox();
            this.txtHome = new TextBox();
            this.txtWork = new TextBox();
            this.chkQuotes = new CheckBox();
            this.chkHighContrast = new CheckBox();
            this.treeMenu = new TreeView();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblGoogle
            // 
            this.lblGoogle.AutoSize = true;
            this.lblGoogle.Location = new Point(12, 15);
            this.lblGoogle.Name = "lblGoogle";
            this.lblGoogle.Text = "Google locale:";
            // 
            // lblWiki
            // 
            this.lblWiki.AutoSize = true;
            this.lblWiki.Location = new Point(12, 69);
            this.lblWiki.Name = "lblWiki";
            this.lblWiki.Text = "Wikipedia language:";
            // 
            // lblHome
            // 
            this.lblHome.AutoSize = true;
            this.lblHome.Location = new Point(12, 96);
            this.lblHome.Name = "lblHome";
            this.lblHome.Text = "Maps home:";
            // 
            // lblWork
            // 
            this.lblWork.AutoSize = true;
            this.lblWork.Location = new Point(12, 123);
            this.lblWork.Name = "lblWork";
            this.lblWork.Text = "Maps work:";
            // 
            // lblCountry
            // 
            this.lblCountry.AutoSize = true;
            this.lblCountry.Location = new Point(12, 150);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Text = "Maps country:";
            // 
            // lblLetter
            // 
            this.lblLetter.AutoSize = true;
            this.lblLetter.Location = new Point(12, 177);
            this.lblLetter.Name = "lblLetter";
            this.lblLetter.Text = "Shortcut: CTRL +";
            // 
            // cbGoogle
            // 
            this.cbGoogle.DisplayMember = "Value";
            this.cbGoogle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbGoogle.Location = new Point(125, 12);
            this.cbGoogle.Name = "cbGoogle";
            this.cbGoogle.Size = new Size(160, 21);
            // 
            // cbWiki
            // 
            this.cbWiki.DisplayMember = "Value";
            this.cbWiki.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbWiki.Location = new Point(125, 66);
            this.cbWiki.Name = "cbWiki";
            this.cbWiki.Size = new Size(160, 21);
            // 
            // cbCountry
            // 
            this.cbCountry.DisplayMember = "Value";
            this.cbCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCountry.Location = new Point(125, 147);
            this.cbCountry.Name = "cbCountry";
            this.cbCountry.Size = new Size(160, 21);
            // 
            // cbLetter
            // 
            this.cbLetter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbLetter.Location = new Point(125, 174);
            this.cbLetter.Name = "cbLetter";
            this.cbLetter.Size = new Size(50, 21);
            // 
            // txtHome
            // 
            this.txtHome.Location = new Point(125, 93);
            this.txtHome.Name = "txtHome";
            this.txtHome.Size = new Size(160, 20);
            // 
            // txtWork
            // 
            this.txtWork.Location = new Point(125, 120);
            this.txtWork.Name = "txtWork";
            this.txtWork.Size = new Size(160, 20);
            // 
            // chkQuotes
            // 
            this.chkQuotes.AutoSize = true;
            this.chkQuotes.Location = new Point(12, 39);
            this.chkQuotes.Name = "chkQuotes";
            this.chkQuotes.Text = "Quotes around Google searches";
            // 
            // chkHighContrast
            // 
            this.chkHighContrast.AutoSize = true;
            this.chkHighContrast.Location = new Point(12, 201);
            this.chkHighContrast.Name = "chkHighContrast";
            this.chkHighContrast.Text = "High-contrast icon";
            // 
            // treeMenu
            // 
            this.treeMenu.AllowDrop = true;
            this.treeMenu.CheckBoxes = true;
            this.treeMenu.HideSelection = false;
            this.treeMenu.Location = new Point(300, 12);
            this.treeMenu.Name = "treeMenu";
            this.treeMenu.Size = new Size(250, 326);
            this.treeMenu.ItemDrag += new ItemDragEventHandler(this.treeMenu_ItemDrag);
            this.treeMenu.DragOver += new DragEventHandler(this.treeMenu_DragOver);
            this.treeMenu.DragDrop += new DragEventHandler(this.treeMenu_DragDrop);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(394, 350);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(475, 350);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmSettings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(562, 385);
            this.Controls.Add(this.lblGoogle);
            this.Controls.Add(this.cbGoogle);
            this.Controls.Add(this.chkQuotes);
            this.Controls.Add(this.lblWiki);
            this.Controls.Add(this.cbWiki);
            this.Controls.Add(this.lblHome);
            this.Controls.Add(this.txtHome);
            this.Controls.Add(this.lblWork);
            this.Controls.Add(this.txtWork);
            this.Controls.Add(this.lblCountry);
            this.Controls.Add(this.cbCountry);
            this.Controls.Add(this.lblLetter);
            this.Controls.Add(this.cbLetter);
            this.Controls.Add(this.chkHighContrast);
            this.Controls.Add(this.treeMenu);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
