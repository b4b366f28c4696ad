/*
 * Modal dialog with four text boxes for an FTP server, folder, user and password, with the
 * password masked by asterisks. OK and Cancel carry their DialogResult directly, so OK closes the
 * form with no check of what the boxes hold, and the caller reads them afterwards.
 */
namespace QuantumPartsDesigner
{
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the FTP server, folder and login of an upload. The caller fills the editors from
    /// the settings and, after OK, reads the values back itself.
    /// </summary>
    public class FTPUpload : XtraForm
    {
        private IContainer components;
        private SimpleButton butCancel;
        private SimpleButton butOK;
        private Label lblServer;
        private Label lblFolder;
        private Label lblUser;
        private Label lblPass;
        public TextEdit txtServer;
        public TextEdit txtFolder;
        public TextEdit txtUser;
        /// <summary>
        /// The mask works only on screen; EditValue still holds the typed text.
        /// </summary>
        public TextEdit txtPass;

        public FTPUpload()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.butCancel = new SimpleButton();
            this.butOK = new SimpleButton();
            this.lblServer = new Label();
            this.txtServer = new TextEdit();
            this.lblFolder = new Label();
            this.txtFolder = new TextEdit();
            this.lblUser = new Label();
            this.txtUser = new TextEdit();
            this.lblPass = new Label();
            this.txtPass = new TextEdit();
            base.SuspendLayout();
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new Point(12, 15);
            this.lblServer.Name = "lblServer";
            this.lblServer.Text = "Server";
            this.txtServer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtServer.Location = new Point(100, 12);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new Size(260, 20);
            this.txtServer.TabIndex = 0;
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new Point(12, 41);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Text = "Folder";
            this.txtFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFolder.Location = new Point(100, 38);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new Size(260, 20);
            this.txtFolder.TabIndex = 1;
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new Point(12, 67);
            this.lblUser.Name = "lblUser";
            this.lblUser.Text = "User";
            this.txtUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtUser.Location = new Point(100, 64);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new Size(260, 20);
            this.txtUser.TabIndex = 2;
            this.lblPass.AutoSize = true;
            this.lblPass.Location = new Point(12, 93);
            this.lblPass.Name = "lblPass";
            this.lblPass.Text = "Password";
            this.txtPass.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPass.Location = new Point(100, 90);
            this.txtPass.Name = "txtPass";
            this.txtPass.Properties.PasswordChar = '*';
            this.txtPass.Size = new Size(260, 20);
            this.txtPass.TabIndex = 3;
            this.butOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butOK.DialogResult = DialogResult.OK;
            this.butOK.Location = new Point(204, 122);
            this.butOK.Name = "butOK";
            this.butOK.Size = new Size(75, 23);
            this.butOK.TabIndex = 4;
            this.butOK.Text = "OK";
            this.butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new Point(285, 122);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new Size(75, 23);
            this.butCancel.TabIndex = 5;
            this.butCancel.Text = "Cancel";
            base.AcceptButton = this.butOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.butCancel;
            base.ClientSize = new Size(372, 157);
            base.Controls.Add(this.lblServer);
            base.Controls.Add(this.txtServer);
            base.Controls.Add(this.lblFolder);
            base.Controls.Add(this.txtFolder);
            base.Controls.Add(this.lblUser);
            base.Controls.Add(this.txtUser);
            base.Controls.Add(this.lblPass);
            base.Controls.Add(this.txtPass);
            base.Controls.Add(this.butOK);
            base.Controls.Add(this.butCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FTPUpload";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FTP Upload";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
