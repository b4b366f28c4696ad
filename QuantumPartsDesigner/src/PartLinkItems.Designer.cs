namespace QuantumPartsDesigner
{
    partial class PartLinkItems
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
            this.gcParts = new DevExpress.XtraGrid.GridControl();
            this.gvParts = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPartcode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.butClose = new DevExpress.XtraEditors.SimpleButton();
            this.butAdd = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gcParts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParts)).BeginInit();
            this.SuspendLayout();
            // 
            // gcParts
            // 
            this.gcParts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcParts.Location = new System.Drawing.Point(12, 12);
            this.gcParts.MainView = this.gvParts;
            this.gcParts.Name = "gcParts";
            this.gcParts.Size = new System.Drawing.Size(546, 328);
            this.gcParts.TabIndex = 0;
            this.gcParts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvParts});
            this.gcParts.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gcParts_KeyUp);
            // 
            // gvParts
            // 
            this.gvParts.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colType,
            this.colPartcode});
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
            this.colPartcode.VisibleIndex = 1;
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
            // PartLinkItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 381);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.gcParts);
            this.Name = "PartLinkItems";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Part Links";
            ((System.ComponentModel.ISupportInitialize)(this.gcParts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParts)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gcParts;
        private DevExpress.XtraGrid.Views.Grid.GridView gvParts;
        private DevExpress.XtraGrid.Columns.GridColumn colType;
        private DevExpress.XtraGrid.Columns.GridColumn colPartcode;
        private DevExpress.XtraEditors.SimpleButton butClose;
        private DevExpress.XtraEditors.SimpleButton butAdd;
    }
}
