namespace PrileVik
{
    partial class FormMonth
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
            this.lbCurYear = new System.Windows.Forms.Label();
            this.lbLeft = new System.Windows.Forms.Label();
            this.lbRight = new System.Windows.Forms.Label();
            this.lbMonth1 = new System.Windows.Forms.Label();
            this.lbMonth2 = new System.Windows.Forms.Label();
            this.lbMonth3 = new System.Windows.Forms.Label();
            this.lbMonth4 = new System.Windows.Forms.Label();
            this.lbMonth8 = new System.Windows.Forms.Label();
            this.lbMonth7 = new System.Windows.Forms.Label();
            this.lbMonth6 = new System.Windows.Forms.Label();
            this.lbMonth5 = new System.Windows.Forms.Label();
            this.lbMonth12 = new System.Windows.Forms.Label();
            this.lbMonth11 = new System.Windows.Forms.Label();
            this.lbMonth10 = new System.Windows.Forms.Label();
            this.lbMonth9 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.lbSelYM = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbCurYear
            // 
            this.lbCurYear.Location = new System.Drawing.Point(68, 5);
            this.lbCurYear.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbCurYear.Name = "lbCurYear";
            this.lbCurYear.Size = new System.Drawing.Size(89, 37);
            this.lbCurYear.TabIndex = 14;
            this.lbCurYear.Text = "2017年";
            this.lbCurYear.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbLeft
            // 
            this.lbLeft.AutoSize = true;
            this.lbLeft.Font = new System.Drawing.Font("MS UI Gothic", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbLeft.Location = new System.Drawing.Point(39, 7);
            this.lbLeft.Name = "lbLeft";
            this.lbLeft.Size = new System.Drawing.Size(31, 33);
            this.lbLeft.TabIndex = 13;
            this.lbLeft.Text = "◀";
            this.lbLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbLeft_MouseDown);
            this.lbLeft.MouseEnter += new System.EventHandler(this.lbArrow_MouseEnter);
            this.lbLeft.MouseLeave += new System.EventHandler(this.lbArrow_MouseLeave);
            // 
            // lbRight
            // 
            this.lbRight.AutoSize = true;
            this.lbRight.Font = new System.Drawing.Font("MS UI Gothic", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbRight.Location = new System.Drawing.Point(155, 7);
            this.lbRight.Name = "lbRight";
            this.lbRight.Size = new System.Drawing.Size(31, 33);
            this.lbRight.TabIndex = 15;
            this.lbRight.Text = "▶";
            this.lbRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbRight_MouseDown);
            this.lbRight.MouseEnter += new System.EventHandler(this.lbArrow_MouseEnter);
            this.lbRight.MouseLeave += new System.EventHandler(this.lbArrow_MouseLeave);
            // 
            // lbMonth1
            // 
            this.lbMonth1.BackColor = System.Drawing.SystemColors.Control;
            this.lbMonth1.Location = new System.Drawing.Point(11, 51);
            this.lbMonth1.Name = "lbMonth1";
            this.lbMonth1.Size = new System.Drawing.Size(50, 30);
            this.lbMonth1.TabIndex = 1;
            this.lbMonth1.Text = "1月";
            this.lbMonth1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMonth1.Click += new System.EventHandler(this.lbMonth_Click);
            this.lbMonth1.MouseEnter += new System.EventHandler(this.lbMonth_MouseEnter);
            // 
            // lbMonth2
            // 
            this.lbMonth2.BackColor = System.Drawing.SystemColors.Control;
            this.lbMonth2.Location = new System.Drawing.Point(62, 51);
            this.lbMonth2.Name = "lbMonth2";
            this.lbMonth2.Size = new System.Drawing.Size(50, 30);
            this.lbMonth2.TabIndex = 2;
            this.lbMonth2.Text = "2月";
            this.lbMonth2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMonth2.Click += new System.EventHandler(this.lbMonth_Click);
            this.lbMonth2.MouseEnter += new System.EventHandler(this.lbMonth_MouseEnter);
            // 
            // lbMonth3
            // 
            this.lbMonth3.BackColor = System.Drawing.SystemColors.Control;
            this.lbMonth3.Location = new System.Drawing.Point(113, 51);
            this.lbMonth3.Name = "lbMonth3";
            this.lbMonth3.Size = new System.Drawing.Size(50, 30);
            this.lbMonth3.TabIndex = 3;
            this.lbMonth3.Text = "3月";
            this.lbMonth3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMonth3.Click += new System.EventHandler(this.lbMonth_Click);
            this.lbMonth3.MouseEnter += new System.EventHandler(this.lbMonth_MouseEnter);
            // 
            // lbMonth4
            // 
            this.lbMonth4.BackColor = System.Drawing.SystemColors.Control;
            this.lbMonth4.Location = new System.Drawing.Point(164, 51);
            this.lbMonth4.Name = "lbMonth4";
            this.lbMonth4.Size = new System.Drawing.Size(50, 30);
            this.lbMonth4.TabIndex = 4;
            this.lbMonth4.Text = "4月";
            this.lbMonth4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMonth4.Click += new System.EventHandler(this.lbMonth_Click);
            this.lbMonth4.MouseEnter += new System.EventHandler(this.lbMonth_MouseEnter);
            // 
            // lbMonth8
            // 
            this.lbMonth8.BackColor = System.Drawing.SystemColors.Control;
            this.lbMonth8.Location = new System.Drawing.Point(164, 82);
            this.lbMonth8.Name = "lbMonth8";
            this.lbMonth8.Size = new System.Drawing.Size(50, 30);
            this.lbMonth8.TabIndex = 8;
            this.lbMonth8.Text = "8月";
            this.lbMonth8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMonth8.Click += new System.EventHandler(this.lbMonth_Click);
            this.lbMonth8.MouseEnter += new System.EventHandler(this.lbMonth_MouseEnter);
            // 
            // lbMonth7
            // 
            this.lbMonth7.BackColor = System.Drawing.SystemColors.Control;
            this.lbMonth7.Location = new System.Drawing.Point(113, 82);
            this.lbMonth7.Name = "lbMonth7";
            this.lbMonth7.Size = new System.Drawing.Size(50, 30);
            this.lbMonth7.TabIndex = 7;
            this.lbMonth7.Text = "7月";
            this.lbMonth7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMonth7.Click += new System.EventHandler(this.lbMonth_Click);
            this.lbMonth7.MouseEnter += new System.EventHandler(this.lbMonth_MouseEnter);
            // 
            // lbMonth6
            // 
            this.lbMonth6.BackColor = System.Drawing.SystemColors.Control;
            this.lbMonth6.Location = new System.Drawing.Point(62, 82);
            this.lbMonth6.Name = "lbMonth6";
            this.lbMonth6.Size = new System.Drawing.Size(50, 30);
            this.lbMonth6.TabIndex = 6;
            this.lbMonth6.Text = "6月";
            this.lbMonth6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMonth6.Click += new System.EventHandler(this.lbMonth_Click);
            this.lbMonth6.MouseEnter += new System.EventHandler(this.lbMonth_MouseEnter);
            // 
            // lbMonth5
            // 
            this.lbMonth5.BackColor = System.Drawing.SystemColors.Control;
            this.lbMonth5.Location = new System.Drawing.Point(11, 82);
            this.lbMonth5.Name = "lbMonth5";
            this.lbMonth5.Size = new System.Drawing.Size(50, 30);
            this.lbMonth5.TabIndex = 5;
            this.lbMonth5.Text = "5月";
            this.lbMonth5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMonth5.Click += new System.EventHandler(this.lbMonth_Click);
            this.lbMonth5.MouseEnter += new System.EventHandler(this.lbMonth_MouseEnter);
            // 
            // lbMonth12
            // 
            this.lbMonth12.BackColor = System.Drawing.SystemColors.Control;
            this.lbMonth12.Location = new System.Drawing.Point(164, 113);
            this.lbMonth12.Name = "lbMonth12";
            this.lbMonth12.Size = new System.Drawing.Size(50, 30);
            this.lbMonth12.TabIndex = 12;
            this.lbMonth12.Text = "12月";
            this.lbMonth12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMonth12.Click += new System.EventHandler(this.lbMonth_Click);
            this.lbMonth12.MouseEnter += new System.EventHandler(this.lbMonth_MouseEnter);
            // 
            // lbMonth11
            // 
            this.lbMonth11.BackColor = System.Drawing.SystemColors.Control;
            this.lbMonth11.Location = new System.Drawing.Point(113, 113);
            this.lbMonth11.Name = "lbMonth11";
            this.lbMonth11.Size = new System.Drawing.Size(50, 30);
            this.lbMonth11.TabIndex = 11;
            this.lbMonth11.Text = "11月";
            this.lbMonth11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMonth11.Click += new System.EventHandler(this.lbMonth_Click);
            this.lbMonth11.MouseEnter += new System.EventHandler(this.lbMonth_MouseEnter);
            // 
            // lbMonth10
            // 
            this.lbMonth10.BackColor = System.Drawing.SystemColors.Control;
            this.lbMonth10.Location = new System.Drawing.Point(62, 113);
            this.lbMonth10.Name = "lbMonth10";
            this.lbMonth10.Size = new System.Drawing.Size(50, 30);
            this.lbMonth10.TabIndex = 10;
            this.lbMonth10.Text = "10月";
            this.lbMonth10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMonth10.Click += new System.EventHandler(this.lbMonth_Click);
            this.lbMonth10.MouseEnter += new System.EventHandler(this.lbMonth_MouseEnter);
            // 
            // lbMonth9
            // 
            this.lbMonth9.BackColor = System.Drawing.SystemColors.Control;
            this.lbMonth9.Location = new System.Drawing.Point(11, 113);
            this.lbMonth9.Name = "lbMonth9";
            this.lbMonth9.Size = new System.Drawing.Size(50, 30);
            this.lbMonth9.TabIndex = 9;
            this.lbMonth9.Text = "9月";
            this.lbMonth9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMonth9.Click += new System.EventHandler(this.lbMonth_Click);
            this.lbMonth9.MouseEnter += new System.EventHandler(this.lbMonth_MouseEnter);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(19, 168);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(102, 15);
            this.label16.TabIndex = 16;
            this.label16.Text = "選択中の年月：";
            // 
            // lbSelYM
            // 
            this.lbSelYM.AutoSize = true;
            this.lbSelYM.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbSelYM.ForeColor = System.Drawing.Color.Crimson;
            this.lbSelYM.Location = new System.Drawing.Point(120, 168);
            this.lbSelYM.Name = "lbSelYM";
            this.lbSelYM.Size = new System.Drawing.Size(85, 15);
            this.lbSelYM.TabIndex = 17;
            this.lbSelYM.Text = "2017年03月";
            // 
            // FormMonth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 195);
            this.Controls.Add(this.lbSelYM);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.lbMonth12);
            this.Controls.Add(this.lbMonth11);
            this.Controls.Add(this.lbMonth10);
            this.Controls.Add(this.lbMonth9);
            this.Controls.Add(this.lbMonth8);
            this.Controls.Add(this.lbMonth7);
            this.Controls.Add(this.lbMonth6);
            this.Controls.Add(this.lbMonth5);
            this.Controls.Add(this.lbMonth4);
            this.Controls.Add(this.lbMonth3);
            this.Controls.Add(this.lbMonth2);
            this.Controls.Add(this.lbMonth1);
            this.Controls.Add(this.lbRight);
            this.Controls.Add(this.lbLeft);
            this.Controls.Add(this.lbCurYear);
            this.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormMonth";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "年月選択";
            this.Load += new System.EventHandler(this.FormMonth_Load);
            this.MouseEnter += new System.EventHandler(this.FormMonth_MouseEnter);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormMonth_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbCurYear;
        private System.Windows.Forms.Label lbLeft;
        private System.Windows.Forms.Label lbRight;
        private System.Windows.Forms.Label lbMonth1;
        private System.Windows.Forms.Label lbMonth2;
        private System.Windows.Forms.Label lbMonth3;
        private System.Windows.Forms.Label lbMonth4;
        private System.Windows.Forms.Label lbMonth8;
        private System.Windows.Forms.Label lbMonth7;
        private System.Windows.Forms.Label lbMonth6;
        private System.Windows.Forms.Label lbMonth5;
        private System.Windows.Forms.Label lbMonth12;
        private System.Windows.Forms.Label lbMonth11;
        private System.Windows.Forms.Label lbMonth10;
        private System.Windows.Forms.Label lbMonth9;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label lbSelYM;
    }
}
