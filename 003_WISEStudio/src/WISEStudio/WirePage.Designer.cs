namespace WISEStudio
{
    partial class WirePage
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        private System.Windows.Forms.Label WireInfo;
        private System.Windows.Forms.PictureBox WirePic;
        private System.Windows.Forms.Label IPAddr;
        private System.Windows.Forms.Label MACAddr;
        private MaterialSkin.Controls.MaterialDivider materialDivider1;

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.WireInfo = new System.Windows.Forms.Label();
            this.WirePic = new System.Windows.Forms.PictureBox();
            this.IPAddr = new System.Windows.Forms.Label();
            this.MACAddr = new System.Windows.Forms.Label();
            this.materialDivider1 = new MaterialSkin.Controls.MaterialDivider();
            ((System.ComponentModel.ISupportInitialize)(this.WirePic)).BeginInit();
            this.SuspendLayout();
            // 
            // WireInfo
            // 
            this.WireInfo.AutoSize = true;
            this.WireInfo.BackColor = System.Drawing.Color.Transparent;
            this.WireInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.WireInfo.ForeColor = System.Drawing.Color.ForestGreen;
            this.WireInfo.Location = new System.Drawing.Point(2, 2);
            this.WireInfo.Name = "WireInfo";
            this.WireInfo.Size = new System.Drawing.Size(45, 16);
            this.WireInfo.TabIndex = 0;
            this.WireInfo.Text = "label1";
            // 
            // WirePic
            // 
            this.WirePic.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.WirePic.Image = global::WISEStudio.Properties.Resources.WISE_1920x1080_N_a4_cut_03_18;
            this.WirePic.Location = new System.Drawing.Point(242, 20);
            this.WirePic.Name = "WirePic";
            this.WirePic.Size = new System.Drawing.Size(50, 50);
            this.WirePic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.WirePic.TabIndex = 1;
            this.WirePic.TabStop = false;
            // 
            // IPAddr
            // 
            this.IPAddr.AutoSize = true;
            this.IPAddr.BackColor = System.Drawing.Color.Transparent;
            this.IPAddr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.IPAddr.Location = new System.Drawing.Point(20, 20);
            this.IPAddr.Name = "IPAddr";
            this.IPAddr.Size = new System.Drawing.Size(74, 16);
            this.IPAddr.TabIndex = 2;
            this.IPAddr.Text = "IP Address";
            // 
            // MACAddr
            // 
            this.MACAddr.AutoSize = true;
            this.MACAddr.BackColor = System.Drawing.Color.Transparent;
            this.MACAddr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.MACAddr.Location = new System.Drawing.Point(20, 45);
            this.MACAddr.Name = "MACAddr";
            this.MACAddr.Size = new System.Drawing.Size(91, 16);
            this.MACAddr.TabIndex = 3;
            this.MACAddr.Text = "MAC Address";
            // 
            // materialDivider1
            // 
            this.materialDivider1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialDivider1.Depth = 0;
            this.materialDivider1.Location = new System.Drawing.Point(0, 91);
            this.materialDivider1.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialDivider1.Name = "materialDivider1";
            this.materialDivider1.Size = new System.Drawing.Size(298, 2);
            this.materialDivider1.TabIndex = 8;
            this.materialDivider1.Text = "materialDivider1";
            // 
            // WirePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.materialDivider1);
            this.Controls.Add(this.MACAddr);
            this.Controls.Add(this.IPAddr);
            this.Controls.Add(this.WirePic);
            this.Controls.Add(this.WireInfo);
            this.Name = "WirePage";
            this.Size = new System.Drawing.Size(298, 134);
            ((System.ComponentModel.ISupportInitialize)(this.WirePic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
