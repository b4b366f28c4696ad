namespace QuantumPartsDesigner
{
    partial class MainMenu
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.butIxviroSales = new DevExpress.XtraEditors.SimpleButton();
            this.butComponents = new DevExpress.XtraEditors.SimpleButton();
            this.butUpdateWEB = new DevExpress.XtraEditors.SimpleButton();
            this.butParts = new DevExpress.XtraEditors.SimpleButton();
            this.butSubParts = new DevExpress.XtraEditors.SimpleButton();
            this.butBreakers = new DevExpress.XtraEditors.SimpleButton();
            this.butCompParts = new DevExpress.XtraEditors.SimpleButton();
            this.butBreakerParts = new DevExpress.XtraEditors.SimpleButton();
            this.butUserBreakers = new DevExpress.XtraEditors.SimpleButton();
            this.butUserMenu = new DevExpress.XtraEditors.SimpleButton();
            this.butUserParts = new DevExpress.XtraEditors.SimpleButton();
            this.butUserSubParts = new DevExpress.XtraEditors.SimpleButton();
            this.butUserComponentParts = new DevExpress.XtraEditors.SimpleButton();
            this.butUserBreakerParts = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // butIxviroSales
            // 
            this.butIxviroSales.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butIxviroSales.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butIxviroSales.Appearance.Options.UseFont = true;
            this.butIxviroSales.Appearance.Options.UseTextOptions = true;
            this.butIxviroSales.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butIxviroSales.Location = new System.Drawing.Point(104, 312);
            this.butIxviroSales.Name = "butIxviroSales";
            this.butIxviroSales.Size = new System.Drawing.Size(244, 46);
            this.butIxviroSales.TabIndex = 4;
            this.butIxviroSales.Text = "Ixviro Sales Menu";
            this.butIxviroSales.Click += new System.EventHandler(this.butIxviroSales_Click);
            // 
            // butComponents
            // 
            this.butComponents.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butComponents.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butComponents.Appearance.Options.UseFont = true;
            this.butComponents.Appearance.Options.UseTextOptions = true;
            this.butComponents.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butComponents.Location = new System.Drawing.Point(104, 364);
            this.butComponents.Name = "butComponents";
            this.butComponents.Size = new System.Drawing.Size(244, 46);
            this.butComponents.TabIndex = 5;
            this.butComponents.Text = "Components Menu";
            this.butComponents.Click += new System.EventHandler(this.butComponents_Click);
            // 
            // butUpdateWEB
            // 
            this.butUpdateWEB.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butUpdateWEB.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butUpdateWEB.Appearance.Options.UseFont = true;
            this.butUpdateWEB.Appearance.Options.UseTextOptions = true;
            this.butUpdateWEB.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butUpdateWEB.Location = new System.Drawing.Point(227, 431);
            this.butUpdateWEB.Name = "butUpdateWEB";
            this.butUpdateWEB.Size = new System.Drawing.Size(244, 46);
            this.butUpdateWEB.TabIndex = 6;
            this.butUpdateWEB.Text = "Update WEB Data";
            this.butUpdateWEB.Click += new System.EventHandler(this.butUpdateWEB_Click);
            // 
            // butParts
            // 
            this.butParts.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butParts.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butParts.Appearance.Options.UseFont = true;
            this.butParts.Appearance.Options.UseTextOptions = true;
            this.butParts.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butParts.Location = new System.Drawing.Point(104, 22);
            this.butParts.Name = "butParts";
            this.butParts.Size = new System.Drawing.Size(244, 46);
            this.butParts.TabIndex = 0;
            this.butParts.Text = "Parts";
            this.butParts.Click += new System.EventHandler(this.butParts_Click);
            // 
            // butSubParts
            // 
            this.butSubParts.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butSubParts.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butSubParts.Appearance.Options.UseFont = true;
            this.butSubParts.Appearance.Options.UseTextOptions = true;
            this.butSubParts.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butSubParts.Location = new System.Drawing.Point(104, 74);
            this.butSubParts.Name = "butSubParts";
            this.butSubParts.Size = new System.Drawing.Size(244, 46);
            this.butSubParts.TabIndex = 1;
            this.butSubParts.Text = "Sub Parts";
            this.butSubParts.Click += new System.EventHandler(this.butSubParts_Click);
            // 
            // butBreakers
            // 
            this.butBreakers.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butBreakers.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butBreakers.Appearance.Options.UseFont = true;
            this.butBreakers.Appearance.Options.UseTextOptions = true;
            this.butBreakers.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butBreakers.Location = new System.Drawing.Point(104, 126);
            this.butBreakers.Name = "butBreakers";
            this.butBreakers.Size = new System.Drawing.Size(244, 46);
            this.butBreakers.TabIndex = 2;
            this.butBreakers.Text = "Breakers";
            this.butBreakers.Click += new System.EventHandler(this.butBreakers_Click);
            // 
            // butCompParts
            // 
            this.butCompParts.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butCompParts.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butCompParts.Appearance.Options.UseFont = true;
            this.butCompParts.Appearance.Options.UseTextOptions = true;
            this.butCompParts.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butCompParts.Location = new System.Drawing.Point(104, 193);
            this.butCompParts.Name = "butCompParts";
            this.butCompParts.Size = new System.Drawing.Size(244, 46);
            this.butCompParts.TabIndex = 3;
            this.butCompParts.Text = "Component Parts";
            this.butCompParts.Click += new System.EventHandler(this.butCompParts_Click);
            // 
            // butBreakerParts
            // 
            this.butBreakerParts.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butBreakerParts.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butBreakerParts.Appearance.Options.UseFont = true;
            this.butBreakerParts.Appearance.Options.UseTextOptions = true;
            this.butBreakerParts.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butBreakerParts.Location = new System.Drawing.Point(104, 245);
            this.butBreakerParts.Name = "butBreakerParts";
            this.butBreakerParts.Size = new System.Drawing.Size(244, 46);
            this.butBreakerParts.TabIndex = 7;
            this.butBreakerParts.Text = "Breaker Parts";
            this.butBreakerParts.Click += new System.EventHandler(this.butBreakerParts_Click);
            // 
            // butUserBreakers
            // 
            this.butUserBreakers.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butUserBreakers.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butUserBreakers.Appearance.Options.UseFont = true;
            this.butUserBreakers.Appearance.Options.UseTextOptions = true;
            this.butUserBreakers.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butUserBreakers.Location = new System.Drawing.Point(354, 126);
            this.butUserBreakers.Name = "butUserBreakers";
            this.butUserBreakers.Size = new System.Drawing.Size(244, 46);
            this.butUserBreakers.TabIndex = 8;
            this.butUserBreakers.Text = "User Breakers";
            this.butUserBreakers.Click += new System.EventHandler(this.butUserBreakers_Click);
            // 
            // butUserMenu
            // 
            this.butUserMenu.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butUserMenu.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butUserMenu.Appearance.Options.UseFont = true;
            this.butUserMenu.Appearance.Options.UseTextOptions = true;
            this.butUserMenu.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butUserMenu.Location = new System.Drawing.Point(354, 340);
            this.butUserMenu.Name = "butUserMenu";
            this.butUserMenu.Size = new System.Drawing.Size(244, 46);
            this.butUserMenu.TabIndex = 9;
            this.butUserMenu.Text = "User Menu";
            this.butUserMenu.Click += new System.EventHandler(this.butUserMenu_Click);
            // 
            // butUserParts
            // 
            this.butUserParts.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butUserParts.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butUserParts.Appearance.Options.UseFont = true;
            this.butUserParts.Appearance.Options.UseTextOptions = true;
            this.butUserParts.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butUserParts.Location = new System.Drawing.Point(354, 22);
            this.butUserParts.Name = "butUserParts";
            this.butUserParts.Size = new System.Drawing.Size(244, 46);
            this.butUserParts.TabIndex = 10;
            this.butUserParts.Text = "User Parts";
            this.butUserParts.Click += new System.EventHandler(this.butUserParts_Click);
            // 
            // butUserSubParts
            // 
            this.butUserSubParts.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butUserSubParts.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butUserSubParts.Appearance.Options.UseFont = true;
            this.butUserSubParts.Appearance.Options.UseTextOptions = true;
            this.butUserSubParts.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butUserSubParts.Location = new System.Drawing.Point(354, 74);
            this.butUserSubParts.Name = "butUserSubParts";
            this.butUserSubParts.Size = new System.Drawing.Size(244, 46);
            this.butUserSubParts.TabIndex = 11;
            this.butUserSubParts.Text = "User Sub Parts";
            this.butUserSubParts.Click += new System.EventHandler(this.butUserSubParts_Click);
            // 
            // butUserComponentParts
            // 
            this.butUserComponentParts.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butUserComponentParts.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butUserComponentParts.Appearance.Options.UseFont = true;
            this.butUserComponentParts.Appearance.Options.UseTextOptions = true;
            this.butUserComponentParts.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butUserComponentParts.Location = new System.Drawing.Point(354, 193);
            this.butUserComponentParts.Name = "butUserComponentParts";
            this.butUserComponentParts.Size = new System.Drawing.Size(244, 46);
            this.butUserComponentParts.TabIndex = 12;
            this.butUserComponentParts.Text = "User Component Parts";
            this.butUserComponentParts.Click += new System.EventHandler(this.butUserComponentParts_Click);
            // 
            // butUserBreakerParts
            // 
            this.butUserBreakerParts.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butUserBreakerParts.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butUserBreakerParts.Appearance.Options.UseFont = true;
            this.butUserBreakerParts.Appearance.Options.UseTextOptions = true;
            this.butUserBreakerParts.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butUserBreakerParts.Location = new System.Drawing.Point(354, 245);
            this.butUserBreakerParts.Name = "butUserBreakerParts";
            this.butUserBreakerParts.Size = new System.Drawing.Size(244, 46);
            this.butUserBreakerParts.TabIndex = 13;
            this.butUserBreakerParts.Text = "User Breaker Parts";
            this.butUserBreakerParts.Click += new System.EventHandler(this.butUserBreakerParts_Click);
            // 
            // MainMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 499);
            this.Controls.Add(this.butUserBreakerParts);
            this.Controls.Add(this.butUserComponentParts);
            this.Controls.Add(this.butUserSubParts);
            this.Controls.Add(this.butUserParts);
            this.Controls.Add(this.butUserMenu);
            this.Controls.Add(this.butUserBreakers);
            this.Controls.Add(this.butBreakerParts);
            this.Controls.Add(this.butCompParts);
            this.Controls.Add(this.butBreakers);
            this.Controls.Add(this.butSubParts);
            this.Controls.Add(this.butParts);
            this.Controls.Add(this.butUpdateWEB);
            this.Controls.Add(this.butComponents);
            this.Controls.Add(this.butIxviroSales);
            this.Name = "MainMenu";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Main Menu";
            this.DoubleClick += new System.EventHandler(this.MainMenu_DoubleClick);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton butIxviroSales;
        private DevExpress.XtraEditors.SimpleButton butComponents;
        private DevExpress.XtraEditors.SimpleButton butUpdateWEB;
        private DevExpress.XtraEditors.SimpleButton butParts;
        private DevExpress.XtraEditors.SimpleButton butSubParts;
        private DevExpress.XtraEditors.SimpleButton butBreakers;
        private DevExpress.XtraEditors.SimpleButton butCompParts;
        private DevExpress.XtraEditors.SimpleButton butBreakerParts;
        private DevExpress.XtraEditors.SimpleButton butUserBreakers;
        private DevExpress.XtraEditors.SimpleButton butUserMenu;
        private DevExpress.XtraEditors.SimpleButton butUserParts;
        private DevExpress.XtraEditors.SimpleButton butUserSubParts;
        private DevExpress.XtraEditors.SimpleButton butUserComponentParts;
        private DevExpress.XtraEditors.SimpleButton butUserBreakerParts;
    }
}
