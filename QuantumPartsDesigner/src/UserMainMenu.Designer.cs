namespace QuantumPartsDesigner
{
    partial class UserMainMenu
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
            this.butUserBreakers = new DevExpress.XtraEditors.SimpleButton();
            this.butUserMenu = new DevExpress.XtraEditors.SimpleButton();
            this.butUserParts = new DevExpress.XtraEditors.SimpleButton();
            this.butUserSubParts = new DevExpress.XtraEditors.SimpleButton();
            this.butUserComponentParts = new DevExpress.XtraEditors.SimpleButton();
            this.butUserBreakerParts = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // butUserBreakers
            // 
            this.butUserBreakers.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.butUserBreakers.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butUserBreakers.Appearance.Options.UseFont = true;
            this.butUserBreakers.Appearance.Options.UseTextOptions = true;
            this.butUserBreakers.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.butUserBreakers.Location = new System.Drawing.Point(227, 127);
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
            this.butUserMenu.Location = new System.Drawing.Point(227, 313);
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
            this.butUserParts.Location = new System.Drawing.Point(227, 23);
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
            this.butUserSubParts.Location = new System.Drawing.Point(227, 75);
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
            this.butUserComponentParts.Location = new System.Drawing.Point(227, 194);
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
            this.butUserBreakerParts.Location = new System.Drawing.Point(227, 246);
            this.butUserBreakerParts.Name = "butUserBreakerParts";
            this.butUserBreakerParts.Size = new System.Drawing.Size(244, 46);
            this.butUserBreakerParts.TabIndex = 13;
            this.butUserBreakerParts.Text = "User Breaker Parts";
            this.butUserBreakerParts.Click += new System.EventHandler(this.butUserBreakerParts_Click);
            // 
            // UserMainMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 387);
            this.Controls.Add(this.butUserBreakerParts);
            this.Controls.Add(this.butUserComponentParts);
            this.Controls.Add(this.butUserSubParts);
            this.Controls.Add(this.butUserParts);
            this.Controls.Add(this.butUserMenu);
            this.Controls.Add(this.butUserBreakers);
            this.Name = "UserMainMenu";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Main Menu";
            this.DoubleClick += new System.EventHandler(this.UserMainMenu_DoubleClick);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton butUserBreakers;
        private DevExpress.XtraEditors.SimpleButton butUserMenu;
        private DevExpress.XtraEditors.SimpleButton butUserParts;
        private DevExpress.XtraEditors.SimpleButton butUserSubParts;
        private DevExpress.XtraEditors.SimpleButton butUserComponentParts;
        private DevExpress.XtraEditors.SimpleButton butUserBreakerParts;
    }
}
