namespace PrileVik
{
    partial class ChartControl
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
            this.lbTitle = new System.Windows.Forms.Label();
            this.pbChart = new System.Windows.Forms.PictureBox();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.pbTicks = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTicks)).BeginInit();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            this.lbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTitle.BackColor = System.Drawing.Color.Snow;
            this.lbTitle.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbTitle.Location = new System.Drawing.Point(22, 0);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(540, 28);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "title";
            this.lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbTitle.DoubleClick += new System.EventHandler(this.lbTitle_DoubleClick);
            this.lbTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbTitle_MouseDown);
            // 
            // pbChart
            // 
            this.pbChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbChart.BackColor = System.Drawing.Color.Snow;
            this.pbChart.Location = new System.Drawing.Point(22, 29);
            this.pbChart.Name = "pbChart";
            this.pbChart.Size = new System.Drawing.Size(540, 202);
            this.pbChart.TabIndex = 1;
            this.pbChart.TabStop = false;
            this.pbChart.Paint += new System.Windows.Forms.PaintEventHandler(this.pbChart_Paint);
            this.pbChart.DoubleClick += new System.EventHandler(this.pbChart_DoubleClick);
            this.pbChart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbChart_MouseDown);
            this.pbChart.Resize += new System.EventHandler(this.pbChart_Resize);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.LargeChange = 3;
            this.vScrollBar1.Location = new System.Drawing.Point(562, 0);
            this.vScrollBar1.Maximum = 32;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(18, 257);
            this.vScrollBar1.TabIndex = 2;
            this.vScrollBar1.Value = 16;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // pbTicks
            // 
            this.pbTicks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTicks.BackColor = System.Drawing.Color.Snow;
            this.pbTicks.Location = new System.Drawing.Point(0, 0);
            this.pbTicks.Name = "pbTicks";
            this.pbTicks.Size = new System.Drawing.Size(562, 257);
            this.pbTicks.TabIndex = 3;
            this.pbTicks.TabStop = false;
            this.pbTicks.Paint += new System.Windows.Forms.PaintEventHandler(this.pbTicks_Paint);
            this.pbTicks.DoubleClick += new System.EventHandler(this.pbTicks_DoubleClick);
            this.pbTicks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbTicks_MouseDown);
            // 
            // ChartControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.pbChart);
            this.Controls.Add(this.pbTicks);
            this.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "ChartControl";
            this.Size = new System.Drawing.Size(580, 257);
            ((System.ComponentModel.ISupportInitialize)(this.pbChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTicks)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.PictureBox pbChart;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.PictureBox pbTicks;
    }
}
