namespace WISEStudio
{
    partial class WirelessPage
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.WirelessInfo = new System.Windows.Forms.Label();
            this.WirelessPic = new System.Windows.Forms.PictureBox();
            this.MACAddr = new System.Windows.Forms.Label();
            this.IPAddr = new System.Windows.Forms.Label();
            this.APName = new System.Windows.Forms.Label();
            this.materialDivider1 = new MaterialSkin.Controls.MaterialDivider();
            ((System.ComponentModel.ISupportInitialize)(this.WirelessPic)).BeginInit();
            this.SuspendLayout();
            // 
            // WirelessInfo
            // 
            this.WirelessInfo.AutoSize = true;
            this.WirelessInfo.BackColor = System.Drawing.Color.Transparent;
            this.WirelessInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.WirelessInfo.ForeColor = System.Drawing.Color.ForestGreen;
            this.WirelessInfo.Location = new System.Drawing.Point(2, 2);
            this.WirelessInfo.Name = "WirelessInfo";
            this.WirelessInfo.Size = new System.Drawing.Size(45, 16);
            this.WirelessInfo.TabIndex = 0;
            this.WirelessInfo.Text = "label1";
            // 
            // WirelessPic
            // 
            this.WirelessPic.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.WirelessPic.Image = global::WISEStudio.Properties.Resources.WISE_1920x1080_N_a4_cut_03_20;
            this.WirelessPic.InitialImage = null;
            this.WirelessPic.Location = new System.Drawing.Point(242, 20);
            this.WirelessPic.Name = "WirelessPic";
            this.WirelessPic.Size = new System.Drawing.Size(50, 50);
            this.WirelessPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.WirelessPic.TabIndex = 1;
            this.WirelessPic.TabStop = false;
            // 
            // MACAddr
            // 
            this.MACAddr.AutoSize = true;
            this.MACAddr.BackColor = System.Drawing.Color.Transparent;
            this.MACAddr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.MACAddr.Location = new System.Drawing.Point(20, 45);
            this.MACAddr.Name = "MACAddr";
            this.MACAddr.Size = new System.Drawing.Size(91, 16);
            this.MACAddr.TabIndex = 5;
            this.MACAddr.Text = "MAC Address";
            // 
            // IPAddr
            // 
            this.IPAddr.AutoSize = true;
            this.IPAddr.BackColor = System.Drawing.Color.Transparent;
            this.IPAddr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.IPAddr.Location = new System.Drawing.Point(20, 20);
            this.IPAddr.Name = "IPAddr";
            this.IPAddr.Size = new System.Drawing.Size(74, 16);
            this.IPAddr.TabIndex = 4;
            this.IPAddr.Text = "IP Address";
            // 
            // APName
            // 
            this.APName.AutoSize = true;
            this.APName.BackColor = System.Drawing.Color.Transparent;
            this.APName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.APName.Location = new System.Drawing.Point(20, 70);
            this.APName.Name = "APName";
            this.APName.Size = new System.Drawing.Size(78, 16);
            this.APName.TabIndex = 6;
            this.APName.Text = "Connect AP";
            // 
            // materialDivider1
            // 
            this.materialDivider1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialDivider1.Depth = 0;
            this.materialDivider1.Location = new System.Drawing.Point(0, 91);
            this.materialDivider1.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialDivider1.Name = "materialDivider1";
            this.materialDivider1.Size = new System.Drawing.Size(298, 2);
            this.materialDivider1.TabIndex = 7;
            this.materialDivider1.Text = "materialDivider1";
            // 
            // WirelessPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.materialDivider1);
            this.Controls.Add(this.APName);
            this.Controls.Add(this.MACAddr);
            this.Controls.Add(this.IPAddr);
            this.Controls.Add(this.WirelessPic);
            this.Controls.Add(this.WirelessInfo);
            this.Name = "WirelessPage";
            this.Size = new System.Drawing.Size(298, 134);
            ((System.ComponentModel.ISupportInitialize)(this.WirelessPic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.PictureBox WirelessPic;
        private System.Windows.Forms.Label WirelessInfo;
        private System.Windows.Forms.Label MACAddr;
        private System.Windows.Forms.Label IPAddr;
        private System.Windows.Forms.Label APName;
        private MaterialSkin.Controls.MaterialDivider materialDivider1;
    }
}
