namespace QuantumPartsDesigner
{
    partial class MenuItems
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcComponentTypes = new DevExpress.XtraGrid.GridControl();
            this.gvComponentTypes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDisplayOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxviroSales = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colHasBreakers = new DevExpress.XtraGrid.Columns.GridColumn();
            this.butClose = new DevExpress.XtraEditors.SimpleButton();
            this.butAdd = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gcComponentTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvComponentTypes)).BeginInit();
            this.SuspendLayout();
            // 
            // gcComponentTypes
            // 
            this.gcComponentTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcComponentTypes.Location = new System.Drawing.Point(12, 12);
            this.gcComponentTypes.MainView = this.gvComponentTypes;
            this.gcComponentTypes.Name = "gcComponentTypes";
            this.gcComponentTypes.Size = new System.Drawing.Size(546, 328);
            this.gcComponentTypes.TabIndex = 0;
            this.gcComponentTypes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvComponentTypes});
            this.gcComponentTypes.DoubleClick += new System.EventHandler(this.gcComponentTypes_DoubleClick);
            this.gcComponentTypes.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gcComponentTypes_KeyUp);
            // 
            // gvComponentTypes
            // 
            this.gvComponentTypes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colType,
            this.colDescription,
            this.colDisplayOrder,
            this.colIxviroSales,
            this.colHasBreakers});
            this.gvComponentTypes.GridControl = this.gcComponentTypes;
            this.gvComponentTypes.Name = "gvComponentTypes";
            this.gvComponentTypes.OptionsFilter.AllowFilterEditor = false;
            this.gvComponentTypes.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gvComponentTypes.OptionsFind.AllowFindPanel = false;
            this.gvComponentTypes.OptionsFind.ShowFindButton = false;
            this.gvComponentTypes.OptionsMenu.EnableColumnMenu = false;
            this.gvComponentTypes.OptionsMenu.EnableFooterMenu = false;
            this.gvComponentTypes.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvComponentTypes.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvComponentTypes.OptionsView.ShowGroupPanel = false;
            this.gvComponentTypes.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colDisplayOrder, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colType
            // 
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            this.colType.OptionsColumn.AllowEdit = false;
            this.colType.OptionsColumn.AllowFocus = false;
            this.colType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colType.OptionsColumn.ReadOnly = true;
            this.colType.Visible = true;
            this.colType.VisibleIndex = 0;
            this.colType.Width = 50;
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.AllowEdit = false;
            this.colDescription.OptionsColumn.AllowFocus = false;
            this.colDescription.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDescription.OptionsColumn.ReadOnly = true;
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 1;
            this.colDescription.Width = 322;
            // 
            // colDisplayOrder
            // 
            this.colDisplayOrder.FieldName = "DisplayOrder";
            this.colDisplayOrder.Name = "colDisplayOrder";
            this.colDisplayOrder.OptionsColumn.AllowEdit = false;
            this.colDisplayOrder.OptionsColumn.AllowFocus = false;
            this.colDisplayOrder.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDisplayOrder.OptionsColumn.ReadOnly = true;
            this.colDisplayOrder.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colDisplayOrder.Visible = true;
            this.colDisplayOrder.VisibleIndex = 2;
            this.colDisplayOrder.Width = 77;
            // 
            // colIxviroSales
            // 
            this.colIxviroSales.FieldName = "IxviroSales";
            this.colIxviroSales.Name = "colIxviroSales";
            // 
            // colHasBreakers
            // 
            this.colHasBreakers.FieldName = "HasBreakers";
            this.colHasBreakers.Name = "colHasBreakers";
            this.colHasBreakers.OptionsColumn.AllowEdit = false;
            this.colHasBreakers.OptionsColumn.AllowFocus = false;
            this.colHasBreakers.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colHasBreakers.OptionsColumn.ReadOnly = true;
            this.colHasBreakers.Visible = true;
            this.colHasBreakers.VisibleIndex = 3;
            this.colHasBreakers.Width = 80;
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
            // MenuItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 381);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.gcComponentTypes);
            this.Name = "MenuItems";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Menu Items";
            ((System.ComponentModel.ISupportInitialize)(this.gcComponentTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvComponentTypes)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gcComponentTypes;
        private DevExpress.XtraGrid.Views.Grid.GridView gvComponentTypes;
        private DevExpress.XtraGrid.Columns.GridColumn colType;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colDisplayOrder;
        private DevExpress.XtraGrid.Columns.GridColumn colIxviroSales;
        private DevExpress.XtraGrid.Columns.GridColumn colHasBreakers;
        private DevExpress.XtraEditors.SimpleButton butClose;
        private DevExpress.XtraEditors.SimpleButton butAdd;
    }
}
