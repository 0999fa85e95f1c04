using System;
using System.Windows.Forms;

namespace DORLENIA
{
	/// <summary>
	/// 検査マスタ（kensa.dat）の表示とCSVからの取込
	/// 取込はKensaMasterのCreateKensaListFile（新規作成）／CreateKensaListFileOW（追加・上書き）で行う。
	/// kensa.datのバックアップとキャンセル時の復帰は呼出し元（FormMain）が行う。
	/// </summary>
	public class FormKensa : System.Windows.Forms.Form
	{
		/// <summary>
		/// 検査マスタ
		/// </summary>
		private KensaMaster km;

		public FormKensa()
		{
			InitializeComponent();
			km = new KensaMaster();
		}

		/// <summary>
		/// 画面表示時にkensa.datを読み込んで一覧に表示する
		/// </summary>
		private void FormKensa_Load(object sender, EventArgs e)
		{
			try {
				km.CreateKensaList();
				ShowList();
			}

			catch(Exception ex) {
				MessageBox.Show("検査マスタの読み込みに失敗しました。\r\n" + ex.Message, this.Text);
			}
		}

		/// <summary>
		/// マスタの内容を一覧に表示
		/// </summary>
		private void ShowList()
		{
			listView1.BeginUpdate();
			listView1.Items.Clear();
			for (int i = 0; i < km.list.Count; i++)
			{
				KensaMasterData kdata = (KensaMasterData)km.list[i];
				ListViewItem item = new ListViewItem(kdata.Name);
				item.SubItems.Add(kdata.Code);
				item.SubItems.Add(kdata.ReceCode);
				item.SubItems.Add(kdata.JLAC);
				listView1.Items.Add(item);
			}
			listView1.EndUpdate();
			label1.Text = "件数：" + km.list.Count.ToString();
		}

