namespace PrileVikExample
{
    partial class Form1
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
            this.chartControl1 = new PrileVik.ChartControl();
            this.button1 = new System.Windows.Forms.Button();
            this.lbMonth = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // chartControl1
            // 
            this.chartControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chartControl1.Location = new System.Drawing.Point(0, 0);
            this.chartControl1.Name = "chartControl1";
            this.chartControl1.Size = new System.Drawing.Size(784, 300);
            this.chartControl1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 310);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 25);
            this.button1.TabIndex = 1;
            this.button1.Text = "開始月...";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lbMonth
            // 
            this.lbMonth.AutoSize = true;
            this.lbMonth.Location = new System.Drawing.Point(124, 316);
            this.lbMonth.Name = "lbMonth";
            this.lbMonth.TabIndex = 2;
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.Add("診療科", 60);
            this.listView1.Columns.Add("No", 40);
            this.listView1.Columns.Add("開始日", 80);
            this.listView1.Columns.Add("転帰", 50);
            this.listView1.Columns.Add("転帰日", 80);
            this.listView1.Columns.Add("病名", 100);
            this.listView1.Columns.Add("主病", 40);
            this.listView1.Columns.Add("疑い", 40);
            this.listView1.Columns.Add("原疾患", 110);
            this.listView1.Columns.Add("その他診断名", 110);
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(12, 345);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(760, 200);
            this.listView1.TabIndex = 3;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(784, 557);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.lbMonth);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.chartControl1);
            this.Name = "Form1";
            this.Text = "PrileVik の例";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private PrileVik.ChartControl chartControl1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lbMonth;
        private System.Windows.Forms.ListView listView1;
    }
}
