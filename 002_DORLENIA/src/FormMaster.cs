/*
 * Shows a master list in a ListView and imports a CSV file into it, leaving every master-specific
 * step to virtual methods that subclasses override. ReadMaster and the import button both call
 * CreateMasterList and then ShowList. ShowList asks GetMasterList for the loaded items and
 * CreateListItem for each row. Before importing, the button checks that the file exists, then
 * calls CreateMasterListFile or CreateMasterListFileOW according to the selected radio button, and
 * reloads afterwards. The import options are protected fields so subclasses can read them.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DORLENIA
{
	/// <summary>
	/// マスタ（byomei.dat／kensa.dat／yakuzai.dat）の表示とCSVからの取込の共通画面
	/// FormSyobyo（傷病名）、FormKensa（検査）、FormYakuzai（薬剤）が継承し、
	/// 見出しの文言と、マスタのCreate～List／Create～ListFile（新規作成）／Create～ListFileOW（追加・上書き）の呼出しだけを書く。
	/// datのバックアップとキャンセル時の復帰は呼出し元（FormMain）が行う。
	/// </summary>
	public class FormMaster : System.Windows.Forms.Form
	{
		public FormMaster()
		{
			InitializeComponent();
		}

		/// <summary>
		/// datを読み込む（マスタのCreate～List）
		/// </summary>
		protected virtual void CreateMasterList()
		{
		}

		/// <summary>
		/// 読み込んだマスタの一覧（マスタのlist）
		/// </summary>
		protected virtual ArrayList GetMasterList()
		{
			// Without an override the list is empty, so ShowList shows no rows and a count of 0.
			return new ArrayList();
		}

		/// <summary>
		/// マスタの1件を一覧の1行にする
		/// </summary>
		protected virtual ListViewItem CreateListItem(object data)
		{
			return new ListViewItem();
		}

		/// <summary>
		/// CSVファイルから新規作成（マスタのCreate～ListFile）
		/// </summary>
		protected virtual void CreateMasterListFile()
		{
		}

		/// <summary>
		/// CSVファイルを今のマスタに追加・上書き（マスタのCreate～ListFileOW）
		/// </summary>
		protected virtual void CreateMasterListFileOW()
		{
		}

		/// <summary>
		/// 画面表示時にdatを読み込んで一覧に表示する（継承先のLoadから呼ぶ）
		/// メッセージの「～マスタ」は画面のタイトル
		/// </summary>
		protected void ReadMaster()
		{
			try {
				// Loading must come first, since ShowList only reads what GetMasterList returns.
				CreateMasterList();
				ShowList();
			}

			catch(Exception ex) {
				MessageBox.Show(this.Text + "の読み込みに失敗しました。\r\n" + ex.Message, this.Text);
			}
		}

		/// <summary>
		/// マスタの内容を一覧に表示
		/// </summary>
		private void ShowList()
		{
			ArrayList list = GetMasterList();
			// BeginUpdate and EndUpdate hold off redrawing while all rows are cleared and
			// re-added.
			listView1.BeginUpdate();
			listView1.Items.Clear();
			for (int i = 0; i < list.Count; i++)
			{
				listView1.Items.Add(CreateListItem(list[i]));
			}
			listView1.EndUpdate();
			// The count comes from the master list, not from the ListView.
			label1.Text = "件数：" + list.Count.ToString();
		}

		/// <summary>
		/// 「参照」ボタン　取込むCSVファイルを選ぶ
		/// </summary>
		protected void button1_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "CSVファイル(*.csv;*.txt)|*.csv;*.txt|すべてのファイル(*.*)|*.*";
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				textBox1.Text = ofd.FileName;
			}
			// The dialog is disposed whether or not a file was chosen; textBox1 changes only when
			// OK is pressed.
			ofd.Dispose();
		}

		/// <summary>
		/// 「取込」ボタン　CSVファイルをdatに取込む（列番号は1から）
		/// </summary>
		protected void button2_Click(object sender, EventArgs e)
		{
			try {
				// textBox1 can also be typed into by hand, so the path is checked before any
				// import method runs.
				if (System.IO.File.Exists(textBox1.Text) == false)
				{
					MessageBox.Show("取込むファイルが見つかりません。", this.Text);
					return;
				}
				if (radioButton1.Checked)
				{
					//新規作成（今のマスタを置き換える）
					CreateMasterListFile();
				}
				else
				{
					//今のマスタに追加・上書き
					CreateMasterListFileOW();
				}
				//書き出したdatを読み直して表示
				CreateMasterList();
				ShowList();
			}

			catch(Exception ex) {
				MessageBox.Show(this.Text + "の取込に失敗しました。\r\n" + ex.Message, this.Text);
			}
		}

		/// <summary>
		/// 追加・上書きの時だけ照合方法を選べる
		/// </summary>
		protected virtual void radioButton2_CheckedChanged(object sender, EventArgs e)
		{
			// Both checkboxes start disabled in the designer, which matches radioButton1 being
			// checked by default.
			checkBox5.Enabled = radioButton2.Checked;
			checkBox6.Enabled = radioButton2.Checked;
		}

		/// <summary>
		/// 「OK」ボタン
		/// </summary>
		protected void buttonOK_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// 「キャンセル」ボタン（datは呼出し元が元に戻す）
		/// </summary>
		protected void buttonCancel_Click(object sender, EventArgs e)
		{
			// Setting DialogResult before Close lets the caller tell OK from Cancel.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// The three column spinners start at 1, 2 and 3 and cannot go below 1. checkBox1 to
		/// checkBox3 start checked, the column headers get no text here, and Enter and Esc press OK
		/// and Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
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
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			this.button2 = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3});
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
			this.columnHeader1.Width = 300;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Width = 120;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Width = 100;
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
			this.groupBox1.Controls.Add(this.checkBox4);
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.checkBox5);
			this.groupBox1.Controls.Add(this.checkBox6);
			this.groupBox1.Controls.Add(this.button2);
			this.groupBox1.Location = new System.Drawing.Point(12, 288);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(560, 150);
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
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(100, 48);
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
			this.checkBox2.Location = new System.Drawing.Point(170, 50);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(96, 16);
			this.checkBox2.TabIndex = 5;
			this.checkBox2.UseVisualStyleBackColor = true;
			// 
			// numericUpDown2
			// 
			this.numericUpDown2.Location = new System.Drawing.Point(280, 48);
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
			this.checkBox3.Location = new System.Drawing.Point(350, 50);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(66, 16);
			this.checkBox3.TabIndex = 7;
			this.checkBox3.UseVisualStyleBackColor = true;
			// 
			// numericUpDown3
			// 
			this.numericUpDown3.Location = new System.Drawing.Point(430, 48);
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
			// checkBox4
			// 
			this.checkBox4.AutoSize = true;
			this.checkBox4.Location = new System.Drawing.Point(12, 76);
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
			this.radioButton1.Location = new System.Drawing.Point(12, 100);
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
			this.radioButton2.Location = new System.Drawing.Point(12, 122);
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
			this.checkBox5.Location = new System.Drawing.Point(120, 122);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Size = new System.Drawing.Size(160, 16);
			this.checkBox5.TabIndex = 12;
			this.checkBox5.UseVisualStyleBackColor = true;
			// 
			// checkBox6
			// 
			this.checkBox6.AutoSize = true;
			this.checkBox6.Enabled = false;
			this.checkBox6.Location = new System.Drawing.Point(315, 122);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.Size = new System.Drawing.Size(150, 16);
			this.checkBox6.TabIndex = 13;
			this.checkBox6.UseVisualStyleBackColor = true;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(470, 94);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(80, 28);
			this.button2.TabIndex = 14;
			this.button2.Text = "取込";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(411, 446);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 28);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(492, 446);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 28);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FormMaster
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(584, 481);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMaster";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		protected System.Windows.Forms.ListView listView1;
		protected System.Windows.Forms.ColumnHeader columnHeader1;
		protected System.Windows.Forms.ColumnHeader columnHeader2;
		protected System.Windows.Forms.ColumnHeader columnHeader3;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.GroupBox groupBox1;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.TextBox textBox1;
		protected System.Windows.Forms.Button button1;
		protected System.Windows.Forms.CheckBox checkBox1;
		protected System.Windows.Forms.NumericUpDown numericUpDown1;
		protected System.Windows.Forms.CheckBox checkBox2;
		protected System.Windows.Forms.NumericUpDown numericUpDown2;
		protected System.Windows.Forms.CheckBox checkBox3;
		protected System.Windows.Forms.NumericUpDown numericUpDown3;
		protected System.Windows.Forms.CheckBox checkBox4;
		protected System.Windows.Forms.RadioButton radioButton1;
		protected System.Windows.Forms.RadioButton radioButton2;
		protected System.Windows.Forms.CheckBox checkBox5;
		protected System.Windows.Forms.CheckBox checkBox6;
		protected System.Windows.Forms.Button button2;
		protected System.Windows.Forms.Button buttonOK;
		protected System.Windows.Forms.Button buttonCancel;
	}
}
