/*
 * Modal dialog with nine text boxes for one breaker record. The constructor blanks every box
 * before the caller fills them. OK runs a check and closes the dialog only when Price parses as a
 * decimal and Break Cap as an int. Frame Size, No Poles, Rating and the text fields pass with
 * anything, and Cancel or Escape close it with no check.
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
    /// Add and edit dialog of a breaker. The caller fills the editors and puts "Add " or "Edit " in
    /// front of the Text; after OK it reads and parses the values itself.
    /// </summary>
    public class BreakerItem : XtraForm
    {
        private IContainer components;
        private SimpleButton butCancel;
        private SimpleButton butOK;
        private Label lblPartcode;
        private Label lblDescription;
        private Label lblProdcode;
        private Label lblCadkey;
        private Label lblPrice;
        private Label lblBreakCap;
        private Label lblFrameSize;
        private Label lblNoPoles;
        private Label lblRating;
        public TextEdit txtPartcode;
        public TextEdit txtDescription;
        public TextEdit txtProdcode;
        public TextEdit txtCadkey;
        public TextEdit txtPrice;
        public TextEdit txtBreakCap;
        public TextEdit txtFrameSize;
        public TextEdit txtNoPoles;
        public TextEdit txtRating;

        public BreakerItem()
        {
            // Creates the editors and adds them to Controls, so it must come before the blanking
            // loop, which finds them there.
            this.InitializeComponent();
            // A box left blank reads as "", not null, as the caller reads each with ToString.
            foreach (TextEdit edit in base.Controls.OfType<TextEdit>())
            {
                edit.EditValue = "";
            }
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            decimal price;
            int breakCap;
            // The caller parses these after OK, so OK is given only once both are numbers.
            if (decimal.TryParse(this.txtPrice.EditValue.ToString(), out price) && int.TryParse(this.txtBreakCap.EditValue.ToString(), out breakCap))
            {
                // Setting DialogResult on a modal form closes it, and this line is the only way OK
                // closes the form, since OK carries no DialogResult of its own; a Price of "12"
                // with a Break Cap of "40" gets here.
                base.DialogResult = DialogResult.OK;
            }
            else
            {
                // The form stays open so the entries can be corrected; a Break Cap of "12.5", or
                // one past int range, fails the int parse.
                XtraMessageBox.Show("Price and Break Cap must be numbers.");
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
            this.lblPartcode = new Label();
            this.txtPartcode = new TextEdit();
            this.lblDescription = new Label();
            this.txtDescription = new TextEdit();
            this.lblProdcode = new Label();
            this.txtProdcode = new TextEdit();
            this.lblCadkey = new Label();
            this.txtCadkey = new TextEdit();
            this.lblPrice = new Label();
            this.txtPrice = new TextEdit();
            this.lblBreakCap = new Label();
            this.txtBreakCap = new TextEdit();
            this.lblFrameSize = new Label();
            this.txtFrameSize = new TextEdit();
            this.lblNoPoles = new Label();
            this.txtNoPoles = new TextEdit();
            this.lblRating = new Label();
            this.txtRating = new TextEdit();
            base.SuspendLayout();
            this.lblPartcode.AutoSize = true;
            this.lblPartcode.Location = new Point(12, 15);
            this.lblPartcode.Name = "lblPartcode";
            this.lblPartcode.Text = "Partcode";
            this.txtPartcode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPartcode.Location = new Point(100, 12);
            this.txtPartcode.Name = "txtPartcode";
            this.txtPartcode.Size = new Size(260, 20);
            this.txtPartcode.TabIndex = 0;
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(12, 41);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Text = "Description";
            this.txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDescription.Location = new Point(100, 38);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(260, 20);
            this.txtDescription.TabIndex = 1;
            this.lblProdcode.AutoSize = true;
            this.lblProdcode.Location = new Point(12, 67);
            this.lblProdcode.Name = "lblProdcode";
            this.lblProdcode.Text = "Prodcode";
            this.txtProdcode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtProdcode.Location = new Point(100, 64);
            this.txtProdcode.Name = "txtProdcode";
            this.txtProdcode.Size = new Size(260, 20);
            this.txtProdcode.TabIndex = 2;
            this.lblCadkey.AutoSize = true;
            this.lblCadkey.Location = new Point(12, 93);
            this.lblCadkey.Name = "lblCadkey";
            this.lblCadkey.Text = "Cadkey";
            this.txtCadkey.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtCadkey.Location = new Point(100, 90);
            this.txtCadkey.Name = "txtCadkey";
            this.txtCadkey.Size = new Size(260, 20);
            this.txtCadkey.TabIndex = 3;
            this.lblPrice.AutoSize = true;
            this.lblPrice.Location = new Point(12, 119);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Text = "Price";
            this.txtPrice.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPrice.Location = new Point(100, 116);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new Size(260, 20);
            this.txtPrice.TabIndex = 4;
            this.lblBreakCap.AutoSize = true;
            this.lblBreakCap.Location = new Point(12, 145);
            this.lblBreakCap.Name = "lblBreakCap";
            this.lblBreakCap.Text = "Break Cap";
            this.txtBreakCap.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtBreakCap.Location = new Point(100, 142);
            this.txtBreakCap.Name = "txtBreakCap";
            this.txtBreakCap.Size = new Size(260, 20);
            this.txtBreakCap.TabIndex = 5;
            this.lblFrameSize.AutoSize = true;
            this.lblFrameSize.Location = new Point(12, 171);
            this.lblFrameSize.Name = "lblFrameSize";
            this.lblFrameSize.Text = "Frame Size";
            this.txtFrameSize.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFrameSize.Location = new Point(100, 168);
            this.txtFrameSize.Name = "txtFrameSize";
            this.txtFrameSize.Size = new Size(260, 20);
            this.txtFrameSize.TabIndex = 6;
            this.lblNoPoles.AutoSize = true;
            this.lblNoPoles.Location = new Point(12, 197);
            this.lblNoPoles.Name = "lblNoPoles";
            this.lblNoPoles.Text = "No Poles";
            this.txtNoPoles.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtNoPoles.Location = new Point(100, 194);
            this.txtNoPoles.Name = "txtNoPoles";
            this.txtNoPoles.Size = new Size(260, 20);
            this.txtNoPoles.TabIndex = 7;
            this.lblRating.AutoSize = true;
            this.lblRating.Location = new Point(12, 223);
            this.lblRating.Name = "lblRating";
            this.lblRating.Text = "Rating";
            this.txtRating.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtRating.Location = new Point(100, 220);
            this.txtRating.Name = "txtRating";
            this.txtRating.Size = new Size(260, 20);
            this.txtRating.TabIndex = 8;
            this.butOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butOK.Click += new EventHandler(this.butOK_Click);
            this.butOK.Location = new Point(204, 252);
            this.butOK.Name = "butOK";
            this.butOK.Size = new Size(75, 23);
            this.butOK.TabIndex = 9;
            this.butOK.Text = "OK";
            this.butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new Point(285, 252);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new Size(75, 23);
            this.butCancel.TabIndex = 10;
            this.butCancel.Text = "Cancel";
            base.AcceptButton = this.butOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.butCancel;
            base.ClientSize = new Size(372, 287);
            base.Controls.Add(this.lblPartcode);
            base.Controls.Add(this.txtPartcode);
            base.Controls.Add(this.lblDescription);
            base.Controls.Add(this.txtDescription);
            base.Controls.Add(this.lblProdcode);
            base.Controls.Add(this.txtProdcode);
            base.Controls.Add(this.lblCadkey);
            base.Controls.Add(this.txtCadkey);
            base.Controls.Add(this.lblPrice);
            base.Controls.Add(this.txtPrice);
            base.Controls.Add(this.lblBreakCap);
            base.Controls.Add(this.txtBreakCap);
            base.Controls.Add(this.lblFrameSize);
            base.Controls.Add(this.txtFrameSize);
            base.Controls.Add(this.lblNoPoles);
            base.Controls.Add(this.txtNoPoles);
            base.Controls.Add(this.lblRating);
            base.Controls.Add(this.txtRating);
            base.Controls.Add(this.butOK);
            base.Controls.Add(this.butCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "BreakerItem";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Breaker";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