		/// <summary>
		/// 「参照」ボタン　取込むCSVファイルを選ぶ
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "CSVファイル(*.csv;*.txt)|*.csv;*.txt|すべてのファイル(*.*)|*.*";
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				textBox1.Text = ofd.FileName;
			}
			ofd.Dispose();
		}

		/// <summary>
		/// 「取込」ボタン　CSVファイルをkensa.datに取込む（列番号は1から）
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			try {
				if (System.IO.File.Exists(textBox1.Text) == false)
				{
					MessageBox.Show("取込むファイルが見つかりません。", this.Text);
					return;
				}
				if (radioButton1.Checked)
				{
					//新規作成（今のマスタを置き換える）
					km.CreateKensaListFile(textBox1.Text,
						checkBox1.Checked, (int)numericUpDown1.Value - 1,
						checkBox2.Checked, (int)numericUpDown2.Value - 1,
						checkBox3.Checked, (int)numericUpDown3.Value - 1,
						checkBox7.Checked, (int)numericUpDown4.Value - 1,
						checkBox4.Checked);
				}
				else
				{
					//今のマスタに追加・上書き
					km.CreateKensaListFileOW(textBox1.Text,
						checkBox1.Checked, (int)numericUpDown1.Value - 1,
						checkBox2.Checked, (int)numericUpDown2.Value - 1,
						checkBox3.Checked, (int)numericUpDown3.Value - 1,
						checkBox7.Checked, (int)numericUpDown4.Value - 1,
						checkBox4.Checked, checkBox5.Checked, checkBox6.Checked, checkBox8.Checked);
				}
				//書き出したkensa.datを読み直して表示
				km.CreateKensaList();
				ShowList();
			}

			catch(Exception ex) {
				MessageBox.Show("検査マスタの取込に失敗しました。\r\n" + ex.Message, this.Text);
			}
		}

		/// <summary>
		/// 追加・上書きの時だけ照合方法を選べる
		/// </summary>
		private void radioButton2_CheckedChanged(object sender, EventArgs e)
		{
			checkBox5.Enabled = radioButton2.Checked;
			checkBox6.Enabled = radioButton2.Checked;
			checkBox8.Enabled = radioButton2.Checked;
		}

		/// <summary>
		/// 「OK」ボタン
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// 「キャンセル」ボタン（kensa.datは呼出し元が元に戻す）
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
			this.checkBox7 = new System.Windows.Forms.CheckBox();
			this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			this.checkBox8 = new System.Windows.Forms.CheckBox();
			this.button2 = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3,
			this.columnHeader4});
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(12, 12);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(560, 250);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "検査名";
			this.columnHeader1.Width = 220;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "検査コード";
			this.columnHeader2.Width = 100;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "レセプトコード";
			this.columnHeader3.Width = 100;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "JLAC10";
			this.columnHeader4.Width = 120;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 268);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(50, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "件数：0";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.textBox1);
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Controls.Add(this.checkBox1);
			this.groupBox1.Controls.Add(this.numericUpDown1);
			this.groupBox1.Controls.Add(this.checkBox2);
			this.groupBox1.Controls.Add(this.numericUpDown2);
			this.groupBox1.Controls.Add(this.checkBox3);
			this.groupBox1.Controls.Add(this.numericUpDown3);
			this.groupBox1.Controls.Add(this.checkBox7);
			this.groupBox1.Controls.Add(this.numericUpDown4);
			this.groupBox1.Controls.Add(this.checkBox4);
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.checkBox5);
			this.groupBox1.Controls.Add(this.checkBox6);
			this.groupBox1.Controls.Add(this.checkBox8);
			this.groupBox1.Controls.Add(this.button2);
			this.groupBox1.Location = new System.Drawing.Point(12, 288);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(560, 200);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "CSVファイルから取込";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 12);
			this.label2.TabIndex = 0;
			this.label2.Text = "ファイル名";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(80, 19);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(390, 19);
			this.textBox1.TabIndex = 1;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(470, 15);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 28);
			this.button1.TabIndex = 2;
			this.button1.Text = "参照...";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.Location = new System.Drawing.Point(12, 50);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(72, 16);
			this.checkBox1.TabIndex = 3;
			this.checkBox1.Text = "検査名 列";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(142, 48);
			this.numericUpDown1.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(45, 19);
			this.numericUpDown1.TabIndex = 4;
			this.numericUpDown1.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Checked = true;
			this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox2.Location = new System.Drawing.Point(220, 50);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(96, 16);
			this.checkBox2.TabIndex = 5;
			this.checkBox2.Text = "検査コード 列";
			this.checkBox2.UseVisualStyleBackColor = true;
			// 
			// numericUpDown2
			// 
			this.numericUpDown2.Location = new System.Drawing.Point(350, 48);
			this.numericUpDown2.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numericUpDown2.Name = "numericUpDown2";
			this.numericUpDown2.Size = new System.Drawing.Size(45, 19);
			this.numericUpDown2.TabIndex = 6;
			this.numericUpDown2.Value = new decimal(new int[] {
			2,
			0,
			0,
			0});
			// 
			// checkBox3
			// 
			this.checkBox3.AutoSize = true;
			this.checkBox3.Checked = true;
			this.checkBox3.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox3.Location = new System.Drawing.Point(12, 76);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(66, 16);
			this.checkBox3.TabIndex = 7;
			this.checkBox3.Text = "レセプトコード 列";
			this.checkBox3.UseVisualStyleBackColor = true;
			// 
			// numericUpDown3
			// 
			this.numericUpDown3.Location = new System.Drawing.Point(142, 74);
			this.numericUpDown3.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numericUpDown3.Name = "numericUpDown3";
			this.numericUpDown3.Size = new System.Drawing.Size(45, 19);
			this.numericUpDown3.TabIndex = 8;
			this.numericUpDown3.Value = new decimal(new int[] {
			3,
			0,
			0,
			0});
			// 
			// checkBox7
			// 
			this.checkBox7.AutoSize = true;
			this.checkBox7.Checked = true;
			this.checkBox7.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox7.Location = new System.Drawing.Point(220, 76);
			this.checkBox7.Name = "checkBox7";
			this.checkBox7.Size = new System.Drawing.Size(70, 16);
			this.checkBox7.TabIndex = 8;
			this.checkBox7.Text = "JLAC10 列";
			this.checkBox7.UseVisualStyleBackColor = true;
			// 
			// numericUpDown4
			// 
			this.numericUpDown4.Location = new System.Drawing.Point(350, 74);
			this.numericUpDown4.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numericUpDown4.Name = "numericUpDown4";
			this.numericUpDown4.Size = new System.Drawing.Size(45, 19);
			this.numericUpDown4.TabIndex = 9;
			this.numericUpDown4.Value = new decimal(new int[] {
			4,
			0,
			0,
			0});
			// 
			// checkBox4
			// 
			this.checkBox4.AutoSize = true;
			this.checkBox4.Location = new System.Drawing.Point(12, 102);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Size = new System.Drawing.Size(150, 16);
			this.checkBox4.TabIndex = 9;
			this.checkBox4.Text = "1行目は見出し（読み飛ばす）";
			this.checkBox4.UseVisualStyleBackColor = true;
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(12, 126);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(150, 16);
			this.radioButton1.TabIndex = 10;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "新規作成（置き換え）";
			this.radioButton1.UseVisualStyleBackColor = true;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(12, 148);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(100, 16);
			this.radioButton2.TabIndex = 11;
			this.radioButton2.Text = "追加・上書き";
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// checkBox5
			// 
			this.checkBox5.AutoSize = true;
			this.checkBox5.Enabled = false;
			this.checkBox5.Location = new System.Drawing.Point(30, 172);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Size = new System.Drawing.Size(140, 16);
			this.checkBox5.TabIndex = 12;
			this.checkBox5.Text = "検査コードが同じなら上書き";
			this.checkBox5.UseVisualStyleBackColor = true;
			// 
			// checkBox6
			// 
			this.checkBox6.AutoSize = true;
			this.checkBox6.Enabled = false;
			this.checkBox6.Location = new System.Drawing.Point(190, 172);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.Size = new System.Drawing.Size(160, 16);
			this.checkBox6.TabIndex = 13;
			this.checkBox6.Text = "レセプトコードが同じなら上書き";
			this.checkBox6.UseVisualStyleBackColor = true;
			// 
			// checkBox8
			// 
			this.checkBox8.AutoSize = true;
			this.checkBox8.Enabled = false;
			this.checkBox8.Location = new System.Drawing.Point(398, 172);
			this.checkBox8.Name = "checkBox8";
			this.checkBox8.Size = new System.Drawing.Size(130, 16);
			this.checkBox8.TabIndex = 14;
			this.checkBox8.Text = "JLAC10が同じなら上書き";
			this.checkBox8.UseVisualStyleBackColor = true;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(470, 120);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(80, 28);
			this.button2.TabIndex = 14;
			this.button2.Text = "取込";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(411, 498);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 28);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(492, 498);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 28);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FormKensa
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(584, 536);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormKensa";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "検査マスタ";
			this.Load += new System.EventHandler(this.FormKensa_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.NumericUpDown numericUpDown2;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.NumericUpDown numericUpDown3;
		private System.Windows.Forms.CheckBox checkBox7;
		private System.Windows.Forms.NumericUpDown numericUpDown4;
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.CheckBox checkBox5;
		private System.Windows.Forms.CheckBox checkBox6;
		private System.Windows.Forms.CheckBox checkBox8;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
	}
}
