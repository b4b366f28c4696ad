/*
 * Shows the shared in-memory breaker list in a read-only grid and lets the user add, edit or
 * delete a breaker, or export a drawing for one. Add and edit both use a BreakerItem dialog,
 * copying editor values field by field to or from a Breaker. Every change that completes is
 * followed by DataTransfer.PopulateDatabaseFromLists. Delete first checks
 * DataTransfer.BreakerParts for links to the breaker's Partcode. Create Drawing runs the Quantum
 * exporter into the local application data folder; when the left-side file appears, it asks for
 * FTP details and uploads the left and right files.
 */
namespace QuantumPartsDesigner {
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Base;

    /// <summary>
    /// All grid columns are read-only and cannot take focus, so data changes only through the Add
    /// button, double-click editing and the Delete key, each handled below.
    /// </summary>
    public class BreakerItems: XtraForm {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl gcParts;
        private DevExpress.XtraGrid.Views.Grid.GridView gvParts;
        private DevExpress.XtraEditors.SimpleButton butClose;
        private DevExpress.XtraEditors.SimpleButton butAdd;
        private DevExpress.XtraGrid.Columns.GridColumn colPartcode;
        private DevExpress.XtraGrid.Columns.GridColumn colCadkey;
        private DevExpress.XtraGrid.Columns.GridColumn colRating;
        private DevExpress.XtraGrid.Columns.GridColumn colNoPoles;
        private DevExpress.XtraGrid.Columns.GridColumn colFrameSize;
        private DevExpress.XtraGrid.Columns.GridColumn colBreakCap;
        private DevExpress.XtraGrid.Columns.GridColumn colDescript;
        private DevExpress.XtraGrid.Columns.GridColumn colProdcode;
        private DevExpress.XtraGrid.Columns.GridColumn colPrice;
        private DevExpress.XtraEditors.SimpleButton butCreateDrawing;
        /// <summary>
        /// InitializeComponent must run first because it creates gcParts; assigning DataSource
        /// before it would use a null field.
        /// </summary>
        public BreakerItems() {
            InitializeComponent();
            // The grid binds directly to the shared breaker list, so adds and removes on that list
            // are what the grid shows.
            gcParts.DataSource = DataTransfer.BelvelinBreakers;
        }
        /// <summary>
        /// Closes the form without saving anything, since every change was already written back
        /// when it was made.
        /// </summary>
        private void butClose_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Opens an empty BreakerItem dialog and, on OK, builds a new Breaker from its editors.
        /// Each editor is read through ToString, so all of them must hold a value. Price must parse
        /// as a decimal and Break Cap as an int under the current culture; if a Parse throws, it
        /// does so inside the initializer, before Add, so nothing is added or saved.
        /// </summary>
        private void butAdd_Click(object sender, EventArgs e) {
            // The dialog is disposed when the block ends, so its editor values are read inside the
            // block.
            using (BreakerItem f = new BreakerItem()) {
                // Prefixing the dialog's own title with Add tells this use apart from the same
                // dialog opened for editing.
                f.Text = "Add " + f.Text;
                if(f.ShowDialog() == DialogResult.OK) {
                    Breaker item = new Breaker() {
                        Descript = f.txtDescription.EditValue.ToString(),
                        Price = decimal.Parse(f.txtPrice.EditValue.ToString()),
                        Cadkey = f.txtCadkey.EditValue.ToString(),
                        Partcode = f.txtPartcode.EditValue.ToString(),
                        Prodcode = f.txtProdcode.EditValue.ToString(),
                        BreakCap = int.Parse(f.txtBreakCap.EditValue.ToString()),
                        FrameSize = f.txtFrameSize.EditValue.ToString(),
                        NoPoles = f.txtNoPoles.EditValue.ToString(),
                        Rating = f.txtRating.EditValue.ToString()
                    };
                    DataTransfer.BelvelinBreakers.Add(item);
                    // The new row is focused by assuming it sits last in the list; this holds only
                    // while the grid shows rows in list order, with no sorting applied.
                    gvParts.FocusedRowHandle = gvParts.GetRowHandle(DataTransfer.BelvelinBreakers.Count - 1);
                    // The whole list is written back to the database after every add, edit or
                    // delete, so the in-memory list is the source the database is rebuilt from.
                    DataTransfer.PopulateDatabaseFromLists();
                }
            }
        }

