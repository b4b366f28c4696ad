using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QuantumPartsDesigner
{
    public class UserPartItems : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl gcParts;
        private DevExpress.XtraGrid.Views.Grid.GridView gvParts;
        private DevExpress.XtraEditors.SimpleButton butClose;
        private DevExpress.XtraEditors.SimpleButton butAdd;
        private DevExpress.XtraGrid.Columns.GridColumn colPartcode;
        private DevExpress.XtraGrid.Columns.GridColumn colDescript;
        private DevExpress.XtraGrid.Columns.GridColumn colProdcode;
        private DevExpress.XtraGrid.Columns.GridColumn colCadkey;
        private DevExpress.XtraGrid.Columns.GridColumn colPrice;
        private DevExpress.XtraEditors.SimpleButton butCreateDrawing;

        public UserPartItems()
        {
            InitializeComponent();
            this.gcParts.DataSource = DataTransfer.UserParts;
        }

        private void butClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void butAdd_Click(object sender, EventArgs e)
        {
            using (PartItem form = new PartItem())
            {
                form.Text = "Add " + form.Text;
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Part part = new Part()
                    {
                        Descript = form.txtDescription.EditValue.ToString(),
                        Price = decimal.Parse(form.txtPrice.EditValue.ToString()),
                        Cadkey =form.txtCadkey.EditValue.ToString(),
                        Partcode = form.txtPartcode.EditValue.ToString(),
                        Prodcode = form.txtProdcode.EditValue.ToString()
                    };
                    DataTransfer.UserParts.Add(part);
                   this.gvParts.FocusedRowHandle = this.gvParts.GetRowHandle(DataTransfer.UserParts.Count - 1);
                   DataTransfer.PopulateDatabaseFromLists();
                }
            }
        }

        private void gcParts_DoubleClick(object sender, EventArgs e)
        {
            Part selected = (Part)this.gvParts.GetFocusedRow();
            if (selected != null)
            using (PartItem form = new PartItem())
            {
                form.Text = "Edit " + form.Text;
                form.txtPartcode.EditValue = selected.Partcode;
                form.txtDescription.EditValue = selected.Descript;
                form.txtProdcode.EditValue = selected.Prodcode;
                form.txtCadkey.EditValue = selected.Cadkey;
                form.txtPrice.EditValue = selected.Price;
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    selected.Partcode = form.txtPartcode.EditValue.ToString();
                    selected.Descript = form.txtDescription.EditValue.ToString();
                    selected.Prodcode = form.txtProdcode.EditValue.ToString();
                    selected.Cadkey = form.txtCadkey.EditValue.ToString();
                    selected.Price = decimal.Parse(form.txtPrice.EditValue.ToString());

                    DataTransfer.PopulateDatabaseFromLists();
                }
            }
        }

        private void gcParts_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && this.gvParts.GetFocusedRow() != null)
            {
                Part selected = (Part)this.gvParts.GetFocusedRow();
                var componentLinks = DataTransfer.UserComponentParts.Where(a => a.Partcode == selected.Partcode);
                var subParts = DataTransfer.UserSubParts.Where(a => a.Groupcode == selected.Partcode);
                if (componentLinks.Count() + subParts.Count()>0)
                    DevExpress.XtraEditors.XtraMessageBox.Show(string.Format("Unable to Delete {0}, Currently in use", selected.Descript));
                else if (DevExpress.XtraEditors.XtraMessageBox.Show(string.Format("Delete {0}, Are you Sure ?", selected.Descript), "Delete", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    DataTransfer.UserParts.Remove(selected);
                    DataTransfer.PopulateDatabaseFromLists();
                }
                e.Handled = true;
            }
        }

        private void butCreateDrawing_Click(object sender, EventArgs e)
        {
            if (this.gvParts.GetFocusedRow() != null)
            {
                Part selected = (Part)this.gvParts.GetFocusedRow();
                string drawingFile="";
                string file = System.IO.Path.Combine(System.IO.Path.Combine(new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).DirectoryName, "Components"),selected.Cadkey + ".xml");
                QuantumConvertor.Exporter.ExportQuantumComponent(ref drawingFile, ref file);
                // drawingFile is the drawing picked in the file dialog; it stays empty on Cancel.
                if (drawingFile.Length > 0)
                    DevExpress.XtraEditors.XtraMessageBox.Show("Component Created!");
            }
        }

        #region Windows Form Designer generated code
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
            this.gcParts = new DevExpress.XtraGrid.GridControl();
            this.gvParts = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPartcode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescript = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProdcode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCadkey = new DevExpress.XtraGrid.Columns.GridColumn();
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
            this.gcParts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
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
            this.colDescript,
            this.colProdcode,
            this.colCadkey,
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
            this.gvParts.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colPartcode, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colPartcode
            // 
            this.colPartcode.FieldName = "Partcode";
            this.colPartcode.Name = "colPartcode";
            this.colPartcode.OptionsColumn.AllowEdit = false;
            this.colPartcode.OptionsColumn.AllowFocus = false;
            this.colPartcode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colPartcode.OptionsColumn.ReadOnly = true;
            this.colPartcode.Visible = true;
            this.colPartcode.VisibleIndex = 0;
            // 
            // colDescript
            // 
            this.colDescript.FieldName = "Descript";
            this.colDescript.Name = "colDescript";
            this.colDescript.OptionsColumn.AllowEdit = false;
            this.colDescript.OptionsColumn.AllowFocus = false;
            this.colDescript.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colDescript.OptionsColumn.ReadOnly = true;
            this.colDescript.Visible = true;
            this.colDescript.VisibleIndex = 1;
            // 
            // colProdcode
            // 
            this.colProdcode.FieldName = "Prodcode";
            this.colProdcode.Name = "colProdcode";
            this.colProdcode.OptionsColumn.AllowEdit = false;
            this.colProdcode.OptionsColumn.AllowFocus = false;
            this.colProdcode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colProdcode.OptionsColumn.ReadOnly = true;
            this.colProdcode.Visible = true;
            this.colProdcode.VisibleIndex = 2;
            // 
            // colCadkey
            // 
            this.colCadkey.FieldName = "Cadkey";
            this.colCadkey.Name = "colCadkey";
            this.colCadkey.OptionsColumn.AllowEdit = false;
            this.colCadkey.OptionsColumn.AllowFocus = false;
            this.colCadkey.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colCadkey.OptionsColumn.ReadOnly = true;
            this.colCadkey.Visible = true;
            this.colCadkey.VisibleIndex = 3;
            // 
            // colPrice
            // 
            this.colPrice.FieldName = "Price";
            this.colPrice.Name = "colPrice";
            this.colPrice.OptionsColumn.AllowEdit = false;
            this.colPrice.OptionsColumn.AllowFocus = false;
            this.colPrice.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colPrice.OptionsColumn.ReadOnly = true;
            this.colPrice.Visible = true;
            this.colPrice.VisibleIndex = 4;
            // 
            // butClose
            // 
            this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butClose.Location = new System.Drawing.Point(483, 346);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.TabIndex = 2;
            this.butClose.Text = "Close";
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // butAdd
            // 
            this.butAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butAdd.Location = new System.Drawing.Point(402, 346);
            this.butAdd.Name = "butAdd";
            this.butAdd.Size = new System.Drawing.Size(75, 23);
            this.butAdd.TabIndex = 3;
            this.butAdd.Text = "Add";
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // butCreateDrawing
            // 
            this.butCreateDrawing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCreateDrawing.Location = new System.Drawing.Point(294, 346);
            this.butCreateDrawing.Name = "butCreateDrawing";
            this.butCreateDrawing.Size = new System.Drawing.Size(102, 23);
            this.butCreateDrawing.TabIndex = 4;
            this.butCreateDrawing.Text = "Create Drawing";
            this.butCreateDrawing.Click += new System.EventHandler(this.butCreateDrawing_Click);
            // 
            // PartItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 381);
            this.Controls.Add(this.butCreateDrawing);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.gcParts);
            this.Name = "PartItems";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Parts";
            ((System.ComponentModel.ISupportInitialize)(this.gcParts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParts)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
