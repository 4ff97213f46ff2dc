/*
 * A borderless WinForms pop-up asks whether to insert before, inside or after a target, or to
 * cancel. A caller can label the buttons with SetText and enable or disable the inside option
 * before showing the form. Each click goes through the private setter of ChoosenInsertAction,
 * which stores the choice and hides the form. With a manual start position, the form opens at its
 * Location rather than centered.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelteTix.Forms
{
    /// <summary>
    /// Borderless pop-up that records where to insert relative to a target. Every button stores its
    /// choice and hides the form.
    /// </summary>
    public class frmItemInsertTargetAsker : Form
    {
        private IContainer components;
        private Button btnDoBefore;
        private Button btnDoInside;
        private Button btnDoAfter;
        private Button btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnDoBefore = new Button();
            this.btnDoInside = new Button();
            this.btnDoAfter = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // btnDoBefore
            // 
            this.btnDoBefore.Location = new Point(12, 12);
            this.btnDoBefore.Name = "btnDoBefore";
            this.btnDoBefore.Size = new Size(263, 28);
            this.btnDoBefore.TabIndex = 0;
            this.btnDoBefore.Text = "Insert Before";
            this.btnDoBefore.UseVisualStyleBackColor = true;
            this.btnDoBefore.Click += new EventHandler(this.btnDoBefore_Click);
            // 
            // btnDoInside
            // 
            this.btnDoInside.Location = new Point(12, 46);
            this.btnDoInside.Name = "btnDoInside";
            this.btnDoInside.Size = new Size(263, 28);
            this.btnDoInside.TabIndex = 1;
            this.btnDoInside.Text = "Insert Inside";
            this.btnDoInside.UseVisualStyleBackColor = true;
            this.btnDoInside.Click += new EventHandler(this.btnDoInside_Click);
            // 
            // btnDoAfter
            // 
            this.btnDoAfter.Location = new Point(12, 80);
            this.btnDoAfter.Name = "btnDoAfter";
            this.btnDoAfter.Size = new Size(263, 28);
            this.btnDoAfter.TabIndex = 2;
            this.btnDoAfter.Text = "Insert After";
            this.btnDoAfter.UseVisualStyleBackColor = true;
            this.btnDoAfter.Click += new EventHandler(this.btnDoAfter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(12, 114);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(263, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmItemInsertTargetAsker
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(289, 155);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDoAfter);
            this.Controls.Add(this.btnDoInside);
            this.Controls.Add(this.btnDoBefore);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmItemInsertTargetAsker";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "frmItemInsertTargetAsker";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Stays Cancel until a button is clicked.
        /// </summary>
        InsertAction _choosenInsertAction = InsertAction.Cancel;
        /// <summary>
        /// Read this after the form hides to get the clicked option. Nothing resets it, so a reused
        /// instance keeps its previous choice until another button is clicked.
        /// </summary>
        public InsertAction ChoosenInsertAction
        {
            get { return _choosenInsertAction; }
            // Only the four click handlers call this setter.
            private set
            {
                _choosenInsertAction = value;
                // Hiding rather than closing keeps the instance usable, so its choice and button
                // state remain readable after a modal show returns.
                this.Hide();
            }
        }
        
        public frmItemInsertTargetAsker()
        {
            InitializeComponent();
            this.Paint += new PaintEventHandler(frmItemInsertTargetAsker_Paint);
        }

        void frmItemInsertTargetAsker_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // The form has no border style, so this outline is its only visible edge.
            using (var myPen = new Pen(Color.Black, 2))
            {
                // Pen width 2 is centered on the client edge, so about half of the line falls
                // outside the visible area.
                g.DrawRectangle(myPen, this.ClientRectangle);
            }
        }

        /// <summary>
        /// For text "Chapter 2", the first button reads "Insert Before Chapter 2". A null or empty
        /// text leaves a trailing space.
        /// </summary>
        public void SetText(string text)
        {
            // Replaces the designer captions and appends the target name after a space.
            btnDoBefore.Text = string.Format("Insert Before {0}", text);
            btnDoInside.Text = string.Format("Insert Inside {0}", text); 
            btnDoAfter.Text = string.Format("Insert After {0}", text);
        }

        private void btnDoBefore_Click(object sender, EventArgs e)
        {
            ChoosenInsertAction = InsertAction.Before;
        }
        private void btnDoInside_Click(object sender, EventArgs e)
        {
            ChoosenInsertAction = InsertAction.Inside;
        }
        private void btnDoAfter_Click(object sender, EventArgs e)
        {
            ChoosenInsertAction = InsertAction.After;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Writing Cancel explicitly overrides a choice kept from an earlier show.
            ChoosenInsertAction = InsertAction.Cancel;
        }

        /// <summary>
        /// Stays disabled until EnableInsertIntoButton is called, even across reuse of the hidden
        /// form.
        /// </summary>
        public void DisableInsertIntoButton()
        {
            btnDoInside.Enabled = false;
        }
        public void EnableInsertIntoButton()
        {
            btnDoInside.Enabled = true;
        }
    }
}