        /// <summary>
        /// Double-clicking the grid opens the focused breaker for editing; nothing happens when no
        /// row is focused.
        /// </summary>
        private void gcParts_DoubleClick(object sender, EventArgs e) {
            // GetFocusedRow returns an object, and the direct cast relies on the grid being bound
            // only to the breaker list, so every row is a Breaker.
            Breaker item = (Breaker)gvParts.GetFocusedRow();
            if(item == null)
                return;
            // The editors are filled from the focused breaker before the dialog is shown, so it
            // opens with the current values. Price and BreakCap go in as numbers and come back as
            // strings to be parsed.
            using (BreakerItem f = new BreakerItem()) {
                f.Text = "Edit " + f.Text;
                f.txtPartcode.EditValue = item.Partcode;
                f.txtDescription.EditValue = item.Descript;
                f.txtProdcode.EditValue = item.Prodcode;
                f.txtCadkey.EditValue = item.Cadkey;
                f.txtPrice.EditValue = item.Price;
                f.txtBreakCap.EditValue = item.BreakCap;
                f.txtFrameSize.EditValue = item.FrameSize;
                f.txtNoPoles.EditValue = item.NoPoles;
                f.txtRating.EditValue = item.Rating;
                if(f.ShowDialog() == DialogResult.OK) {
                    // The item is changed in place in the bound list, so the grid shows the new
                    // values without being rebound. The edit dialog's values are read back with
                    // ToString and parsed; the dialog gives OK only once Price and Break Cap are
                    // numbers.
                    item.Partcode = f.txtPartcode.EditValue.ToString();
                    item.Descript = f.txtDescription.EditValue.ToString();
                    item.Prodcode = f.txtProdcode.EditValue.ToString();
                    item.Cadkey = f.txtCadkey.EditValue.ToString();
                    item.Price = decimal.Parse(f.txtPrice.EditValue.ToString());
                    item.BreakCap = int.Parse(f.txtBreakCap.EditValue.ToString());
                    item.FrameSize = f.txtFrameSize.EditValue.ToString();
                    item.NoPoles = f.txtNoPoles.EditValue.ToString();
                    item.Rating = f.txtRating.EditValue.ToString();
                    // Saving happens only on OK; cancelling leaves both the item and the database
                    // as they were.
                    DataTransfer.PopulateDatabaseFromLists();
                }
            }
        }

