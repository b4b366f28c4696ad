/*
 * Collects seven text values for one sub part in a modal, fixed-size dialog. The constructor
 * clears every editor first. Cancel and Escape close the dialog with DialogResult.Cancel through
 * the designer settings. OK closes it only when butOK_Click accepts the quantity and price.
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
    /// Add and edit dialog of a sub part. The caller fills the editors and puts "Add " or "Edit " in
    /// front of the Text; after OK it reads and parses the values itself.
    /// </summary>
    public class SubPartItem : XtraForm
    {
        private IContainer components;
        private SimpleButton butCancel;
        private SimpleButton butOK;
        private Label lblGroupcode;
        private Label lblPartcode;
        private Label lblDescription;
        private Label lblProdcode;
        private Label lblCadkey;
        private Label lblQuantity;
        private Label lblPrice;
        /// <summary>
        /// These editors are public so that the calling form can fill them before showing the
        /// dialog and read them afterwards.
        /// </summary>
        public TextEdit txtGroupcode;
        public TextEdit txtPartcode;
        public TextEdit txtDescription;
        public TextEdit txtProdcode;
        public TextEdit txtCadkey;
        public TextEdit txtQuantity;
        public TextEdit txtPrice;

        public SubPartItem()
        {
            this.InitializeComponent();
            // A box left blank reads as "", not null, as the caller reads each with ToString.
            foreach (TextEdit edit in base.Controls.OfType<TextEdit>())
            {
                edit.EditValue = "";
            }
        }

        /// <summary>
        /// The designer gives butOK no DialogResult, so this handler alone decides whether the
        /// dialog closes. For example, "2.5" in Quantity fails int.TryParse, so the message is
        /// shown and the dialog stays open.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            int quantity;
            decimal price;
            // The caller parses these after OK, so OK is given only once both are numbers.
            if (int.TryParse(this.txtQuantity.EditValue.ToString(), out quantity) && decimal.TryParse(this.txtPrice.EditValue.ToString(), out price))
            {
                base.DialogResult = DialogResult.OK;
            }
            else
            {
                XtraMessageBox.Show("Quantity and Price must be numbers.");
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

        /// <summary>
        /// Labels sit at x=12 and editors at x=100, moving down 26 pixels per row. The editors
        /// stretch with the form width, and Enter triggers butOK through AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.butCancel = new SimpleButton();
            this.butOK = new SimpleButton();
            this.lblGroupcode = new Label();
            this.txtGroupcode = new TextEdit();
            this.lblPartcode = new Label();
            this.txtPartcode = new TextEdit();
            this.lblDescription = new Label();
            this.txtDescription = new TextEdit();
            this.lblProdcode = new Label();
            this.txtProdcode = new TextEdit();
            this.lblCadkey = new Label();
            this.txtCadkey = new TextEdit();
            this.lblQuantity = new Label();
            this.txtQuantity = new TextEdit();
            this.lblPrice = new Label();
            this.txtPrice = new TextEdit();
            base.SuspendLayout();
            this.lblGroupcode.AutoSize = true;
            this.lblGroupcode.Location = new Point(12, 15);
            this.lblGroupcode.Name = "lblGroupcode";
            this.lblGroupcode.Text = "Groupcode";
            this.txtGroupcode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtGroupcode.Location = new Point(100, 12);
            this.txtGroupcode.Name = "txtGroupcode";
            this.txtGroupcode.Size = new Size(260, 20);
            this.txtGroupcode.TabIndex = 0;
            this.lblPartcode.AutoSize = true;
            this.lblPartcode.Location = new Point(12, 41);
            this.lblPartcode.Name = "lblPartcode";
            this.lblPartcode.Text = "Partcode";
            this.txtPartcode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPartcode.Location = new Point(100, 38);
            this.txtPartcode.Name = "txtPartcode";
            this.txtPartcode.Size = new Size(260, 20);
            this.txtPartcode.TabIndex = 1;
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(12, 67);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Text = "Description";
            this.txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDescription.Location = new Point(100, 64);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(260, 20);
            this.txtDescription.TabIndex = 2;
            this.lblProdcode.AutoSize = true;
            this.lblProdcode.Location = new Point(12, 93);
            this.lblProdcode.Name = "lblProdcode";
            this.lblProdcode.Text = "Prodcode";
            this.txtProdcode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtProdcode.Location = new Point(100, 90);
            this.txtProdcode.Name = "txtProdcode";
            this.txtProdcode.Size = new Size(260, 20);
            this.txtProdcode.TabIndex = 3;
            this.lblCadkey.AutoSize = true;
            this.lblCadkey.Location = new Point(12, 119);
            this.lblCadkey.Name = "lblCadkey";
            this.lblCadkey.Text = "Cadkey";
            this.txtCadkey.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtCadkey.Location = new Point(100, 116);
            this.txtCadkey.Name = "txtCadkey";
            this.txtCadkey.Size = new Size(260, 20);
            this.txtCadkey.TabIndex = 4;
            this.lblQuantity.AutoSize = true;
            this.lblQuantity.Location = new Point(12, 145);
            this.lblQuantity.Name = "lblQuantity";
            this.lblQuantity.Text = "Quantity";
            this.txtQuantity.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtQuantity.Location = new Point(100, 142);
            this.txtQuantity.Name = "txtQuantity";
            this.txtQuantity.Size = new Size(260, 20);
            this.txtQuantity.TabIndex = 5;
            this.lblPrice.AutoSize = true;
            this.lblPrice.Location = new Point(12, 171);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Text = "Price";
            this.txtPrice.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPrice.Location = new Point(100, 168);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new Size(260, 20);
            this.txtPrice.TabIndex = 6;
            this.butOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butOK.Click += new EventHandler(this.butOK_Click);
            this.butOK.Location = new Point(204, 200);
            this.butOK.Name = "butOK";
            this.butOK.Size = new Size(75, 23);
            this.butOK.TabIndex = 7;
            this.butOK.Text = "OK";
            this.butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new Point(285, 200);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new Size(75, 23);
            this.butCancel.TabIndex = 8;
            this.butCancel.Text = "Cancel";
            base.AcceptButton = this.butOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.butCancel;
            base.ClientSize = new Size(372, 235);
            base.Controls.Add(this.lblGroupcode);
            base.Controls.Add(this.txtGroupcode);
            base.Controls.Add(this.lblPartcode);
            base.Controls.Add(this.txtPartcode);
            base.Controls.Add(this.lblDescription);
            base.Controls.Add(this.txtDescription);
            base.Controls.Add(this.lblProdcode);
            base.Controls.Add(this.txtProdcode);
            base.Controls.Add(this.lblCadkey);
            base.Controls.Add(this.txtCadkey);
            base.Controls.Add(this.lblQuantity);
            base.Controls.Add(this.txtQuantity);
            base.Controls.Add(this.lblPrice);
            base.Controls.Add(this.txtPrice);
            base.Controls.Add(this.butOK);
            base.Controls.Add(this.butCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SubPartItem";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Sub Part";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
