/*
 * Modal dialog that returns OK only when the typed text matches a fixed string. Enter triggers the
 * OK check through AcceptButton, and Esc or Cancel closes it with a Cancel result through
 * CancelButton.
 */
namespace QuantumPartsDesigner
{
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class Password : Form
    {
        private IContainer components;
        private SimpleButton butCancel;
        private SimpleButton butOK;
        private GroupBox groupBox1;
        private TextBox txtPassword;

        public Password()
        {
            this.InitializeComponent();
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            // Exact, case-sensitive match; any other entry keeps the dialog open for another try.
            if (this.txtPassword.Text != "PASSWORD_PLACEHOLDER")
            {
                MessageBox.Show("Invalid Password!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.txtPassword.Focus();
                // Selecting the text lets the next typed attempt replace the wrong one.
                this.txtPassword.SelectAll();
            }
            else
            {
                // ShowDialog returns OK only from here; Cancel or Esc returns Cancel through
                // butCancel.
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        /// <summary>
        /// Frees the components container only on explicit disposal, not from the finalizer, then
        /// lets the base form release its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout stays suspended while controls are configured, so anchors and positions apply in
        /// one pass at ResumeLayout.
        /// </summary>
        private void InitializeComponent()
        {
            this.butCancel = new SimpleButton();
            this.butOK = new SimpleButton();
            this.groupBox1 = new GroupBox();
            this.txtPassword = new TextBox();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new Point(164, 66);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new Size(75, 23);
            this.butCancel.TabIndex = 2;
            this.butCancel.Text = "Cancel";
            this.butOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butOK.Location = new Point(83, 66);
            this.butOK.Name = "butOK";
            this.butOK.Size = new Size(75, 23);
            this.butOK.TabIndex = 1;
            this.butOK.Text = "OK";
            this.butOK.Click += new EventHandler(this.butOK_Click);
            this.groupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.groupBox1.Controls.Add(this.txtPassword);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(227, 48);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Password";
            this.txtPassword.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.txtPassword.Location = new Point(6, 19);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(215, 20);
            this.txtPassword.TabIndex = 0;
            base.AcceptButton = this.butOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.butCancel;
            base.ClientSize = new Size(251, 101);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.butCancel);
            base.Controls.Add(this.butOK);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Password";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Password";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
