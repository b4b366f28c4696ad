/*
 * Modal dialog for one component type, with three text boxes and a Has Breakers check box. The
 * constructor blanks the text boxes and the caller fills them. OK closes the dialog only when Type
 * and Display Order both parse as int. Description and the check box are never checked, and Cancel
 * closes with no check.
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
    /// Add and edit dialog of a component type (menu item). The caller fills the editors and puts "Add " or "Edit " in
    /// front of the Text; after OK it reads and parses the values itself.
    /// </summary>
    public class MenuItem : XtraForm
    {
        private IContainer components;
        private SimpleButton butCancel;
        private SimpleButton butOK;
        private Label lblType;
        private Label lblDescription;
        private Label lblDisplayOrder;
        public TextEdit txtType;
        public TextEdit txtDescription;
        public TextEdit txtDisplayOrder;
        /// <summary>
        /// Not a TextEdit, so the blanking loop skips it; its state stays as the designer or the
        /// caller sets it.
        /// </summary>
        public CheckEdit chkHasBreakers;

        public MenuItem()
        {
            // Must precede the loop, which finds the editors only after this adds them to
            // Controls.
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
            int displayOrder;
            // The caller parses these after OK, so OK is given only once both are numbers.
            if (int.TryParse(this.txtType.EditValue.ToString(), out type) && int.TryParse(this.txtDisplayOrder.EditValue.ToString(), out displayOrder))
            {
                // The int parse allows a sign and surrounding spaces, so " -3 " passes, while
                // "2.0" or a value past int range does not.
                base.DialogResult = DialogResult.OK;
            }
            else
            {
                // No DialogResult is set here, so the dialog stays open for correction.
                XtraMessageBox.Show("Type and Display Order must be numbers.");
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
            this.txtType = new TextEdit();
            this.lblDescription = new Label();
            this.txtDescription = new TextEdit();
            this.lblDisplayOrder = new Label();
            this.txtDisplayOrder = new TextEdit();
            this.chkHasBreakers = new CheckEdit();
            base.SuspendLayout();
            this.lblType.AutoSize = true;
            this.lblType.Location = new Point(12, 15);
            this.lblType.Name = "lblType";
            this.lblType.Text = "Type";
            this.txtType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtType.Location = new Point(100, 12);
            this.txtType.Name = "txtType";
            this.txtType.Size = new Size(260, 20);
            this.txtType.TabIndex = 0;
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(12, 41);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Text = "Description";
            this.txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDescription.Location = new Point(100, 38);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(260, 20);
            this.txtDescription.TabIndex = 1;
            this.lblDisplayOrder.AutoSize = true;
            this.lblDisplayOrder.Location = new Point(12, 67);
            this.lblDisplayOrder.Name = "lblDisplayOrder";
            this.lblDisplayOrder.Text = "Display Order";
            this.txtDisplayOrder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDisplayOrder.Location = new Point(100, 64);
            this.txtDisplayOrder.Name = "txtDisplayOrder";
            this.txtDisplayOrder.Size = new Size(260, 20);
            this.txtDisplayOrder.TabIndex = 2;
            this.chkHasBreakers.Location = new Point(100, 90);
            this.chkHasBreakers.Name = "chkHasBreakers";
            this.chkHasBreakers.Size = new Size(160, 20);
            this.chkHasBreakers.TabIndex = 3;
            this.chkHasBreakers.Text = "Has Breakers";
            this.butOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butOK.Click += new EventHandler(this.butOK_Click);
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
            base.Controls.Add(this.lblType);
            base.Controls.Add(this.txtType);
            base.Controls.Add(this.lblDescription);
            base.Controls.Add(this.txtDescription);
            base.Controls.Add(this.lblDisplayOrder);
            base.Controls.Add(this.txtDisplayOrder);
            base.Controls.Add(this.chkHasBreakers);
            base.Controls.Add(this.butOK);
            base.Controls.Add(this.butCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "MenuItem";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Menu Item";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
