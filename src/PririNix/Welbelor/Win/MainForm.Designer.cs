namespace PririNix.Welbelor.Win
{
    partial class MainForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.LblVersion = new System.Windows.Forms.Label();
            this.LbCopyright = new System.Windows.Forms.Label();
            this.BtFermer = new System.Windows.Forms.Button();
            this.LbZalvaren = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LblVersion
            // 
            this.LblVersion.AutoSize = true;
            this.LblVersion.Location = new System.Drawing.Point(12, 9);
            this.LblVersion.Name = "LblVersion";
            this.LblVersion.Size = new System.Drawing.Size(105, 25);
            this.LblVersion.TabIndex = 0;
            this.LblVersion.Text = "LblVersion";
            // 
            // LbCopyright
            // 
            this.LbCopyright.AutoSize = true;
            this.LbCopyright.Location = new System.Drawing.Point(12, 34);
            this.LbCopyright.Name = "LbCopyright";
            this.LbCopyright.Size = new System.Drawing.Size(118, 25);
            this.LbCopyright.TabIndex = 1;
            this.LbCopyright.Text = "LbCopyright";
            // 
            // BtFermer
            // 
            this.BtFermer.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.BtFermer.Location = new System.Drawing.Point(675, 309);
            this.BtFermer.Name = "BtFermer";
            this.BtFermer.Size = new System.Drawing.Size(149, 61);
            this.BtFermer.TabIndex = 2;
            this.BtFermer.Text = "Fermer";
            this.BtFermer.UseVisualStyleBackColor = true;
            this.BtFermer.Click += new System.EventHandler(this.BtFermer_Click);
            // 
            // LbZalvaren
            // 
            this.LbZalvaren.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LbZalvaren.Font = new System.Drawing.Font("Lucida Console", 8.142858F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.LbZalvaren.Location = new System.Drawing.Point(119, 111);
            this.LbZalvaren.Name = "LbZalvaren";
            this.LbZalvaren.Size = new System.Drawing.Size(612, 130);
            this.LbZalvaren.TabIndex = 4;
            this.LbZalvaren.Text = resources.GetString("LbZalvaren.Text");
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(836, 382);
            this.Controls.Add(this.LbZalvaren);
            this.Controls.Add(this.BtFermer);
            this.Controls.Add(this.LbCopyright);
            this.Controls.Add(this.LblVersion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MainForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label LblVersion;
        private System.Windows.Forms.Label LbCopyright;
        private System.Windows.Forms.Button BtFermer;
        private System.Windows.Forms.Label LbZalvaren;
    }
}
