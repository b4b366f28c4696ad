using System;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace QuantumPartsDesigner
{
    public class UserBreakerItems : XtraForm
    {
        private IContainer components = null;
        private GridControl gcParts;
        private GridView gvParts;
        private SimpleButton butClose;
        private SimpleButton butAdd;
        private GridColumn colPartcode;
        private GridColumn colCadkey;
        private GridColumn colRating;
        private GridColumn colNoPoles;
        private GridColumn colFrameSize;
        private GridColumn colBreakCap;
        private GridColumn colDescript;
        private GridColumn colProdcode;
        private GridColumn colPrice;
        private SimpleButton butCreateDrawing;

        public UserBreakerItems()
        {
            this.InitializeComponent();
            gcParts.DataSource = DataTransfer.UserBreakers;
        }

        private void butClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void butAdd_Click(object sender, EventArgs e)
        {
            using (BreakerItem breakerPart = new BreakerItem())
            {
                breakerPart.Text = "Add " + breakerPart.Text;
                if (breakerPart.ShowDialog() == DialogResult.OK)
                {
                    var newPart = new Breaker()
                    {
                        Descript=breakerPart.txtDescription.EditValue.ToString(),
                        Price=Decimal.Parse(breakerPart.txtPrice.EditValue.ToString()),
                        Cadkey=breakerPart.txtCadkey.EditValue.ToString(),
                        Partcode=breakerPart.txtPartcode.EditValue.ToString(),
                        Prodcode=breakerPart.txtProdcode.EditValue.ToString(),
                        BreakCap=Int32.Parse(breakerPart.txtBreakCap.EditValue.ToString()),
                        FrameSize=breakerPart.txtFrameSize.EditValue.ToString(),
                        NoPoles=breakerPart.txtNoPoles.EditValue.ToString(),
                        Rating=breakerPart.txtRating.EditValue.ToString(),
                    };

                    DataTransfer.UserBreakers.Add(newPart);

                    gvParts.FocusedRowHandle = gvParts.GetRowHandle(DataTransfer.UserBreakers.Count - 1);

                    DataTransfer.PopulateDatabaseFromLists();
                }
            }
        }

        private void gcParts_DoubleClick(object sender, EventArgs e)
        {
            var part = (Breaker)gvParts.GetFocusedRow();
            if (part == null)
                return;

            using (BreakerItem breakerPart = new BreakerItem())
            {
                breakerPart.Text = "Edit " + breakerPart.Text;
                breakerPart.txtPartcode.EditValue = part.Partcode;
                breakerPart.txtDescription.EditValue = part.Descript;
                breakerPart.txtProdcode.EditValue = part.Prodcode;
                breakerPart.txtCadkey.EditValue = part.Cadkey;
                breakerPart.txtPrice.EditValue = part.Price;
                breakerPart.txtBreakCap.EditValue = part.BreakCap;
                breakerPart.txtFrameSize.EditValue = part.FrameSize;
                breakerPart.txtNoPoles.EditValue = part.NoPoles;
                breakerPart.txtRating.EditValue = part.Rating;
                
                if (breakerPart.ShowDialog() == DialogResult.OK)
                {
                    part.Partcode = breakerPart.txtPartcode.EditValue.ToString();
                    part.Descript = breakerPart.txtDescription.EditValue.ToString();
                    part.Prodcode = breakerPart.txtProdcode.EditValue.ToString();
                    part.Cadkey = breakerPart.txtCadkey.EditValue.ToString();
                    part.Price = Decimal.Parse(breakerPart.txtPrice.EditValue.ToString());
                    part.BreakCap = Int32.Parse(breakerPart.txtBreakCap.EditValue.ToString());
                    part.FrameSize = breakerPart.txtFrameSize.EditValue.ToString();
                    part.NoPoles = breakerPart.txtNoPoles.EditValue.ToString();
                    part.Rating = breakerPart.txtRating.EditValue.ToString();

                    DataTransfer.PopulateDatabaseFromLists();
                }
            }
        }

        private void gcParts_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && gvParts.GetFocusedRow() != null)
            {
                var part = (Breaker)gvParts.GetFocusedRow();
                var types = DataTransfer.UserBreakerParts.Where(a => a.Partcode == part.Partcode);
                if (types.Count() > 0)
                {
                    XtraMessageBox.Show(String.Format("Unable to Delete {0}, Currently in use", part.Descript));
                }
                else if (XtraMessageBox.Show(
                    String.Format("Delete {0}, Are you Sure ?", part.Descript),
                    "Delete",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DataTransfer.UserBreakers.Remove(part);
                    DataTransfer.PopulateDatabaseFromLists();
                }
                e.Handled = true;
            }
        }

        private void butCreateDrawing_Click(object sender, EventArgs e)
        {
            if (gvParts.GetFocusedRow() != null)
            {
                var part = (Breaker)gvParts.GetFocusedRow();

                string drawingFile="";

                string exportPath = Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName, "Components", part.Cadkey + ".xml");

                QuantumConvertor.Exporter.ExportQuantumBreaker(ref drawingFile, ref exportPath);

                // drawingFile is the drawing picked in the file dialog; it stays empty on Cancel.
                if (drawingFile.Length > 0)
                    XtraMessageBox.Show("Component Created!");

            }
        }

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
            this.gcParts = new GridControl();
            this.gvParts = new GridView();
            this.colPartcode = new GridColumn();
            this.colCadkey = new GridColumn();
            this.colRating = new GridColumn();
            this.colNoPoles = new GridColumn();
            this.colFrameSize = new GridColumn();
            this.colBreakCap = new GridColumn();
            this.colDescript = new GridColumn();
            this.colProdcode = new GridColumn();
            this.colPrice = new GridColumn();
            this.butClose = new SimpleButton();
            this.butAdd = new SimpleButton();
            this.butCreateDrawing = new SimpleButton();
            ((ISupportInitialize)(this.gcParts)).BeginInit();
            ((ISupportInitialize)(this.gvParts)).BeginInit();
            this.SuspendLayout();
            // 
            // gcParts
            // 
            this.gcParts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gcParts.DataMember = null;
            this.gcParts.Location = new System.Drawing.Point(12, 12);
            this.gcParts.MainView = this.gvParts;
            this.gcParts.Name = "gcParts";
            this.gcParts.Size = new System.Drawing.Size(546, 328);
            this.gcParts.TabIndex = 0;
            this.gcParts.ViewCollection.AddRange(new BaseView[] { this.gvParts });
            this.gcParts.DoubleClick += new EventHandler(this.gcParts_DoubleClick);
            this.gcParts.KeyUp += new KeyEventHandler(this.gcParts_KeyUp);
            // 
            // gvParts
            // 
            this.gvParts.Columns.AddRange(new GridColumn[] {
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
            this.gvParts.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            this.gvParts.OptionsView.ShowGroupPanel = false;
            // 
            // colPartcode
            // 
            this.colPartcode.FieldName = "Partcode";
            this.colPartcode.Name = "colPartcode";
            this.colPartcode.OptionsColumn.AllowEdit = false;
            this.colPartcode.OptionsColumn.AllowFocus = false;
            this.colPartcode.OptionsColumn.AllowGroup = DefaultBoolean.True;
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
            this.colCadkey.OptionsColumn.AllowGroup = DefaultBoolean.True;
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
            this.colRating.OptionsColumn.AllowGroup = DefaultBoolean.True;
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
            this.colNoPoles.OptionsColumn.AllowGroup = DefaultBoolean.True;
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
            this.colFrameSize.OptionsColumn.AllowGroup = DefaultBoolean.True;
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
            this.colBreakCap.OptionsColumn.AllowGroup = DefaultBoolean.True;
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
            this.colDescript.OptionsColumn.AllowGroup = DefaultBoolean.True;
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
            this.colProdcode.OptionsColumn.AllowGroup = DefaultBoolean.True;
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
            this.colPrice.OptionsColumn.AllowGroup = DefaultBoolean.True;
            this.colPrice.OptionsColumn.ReadOnly = true;
            this.colPrice.Visible = true;
            this.colPrice.VisibleIndex = 8;
            // 
            // butClose
            // 
            this.butClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butClose.Location = new System.Drawing.Point(483, 346);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.TabIndex = 2;
            this.butClose.Text = "Close";
            this.butClose.Click += new EventHandler(this.butClose_Click);
            // 
            // butAdd
            // 
            this.butAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butAdd.Location = new System.Drawing.Point(402, 346);
            this.butAdd.Name = "butAdd";
            this.butAdd.Size = new System.Drawing.Size(75, 23);
            this.butAdd.TabIndex = 3;
            this.butAdd.Text = "Add";
            this.butAdd.Click += new EventHandler(this.butAdd_Click);
            // 
            // butCreateDrawing
            // 
            this.butCreateDrawing.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butCreateDrawing.Location = new System.Drawing.Point(294, 346);
            this.butCreateDrawing.Name = "butCreateDrawing";
            this.butCreateDrawing.Size = new System.Drawing.Size(102, 23);
            this.butCreateDrawing.TabIndex = 5;
            this.butCreateDrawing.Text = "Create Drawing";
            this.butCreateDrawing.Click += new EventHandler(this.butCreateDrawing_Click);
            // 
            // UserBreakerItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 381);
            this.Controls.Add(this.butCreateDrawing);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.gcParts);
            this.Name = "UserBreakerItems";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "User Breakers";
            ((ISupportInitialize)(this.gcParts)).EndInit();
            ((ISupportInitialize)(this.gvParts)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
