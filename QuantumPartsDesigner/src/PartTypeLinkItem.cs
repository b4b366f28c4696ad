/*
 * Modal dialog that collects a Type and a Partcode in two public text boxes, for a caller to read
 * after it returns OK. OK closes with DialogResult.OK only when the Type text parses as an int;
 * Cancel and Escape close with Cancel.
 */
namespace QuantumPartsDesigner
{
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for a link's component Type and Partcode; the link editors read both fields after OK.
    /// </summary>
    public class PartTypeLinkItem : XtraForm
    {
        private IContainer components;
        private SimpleButton butCancel;
        private SimpleButton butOK;
        private Label lblType;
        private Label lblPartcode;
        public TextEdit txtType;
        public TextEdit txtPartcode;

        public PartTypeLinkItem()
        {
            this.InitializeComponent();
            // A box left blank reads as "", not null, as the caller reads each with ToString.
            foreach (TextEdit edit in base.Controls.OfType<TextEdit>())
            {
                edit.EditValue = "";
            }
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            int type;
            // The caller parses these after OK, so OK is given only once it is a number.
            if (int.TryParse(this.txtType.EditValue.ToString(), out type))
            {
                // Setting DialogResult on a modal form closes it; butOK has no DialogResult of its
                // own, so this line is the only way to close with OK.
                base.DialogResult = DialogResult.OK;
            }
            else
            {
                // The form stays open, for example on "12a" or an empty box, so the user can
                // correct the Type; "12" or "-3" pass.
                XtraMessageBox.Show("Type must be a number.");
            }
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
            this.lblType = new Label();
            this.lblPartcode = new Label();
            this.txtType = new TextEdit();
            this.txtPartcode = new TextEdit();
            base.SuspendLayout();
            this.lblType.AutoSize = true;
            this.lblType.Location = new Point(12, 15);
            this.lblType.Name = "lblType";
            this.lblType.Size = new Size(31, 13);
            this.lblType.TabIndex = 4;
            this.lblType.Text = "Type";
            this.txtType.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.txtType.Location = new Point(80, 12);
            this.txtType.Name = "txtType";
            this.txtType.Size = new Size(160, 20);
            this.txtType.TabIndex = 0;
            this.lblPartcode.AutoSize = true;
            this.lblPartcode.Location = new Point(12, 41);
            this.lblPartcode.Name = "lblPartcode";
            this.lblPartcode.Size = new Size(51, 13);
            this.lblPartcode.TabIndex = 5;
            this.lblPartcode.Text = "Partcode";
            this.txtPartcode.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.txtPartcode.Location = new Point(80, 38);
            this.txtPartcode.Name = "txtPartcode";
            this.txtPartcode.Size = new Size(160, 20);
            this.txtPartcode.TabIndex = 1;
            this.butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new Point(165, 70);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new Size(75, 23);
            this.butCancel.TabIndex = 3;
            this.butCancel.Text = "Cancel";
            this.butOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butOK.Click += new EventHandler(this.butOK_Click);
            this.butOK.Location = new Point(84, 70);
            this.butOK.Name = "butOK";
            this.butOK.Size = new Size(75, 23);
            this.butOK.TabIndex = 2;
            this.butOK.Text = "OK";
            base.AcceptButton = this.butOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.butCancel;
            base.ClientSize = new Size(252, 105);
            base.Controls.Add(this.lblType);
            base.Controls.Add(this.txtType);
            base.Controls.Add(this.lblPartcode);
            base.Controls.Add(this.txtPartcode);
            base.Controls.Add(this.butCancel);
            base.Controls.Add(this.butOK);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "PartTypeLinkItem";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Part Link";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
