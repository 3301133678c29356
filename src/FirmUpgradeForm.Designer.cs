namespace IPH400
{
    partial class FirmUpgradeForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirmUpgradeForm));
            this.panel_rxBase = new System.Windows.Forms.Panel();
            this.label_tipRX = new System.Windows.Forms.Label();
            this.ppButton_submitRX = new IPH400.PPButton();
            this.label1 = new System.Windows.Forms.Label();
            this.ppCombobox_typeRX = new IPH400.PPCombobox();
            this.ppButton_browseRX = new IPH400.PPButton();
            this.ppRoundedTextbox_addressRX = new IPH400.PPRoundedTextbox();
            this.panel_txBase = new System.Windows.Forms.Panel();
            this.label_tipTX = new System.Windows.Forms.Label();
            this.ppButton_submitTX = new IPH400.PPButton();
            this.ppCombobox_typeTX = new IPH400.PPCombobox();
            this.ppButton_browseTX = new IPH400.PPButton();
            this.ppRoundedTextbox_addressTX = new IPH400.PPRoundedTextbox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel_rxBase.SuspendLayout();
            this.panel_txBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_rxBase
            // 
            resources.ApplyResources(this.panel_rxBase, "panel_rxBase");
            this.panel_rxBase.Controls.Add(this.label_tipRX);
            this.panel_rxBase.Controls.Add(this.ppButton_submitRX);
            this.panel_rxBase.Controls.Add(this.label1);
            this.panel_rxBase.Controls.Add(this.ppCombobox_typeRX);
            this.panel_rxBase.Controls.Add(this.ppButton_browseRX);
            this.panel_rxBase.Controls.Add(this.ppRoundedTextbox_addressRX);
            this.panel_rxBase.Name = "panel_rxBase";
            this.panel_rxBase.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_rxBase_Paint);
            // 
            // label_tipRX
            // 
            resources.ApplyResources(this.label_tipRX, "label_tipRX");
            this.label_tipRX.Name = "label_tipRX";
            // 
            // ppButton_submitRX
            // 
            resources.ApplyResources(this.ppButton_submitRX, "ppButton_submitRX");
            this.ppButton_submitRX.IcoIn = null;
            this.ppButton_submitRX.IcoRegular = null;
            this.ppButton_submitRX.IcoSize = new System.Drawing.Size(5, 5);
            this.ppButton_submitRX.LineWidth = 1;
            this.ppButton_submitRX.MouseInBaseColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_submitRX.MouseInLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_submitRX.MouseInTextColor = System.Drawing.Color.White;
            this.ppButton_submitRX.Name = "ppButton_submitRX";
            this.ppButton_submitRX.RegularBaseColor = System.Drawing.Color.White;
            this.ppButton_submitRX.RegularLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_submitRX.RegularTextColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_submitRX.UseVisualStyleBackColor = true;
            this.ppButton_submitRX.Xoffset = 0;
            this.ppButton_submitRX.XoffsetIco = 0;
            this.ppButton_submitRX.Yoffset = 0;
            this.ppButton_submitRX.YoffsetIco = 0;
            this.ppButton_submitRX.Click += new System.EventHandler(this.ppButton_submitRX_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label1.Name = "label1";
            // 
            // ppCombobox_typeRX
            // 
            resources.ApplyResources(this.ppCombobox_typeRX, "ppCombobox_typeRX");
            this.ppCombobox_typeRX.BackColor = System.Drawing.Color.White;
            this.ppCombobox_typeRX.Basecolor = System.Drawing.Color.White;
            this.ppCombobox_typeRX.BorderColor = System.Drawing.Color.Gray;
            this.ppCombobox_typeRX.BorderWidth = 1;
            this.ppCombobox_typeRX.Items.AddRange(new object[] {
            "IPH400_DEC",
            "IPH500_DEC"});
            this.ppCombobox_typeRX.Name = "ppCombobox_typeRX";
            this.ppCombobox_typeRX.SelectedIndex = -1;
            this.ppCombobox_typeRX.SelectedItem = null;
            this.ppCombobox_typeRX.SelectedText = "";
            this.ppCombobox_typeRX.SelectedValue = null;
            this.ppCombobox_typeRX.ShowToolTip = false;
            this.ppCombobox_typeRX.SelectedIndexChanged += new System.EventHandler(this.ppCombobox_typeRX_SelectedIndexChanged);
            // 
            // ppButton_browseRX
            // 
            resources.ApplyResources(this.ppButton_browseRX, "ppButton_browseRX");
            this.ppButton_browseRX.IcoIn = null;
            this.ppButton_browseRX.IcoRegular = null;
            this.ppButton_browseRX.IcoSize = new System.Drawing.Size(5, 5);
            this.ppButton_browseRX.LineWidth = 1;
            this.ppButton_browseRX.MouseInBaseColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_browseRX.MouseInLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_browseRX.MouseInTextColor = System.Drawing.Color.White;
            this.ppButton_browseRX.Name = "ppButton_browseRX";
            this.ppButton_browseRX.RegularBaseColor = System.Drawing.Color.White;
            this.ppButton_browseRX.RegularLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_browseRX.RegularTextColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_browseRX.UseVisualStyleBackColor = true;
            this.ppButton_browseRX.Xoffset = 0;
            this.ppButton_browseRX.XoffsetIco = 0;
            this.ppButton_browseRX.Yoffset = 0;
            this.ppButton_browseRX.YoffsetIco = 0;
            this.ppButton_browseRX.Click += new System.EventHandler(this.ppButton_browseRX_Click);
            // 
            // ppRoundedTextbox_addressRX
            // 
            resources.ApplyResources(this.ppRoundedTextbox_addressRX, "ppRoundedTextbox_addressRX");
            this.ppRoundedTextbox_addressRX.BackColor = System.Drawing.Color.White;
            this.ppRoundedTextbox_addressRX.Basecolor = System.Drawing.Color.White;
            this.ppRoundedTextbox_addressRX.BorderColor = System.Drawing.Color.Gray;
            this.ppRoundedTextbox_addressRX.BorderWidth = 1;
            this.ppRoundedTextbox_addressRX.MaxLength = 32767;
            this.ppRoundedTextbox_addressRX.Name = "ppRoundedTextbox_addressRX";
            this.ppRoundedTextbox_addressRX.PasswordChar = '\0';
            this.ppRoundedTextbox_addressRX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ppRoundedTextbox_addressRX.WatermarkText = null;
            this.ppRoundedTextbox_addressRX.TextChanged += new System.EventHandler(this.ppRoundedTextbox_addressRX_TextChanged);
            // 
            // panel_txBase
            // 
            resources.ApplyResources(this.panel_txBase, "panel_txBase");
            this.panel_txBase.Controls.Add(this.label_tipTX);
            this.panel_txBase.Controls.Add(this.ppButton_submitTX);
            this.panel_txBase.Controls.Add(this.ppCombobox_typeTX);
            this.panel_txBase.Controls.Add(this.ppButton_browseTX);
            this.panel_txBase.Controls.Add(this.ppRoundedTextbox_addressTX);
            this.panel_txBase.Controls.Add(this.label3);
            this.panel_txBase.Name = "panel_txBase";
            this.panel_txBase.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_txBase_Paint);
            // 
            // label_tipTX
            // 
            resources.ApplyResources(this.label_tipTX, "label_tipTX");
            this.label_tipTX.Name = "label_tipTX";
            // 
            // ppButton_submitTX
            // 
            resources.ApplyResources(this.ppButton_submitTX, "ppButton_submitTX");
            this.ppButton_submitTX.IcoIn = null;
            this.ppButton_submitTX.IcoRegular = null;
            this.ppButton_submitTX.IcoSize = new System.Drawing.Size(5, 5);
            this.ppButton_submitTX.LineWidth = 1;
            this.ppButton_submitTX.MouseInBaseColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_submitTX.MouseInLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_submitTX.MouseInTextColor = System.Drawing.Color.White;
            this.ppButton_submitTX.Name = "ppButton_submitTX";
            this.ppButton_submitTX.RegularBaseColor = System.Drawing.Color.White;
            this.ppButton_submitTX.RegularLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_submitTX.RegularTextColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_submitTX.UseVisualStyleBackColor = true;
            this.ppButton_submitTX.Xoffset = 0;
            this.ppButton_submitTX.XoffsetIco = 0;
            this.ppButton_submitTX.Yoffset = 0;
            this.ppButton_submitTX.YoffsetIco = 0;
            this.ppButton_submitTX.Click += new System.EventHandler(this.ppButton_submitTX_Click);
            // 
            // ppCombobox_typeTX
            // 
            resources.ApplyResources(this.ppCombobox_typeTX, "ppCombobox_typeTX");
            this.ppCombobox_typeTX.BackColor = System.Drawing.Color.White;
            this.ppCombobox_typeTX.Basecolor = System.Drawing.Color.White;
            this.ppCombobox_typeTX.BorderColor = System.Drawing.Color.Gray;
            this.ppCombobox_typeTX.BorderWidth = 1;
            this.ppCombobox_typeTX.Items.AddRange(new object[] {
            "IPH400_ENC",
            "IPH500_ENC"});
            this.ppCombobox_typeTX.Name = "ppCombobox_typeTX";
            this.ppCombobox_typeTX.SelectedIndex = -1;
            this.ppCombobox_typeTX.SelectedItem = null;
            this.ppCombobox_typeTX.SelectedText = "";
            this.ppCombobox_typeTX.SelectedValue = null;
            this.ppCombobox_typeTX.ShowToolTip = false;
            this.ppCombobox_typeTX.SelectedIndexChanged += new System.EventHandler(this.ppCombobox_typeTX_SelectedIndexChanged);
            // 
            // ppButton_browseTX
            // 
            resources.ApplyResources(this.ppButton_browseTX, "ppButton_browseTX");
            this.ppButton_browseTX.IcoIn = null;
            this.ppButton_browseTX.IcoRegular = null;
            this.ppButton_browseTX.IcoSize = new System.Drawing.Size(5, 5);
            this.ppButton_browseTX.LineWidth = 1;
            this.ppButton_browseTX.MouseInBaseColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_browseTX.MouseInLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_browseTX.MouseInTextColor = System.Drawing.Color.White;
            this.ppButton_browseTX.Name = "ppButton_browseTX";
            this.ppButton_browseTX.RegularBaseColor = System.Drawing.Color.White;
            this.ppButton_browseTX.RegularLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_browseTX.RegularTextColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_browseTX.UseVisualStyleBackColor = true;
            this.ppButton_browseTX.Xoffset = 0;
            this.ppButton_browseTX.XoffsetIco = 0;
            this.ppButton_browseTX.Yoffset = 0;
            this.ppButton_browseTX.YoffsetIco = 0;
            this.ppButton_browseTX.Click += new System.EventHandler(this.ppButton_browseTX_Click);
            // 
            // ppRoundedTextbox_addressTX
            // 
            resources.ApplyResources(this.ppRoundedTextbox_addressTX, "ppRoundedTextbox_addressTX");
            this.ppRoundedTextbox_addressTX.BackColor = System.Drawing.Color.White;
            this.ppRoundedTextbox_addressTX.Basecolor = System.Drawing.Color.White;
            this.ppRoundedTextbox_addressTX.BorderColor = System.Drawing.Color.Gray;
            this.ppRoundedTextbox_addressTX.BorderWidth = 1;
            this.ppRoundedTextbox_addressTX.MaxLength = 32767;
            this.ppRoundedTextbox_addressTX.Name = "ppRoundedTextbox_addressTX";
            this.ppRoundedTextbox_addressTX.PasswordChar = '\0';
            this.ppRoundedTextbox_addressTX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ppRoundedTextbox_addressTX.WatermarkText = null;
            this.ppRoundedTextbox_addressTX.TextChanged += new System.EventHandler(this.ppRoundedTextbox_addressTX_TextChanged);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label3.Name = "label3";
            // 
            // FirmUpgradeForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel_txBase);
            this.Controls.Add(this.panel_rxBase);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FirmUpgradeForm";
            this.Load += new System.EventHandler(this.FirmUpgradeForm_Load);
            this.SizeChanged += new System.EventHandler(this.FirmUpgradeForm_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.FirmUpgradeForm_VisibleChanged);
            this.panel_rxBase.ResumeLayout(false);
            this.panel_rxBase.PerformLayout();
            this.panel_txBase.ResumeLayout(false);
            this.panel_txBase.PerformLayout();
            this.ResumeLayout(false);

        }
            private System.Windows.Forms.Panel panel_rxBase;
            private System.Windows.Forms.Panel panel_txBase;
            private PPCombobox ppCombobox_typeRX;
            private PPButton ppButton_browseRX;
            private PPRoundedTextbox ppRoundedTextbox_addressRX;
            private System.Windows.Forms.Label label1;
            private System.Windows.Forms.Label label3;
            private PPButton ppButton_submitRX;
            private PPButton ppButton_submitTX;
            private PPCombobox ppCombobox_typeTX;
            private PPButton ppButton_browseTX;
            private PPRoundedTextbox ppRoundedTextbox_addressTX;
            private System.Windows.Forms.Label label_tipRX;
            private System.Windows.Forms.Label label_tipTX;
        #endregion
    }
}