        /// <summary>
        /// Handles Delete on the grid for the focused breaker; other keys, and a Delete press with
        /// no focused row, are left unhandled.
        /// </summary>
        private void gcParts_KeyUp(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.Delete && gvParts.GetFocusedRow() != null) {
                Breaker part = (Breaker)gvParts.GetFocusedRow();
                //Validate that the thing to be deleted is not a linked part
                IEnumerable<PartTypeLink> p = from a in DataTransfer.BreakerParts where a.Partcode == part.Partcode
                                                   select a;
                // A breaker whose Partcode appears in any BreakerParts link is refused deletion,
                // so links never point to a removed part. The match is on Partcode, so editing a
                // Partcode changes which links count.
                if(p.Count() > 0) {
                    // A refused delete only shows a message; the list and the database are
                    // untouched.
                    XtraMessageBox.Show(string.Format("Unable to Delete {0}, Currently in use", part.Descript));
                }
                else {
                    // Only an explicit Yes removes the breaker; No closes the prompt with no
                    // change.
                    if(XtraMessageBox.Show(string.Format("Delete {0}, Are you Sure ?", part.Descript), "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                        //Delete it
                        DataTransfer.BelvelinBreakers.Remove(part);
                        // Removing from the bound list drops the row from the grid, and the
                        // rebuilt database then no longer holds the breaker.
                        DataTransfer.PopulateDatabaseFromLists();
                    }
                }
                // Marking the key handled is reached only when Delete was pressed with a focused
                // row, whether the delete went ahead, was refused, or was cancelled.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Exports the focused breaker as a drawing and, if the export produced its left-side file,
        /// offers to upload the left and right files by FTP. With no focused row the button does
        /// nothing.
        /// </summary>
        private void butCreateDrawing_Click(object sender, EventArgs e) {
            if(gvParts.GetFocusedRow() != null) {
                Breaker part = (Breaker)gvParts.GetFocusedRow();
                string drawingFile = "";
                // The file name is built from the breaker's Cadkey, so two breakers sharing a
                // Cadkey write to the same file.
                string xmlPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), part.Cadkey + ".xml");
                // Both arguments are passed by ref, so the exporter can change the XML path; the
                // later file names are derived from the value it leaves behind, not from the path
                // built above.
                QuantumConvertor.Exporter.ExportQuantumBreaker(ref drawingFile, ref xmlPath);
                // The exporter is expected to produce a left and right file named from the XML
                // path with its ".xml" suffix (4 characters) replaced by "-L.xml" and "-R.xml";
                // for "C:\Data\AB12.xml" these are "AB12-L.xml" and "AB12-R.xml". Only the left
                // file's presence gates the upload.
                if(System.IO.File.Exists(xmlPath.Substring(0, xmlPath.Length - 4) + "-L.xml")) {
                    // The upload dialog opens prefilled with the stored FTP settings, so the user
                    // changes only what differs; cancelling skips the upload and leaves the
                    // settings as they were.
                    using(FTPUpload f = new FTPUpload()) {
                        f.txtServer.EditValue = Properties.Settings.Default.FTPAddress;
                        f.txtFolder.EditValue = Properties.Settings.Default.FTPComponentsFolder;
                        f.txtUser.EditValue = Properties.Settings.Default.FTPUser;
                        f.txtPass.EditValue = Properties.Settings.Default.FTPPass;
                        // Settings changed in the dialog are kept in memory for this session; they
                        // are not saved to disk here.
                        if(f.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                            // On OK, whatever the dialog holds is copied back to the settings
                            // first, so the uploads below and later dialogs in this session use
                            // the edited values.
                            Properties.Settings.Default.FTPAddress = f.txtServer.EditValue.ToString();
                            Properties.Settings.Default.FTPComponentsFolder = f.txtFolder.EditValue.ToString();
                            Properties.Settings.Default.FTPUser = f.txtUser.EditValue.ToString();
                            Properties.Settings.Default.FTPPass = f.txtPass.EditValue.ToString();
                            // The wait cursor is reset only if both uploads return; an exception
                            // leaves it set.
                            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                            // The left file is uploaded before the right, each with the same
                            // server, folder and credentials just taken from the dialog.
                            DataTransfer.UploadFTPFile(xmlPath.Substring(0, xmlPath.Length - 4) + "-L.xml", "", Properties.Settings.Default.FTPAddress, Properties.Settings.Default.FTPComponentsFolder, Properties.Settings.Default.FTPUser, Properties.Settings.Default.FTPPass, true);
                            DataTransfer.UploadFTPFile(xmlPath.Substring(0, xmlPath.Length - 4) + "-R.xml", "", Properties.Settings.Default.FTPAddress, Properties.Settings.Default.FTPComponentsFolder, Properties.Settings.Default.FTPUser, Properties.Settings.Default.FTPPass, true);
                            this.Cursor = System.Windows.Forms.Cursors.Default;
                            // The confirmation is shown only after both upload calls return.
                            XtraMessageBox.Show("Component Uploaded!");
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The components container is disposed only on an explicit Dispose, not from a
            // finalizer. base.Dispose runs in both cases, so the form always releases its own
            // controls and handle.
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.gcParts = new DevExpress.XtraGrid.GridControl();
            this.gvParts = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPartcode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCadkey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRating = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNoPoles = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFrameSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBreakCap = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescript = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProdcode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.butClose = new DevExpress.XtraEditors.SimpleButton();
            this.butAdd = new DevExpress.XtraEditors.SimpleButton();
            this.butCreateDrawing = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gcParts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParts)).BeginInit();
            this.SuspendLayout();
            // 
            // gcParts
            // 
            this.gcParts.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gcParts.DataMember = null;
            this.gcParts.Location = new System.Drawing.Point(12, 12);
            this.gcParts.MainView = this.gvParts;
            this.gcParts.Name = "gcParts";
            this.gcParts.Size = new System.Drawing.Size(546, 328);
            this.gcParts.TabIndex = 0;
            this.gcParts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvParts});
            this.gcParts.DoubleClick += new System.EventHandler(this.gcParts_DoubleClick);
            this.gcParts.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gcParts_KeyUp);
            // 
            // gvParts
            // 
            this.gvParts.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPartcode,
            this.colCadkey,
            this.colRating,
            this.colNoPoles,
            this.colFrameSize,
            this.colBreakCap,
            this.colDescript,
            this.colProdcode,
            this.colPrice});
            this.gvParts.GridControl = this.gcParts;
            this.gvParts.Name = "gvParts";
            this.gvParts.OptionsFilter.AllowFilterEditor = false;
            this.gvParts.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gvParts.OptionsFind.AllowFindPanel = false;
            this.gvParts.OptionsFind.ShowFindButton = false;
            this.gvParts.OptionsMenu.EnableColumnMenu = false;
            this.gvParts.OptionsMenu.EnableFooterMenu = false;
            this.gvParts.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvParts.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvParts.OptionsView.ShowGroupPanel = false;
            // 
            // colPartcode
            // 
            this.colPartcode.FieldName = "Partcode";
            this.colPartcode.Name = "colPartcode";
            this.colPartcode.OptionsColumn.AllowEdit = false;
            this.colPartcode.OptionsColumn.AllowFocus = false;
            this.colPartcode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colPartcode.OptionsColumn.ReadOnly = true;
            this.colPartcode.Visible = true;
            this.colPartcode.VisibleIndex = 0;
            // 
            // colCadkey
            // 
            this.colCadkey.FieldName = "Cadkey";
            this.colCadkey.Name = "colCadkey";
            this.colCadkey.OptionsColumn.AllowEdit = false;
            this.colCadkey.OptionsColumn.AllowFocus = false;
            this.colCadkey.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colCadkey.OptionsColumn.ReadOnly = true;
            this.colCadkey.Visible = true;
            this.colCadkey.VisibleIndex = 1;
            // 
            // colRating
            // 
            this.colRating.FieldName = "Rating";
            this.colRating.Name = "colRating";
            this.colRating.OptionsColumn.AllowEdit = false;
            this.colRating.OptionsColumn.AllowFocus = false;
            this.colRating.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colRating.OptionsColumn.ReadOnly = true;
            this.colRating.Visible = true;
            this.colRating.VisibleIndex = 2;
            // 
            // colNoPoles
            // 
            this.colNoPoles.FieldName = "NoPoles";
            this.colNoPoles.Name = "colNoPoles";
            this.colNoPoles.OptionsColumn.AllowEdit = false;
            this.colNoPoles.OptionsColumn.AllowFocus = false;
            this.colNoPoles.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colNoPoles.OptionsColumn.ReadOnly = true;
            this.colNoPoles.Visible = true;
            this.colNoPoles.VisibleIndex = 3;
            // 
            // colFrameSize
            // 
            this.colFrameSize.FieldName = "FrameSize";
            this.colFrameSize.Name = "colFrameSize";
            this.colFrameSize.OptionsColumn.AllowEdit = false;
            this.colFrameSize.OptionsColumn.AllowFocus = false;
            this.colFrameSize.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colFrameSize.OptionsColumn.ReadOnly = true;
            this.colFrameSize.Visible = true;
            this.colFrameSize.VisibleIndex = 4;
            // 
            // colBreakCap
            // 
            this.colBreakCap.FieldName = "BreakCap";
            this.colBreakCap.Name = "colBreakCap";
            this.colBreakCap.OptionsColumn.AllowEdit = false;
            this.colBreakCap.OptionsColumn.AllowFocus = false;
            this.colBreakCap.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colBreakCap.OptionsColumn.ReadOnly = true;
            this.colBreakCap.Visible = true;
            this.colBreakCap.VisibleIndex = 5;
            // 
            // colDescript
            // 
            this.colDescript.FieldName = "Descript";
            this.colDescript.Name = "colDescript";
            this.colDescript.OptionsColumn.AllowEdit = false;
            this.colDescript.OptionsColumn.AllowFocus = false;
            this.colDescript.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDescript.OptionsColumn.ReadOnly = true;
            this.colDescript.Visible = true;
            this.colDescript.VisibleIndex = 6;
            // 
            // colProdcode
            // 
            this.colProdcode.FieldName = "Prodcode";
            this.colProdcode.Name = "colProdcode";
            this.colProdcode.OptionsColumn.AllowEdit = false;
            this.colProdcode.OptionsColumn.AllowFocus = false;
            this.colProdcode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colProdcode.OptionsColumn.ReadOnly = true;
            this.colProdcode.Visible = true;
            this.colProdcode.VisibleIndex = 7;
            // 
            // colPrice
            // 
            this.colPrice.FieldName = "Price";
            this.colPrice.Name = "colPrice";
            this.colPrice.OptionsColumn.AllowEdit = false;
            this.colPrice.OptionsColumn.AllowFocus = false;
            this.colPrice.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colPrice.OptionsColumn.ReadOnly = true;
            this.colPrice.Visible = true;
            this.colPrice.VisibleIndex = 8;
            // 
            // butClose
            // 
            this.butClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.butClose.Location = new System.Drawing.Point(483, 346);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.TabIndex = 2;
            this.butClose.Text = "Close";
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // butAdd
            // 
            this.butAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.butAdd.Location = new System.Drawing.Point(402, 346);
            this.butAdd.Name = "butAdd";
            this.butAdd.Size = new System.Drawing.Size(75, 23);
            this.butAdd.TabIndex = 3;
            this.butAdd.Text = "Add";
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // butCreateDrawing
            // 
            this.butCreateDrawing.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.butCreateDrawing.Location = new System.Drawing.Point(294, 346);
            this.butCreateDrawing.Name = "butCreateDrawing";
            this.butCreateDrawing.Size = new System.Drawing.Size(102, 23);
            this.butCreateDrawing.TabIndex = 5;
            this.butCreateDrawing.Text = "Create Drawing";
            this.butCreateDrawing.Click += new System.EventHandler(this.butCreateDrawing_Click);
            // 
            // BreakerItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 381);
            this.Controls.Add(this.butCreateDrawing);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.gcParts);
            this.Name = "BreakerItems";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Breakers";
            ((System.ComponentModel.ISupportInitialize)(this.gcParts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParts)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
