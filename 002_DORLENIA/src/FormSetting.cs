/*
 * Shows the output, FTP transfer and automatic-output settings from a SetDoc instance in three
 * tabs, and writes them back when OK is pressed. The Load handler copies sd.appSettings into the
 * controls, and buttonOK_Click copies the controls back and calls Save. Integer flags become
 * checkboxes, and code strings become combo indexes, then the reverse on save. The form closes
 * with DialogResult.OK only after Save succeeds, and Cancel closes it without touching sd.
 */
using System;
using System.Windows.Forms;

namespace DORLENIA
{
	/// <summary>
	/// 出力先フォルダ設定
	/// DORLENIAの設定（出力先、文字コード、患者IDの桁揃え、FTP、自動出力）を編集し、OKで保存する。
	/// 保存後の読み直しは呼出し元（FormMain）がsetdoc.ReLoad()で行う。
	/// </summary>
	public class FormSetting : System.Windows.Forms.Form
	{
		/// <summary>
		/// 設定
		/// </summary>
		private SetDoc sd;

		/// <summary>
		/// InitializeComponent builds the controls first. The fields are filled later, when the
		/// Load event fires, so sd must be assigned here before the form is shown.
		/// </summary>
		public FormSetting()
		{
			InitializeComponent();
			sd = new SetDoc();
		}

		/// <summary>
		/// 画面表示時に今の設定を表示する
		/// </summary>
		private void FormSetting_Load(object sender, EventArgs e)
		{
			//出力
			textBox1.Text = sd.appSettings.OutFolder;
			// A flag checks its box only when it equals 1, so any other stored value shows
			// unchecked and is saved back as 0.
			checkBox1.Checked = (sd.appSettings.isSubFolder == 1);
			checkBox2.Checked = (sd.appSettings.isSSMIX2Folder == 1);
			checkBox3.Checked = (sd.appSettings.isTransaction == 1);
			textBox2.Text = sd.appSettings.HospID;
			textBox3.Text = sd.appSettings.SinryoKa;
			//文字コード utf8 / sjis / それ以外はISO-2022-JP
			if (sd.appSettings.Encode == "utf8")
				comboBox1.SelectedIndex = 0;
			else if (sd.appSettings.Encode == "sjis")
				comboBox1.SelectedIndex = 1;
			else
				comboBox1.SelectedIndex = 2;
			checkBox4.Checked = (sd.appSettings.BOM == 1);
			//改行コード crlf / cr / それ以外はLF
			if (sd.appSettings.Kaigyo == "crlf")
				comboBox2.SelectedIndex = 0;
			else if (sd.appSettings.Kaigyo == "cr")
				comboBox2.SelectedIndex = 1;
			else
				comboBox2.SelectedIndex = 2;
			checkBox5.Checked = (sd.appSettings.fscr == 1);
			//患者IDの0付与
			checkBox6.Checked = (sd.appSettings.isZero == 1);
			// NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum
			// (1–20 here). An out-of-range Keta such as 0 or 25 leaves the designer default 1 in
			// place, and OK then saves 1.
			if (sd.appSettings.Keta >= numericUpDown1.Minimum && sd.appSettings.Keta <= numericUpDown1.Maximum)
				numericUpDown1.Value = sd.appSettings.Keta;
			// MaxLength on textBox4 only limits typing, so a longer stored value is shown whole
			// and saved back unchanged unless it is edited.
			textBox4.Text = sd.appSettings.Zeroume;
			// A stored 0 selects the first item and any other value selects the second. Because OK
			// saves the index, a stored 5 comes back as 1.
			comboBox3.SelectedIndex = (sd.appSettings.ZeroPlace == 0) ? 0 : 1;
			checkBox7.Checked = (sd.appSettings.allergy == 1);
			checkBox8.Checked = (sd.appSettings.isQuarivo == 1);

			//FTP
			checkBox9.Checked = (sd.appSettings.isFTP == 1);
			textBox5.Text = sd.appSettings.FTPHost;
			textBox6.Text = sd.appSettings.FTPPort;
			textBox7.Text = sd.appSettings.FTPUser;
			textBox8.Text = sd.appSettings.FTPPass;
			textBox9.Text = sd.appSettings.FTPRoot;
			checkBox10.Checked = (sd.appSettings.isBinary == 1);
			checkBox11.Checked = (sd.appSettings.isPassiv == 1);
			checkBox12.Checked = (sd.appSettings.isBackup == 1);
			textBox10.Text = sd.appSettings.BackupFolder;

			//自動出力 0:一定間隔 1:指定時刻
			radioButton1.Checked = (sd.appSettings.AutoMode == 0);
			// With AutoMode neither 0 nor 1, both radios end up unchecked, overriding the designer
			// default. OK then saves 0, since only radioButton2 is read.
			radioButton2.Checked = (sd.appSettings.AutoMode == 1);
			// Same range guard as Keta, with bounds 1–1440. Out-of-range values keep the default
			// 1.
			if (sd.appSettings.UpTime >= numericUpDown2.Minimum && sd.appSettings.UpTime <= numericUpDown2.Maximum)
				numericUpDown2.Value = sd.appSettings.UpTime;
			textBox11.Text = sd.appSettings.UpHour1;
			textBox12.Text = sd.appSettings.UpMin1;
			textBox13.Text = sd.appSettings.UpHour2;
			textBox14.Text = sd.appSettings.UpMin2;
			textBox15.Text = sd.appSettings.UpHour3;
			textBox16.Text = sd.appSettings.UpMin3;
		}

		/// <summary>
		/// 時刻の入力値を"H:m"の比較に合わせて前0なしにする（空欄はそのまま）
		/// </summary>
		private string GetTimeStr(string sValue)
		{
			int iValue;
			// Trimming and parsing as an integer drops leading zeros: "07" becomes "7" and " 9"
			// becomes "9". Non-numeric text such as "ab" returns "", the same as a blank box.
			if (int.TryParse(sValue.Trim(), out iValue))
				return iValue.ToString();
			return "";
		}

		/// <summary>
		/// 「参照」ボタン　出力先フォルダ
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			// The dialog opens at the path already typed. The text box changes only when the user
			// confirms with OK.
			fbd.SelectedPath = textBox1.Text;
			if (fbd.ShowDialog() == DialogResult.OK)
			{
				textBox1.Text = fbd.SelectedPath;
			}
			fbd.Dispose();
		}

		/// <summary>
		/// 「参照」ボタン　バックアップ先フォルダ
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			// Same pattern as button1_Click, applied to the backup folder box.
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.SelectedPath = textBox10.Text;
			if (fbd.ShowDialog() == DialogResult.OK)
			{
				textBox10.Text = fbd.SelectedPath;
			}
			fbd.Dispose();
		}

		/// <summary>
		/// 「OK」ボタン　画面の内容を設定ファイルに保存する
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// All assignments and Save sit inside one try, so an error in any of them is reported
			// by the catch below instead of closing the form.
			try {
				//出力
				sd.appSettings.OutFolder = textBox1.Text;
				sd.appSettings.isSubFolder = checkBox1.Checked ? 1 : 0;
				sd.appSettings.isSSMIX2Folder = checkBox2.Checked ? 1 : 0;
				sd.appSettings.isTransaction = checkBox3.Checked ? 1 : 0;
				sd.appSettings.HospID = textBox2.Text;
				sd.appSettings.SinryoKa = textBox3.Text;
				// The array order must match comboBox1's items. Index 2 saves "jis", which Load
				// maps back to index 2 through its else branch, so any unrecognised stored code is
				// rewritten as "jis".
				string[] sEncode = { "utf8", "sjis", "jis" };
				sd.appSettings.Encode = sEncode[comboBox1.SelectedIndex];
				sd.appSettings.BOM = checkBox4.Checked ? 1 : 0;
				// Order matches comboBox2's items. An unrecognised stored value shows as LF and is
				// saved as "lf".
				string[] sKaigyo = { "crlf", "cr", "lf" };
				sd.appSettings.Kaigyo = sKaigyo[comboBox2.SelectedIndex];
				sd.appSettings.fscr = checkBox5.Checked ? 1 : 0;
				sd.appSettings.isZero = checkBox6.Checked ? 1 : 0;
				sd.appSettings.Keta = (int)numericUpDown1.Value;
				sd.appSettings.Zeroume = textBox4.Text;
				sd.appSettings.ZeroPlace = comboBox3.SelectedIndex;
				sd.appSettings.allergy = checkBox7.Checked ? 1 : 0;
				sd.appSettings.isQuarivo = checkBox8.Checked ? 1 : 0;

				//FTP
				sd.appSettings.isFTP = checkBox9.Checked ? 1 : 0;
				sd.appSettings.FTPHost = textBox5.Text;
				sd.appSettings.FTPPort = textBox6.Text;
				sd.appSettings.FTPUser = textBox7.Text;
				sd.appSettings.FTPPass = textBox8.Text;
				sd.appSettings.FTPRoot = textBox9.Text;
				sd.appSettings.isBinary = checkBox10.Checked ? 1 : 0;
				sd.appSettings.isPassiv = checkBox11.Checked ? 1 : 0;
				sd.appSettings.isBackup = checkBox12.Checked ? 1 : 0;
				sd.appSettings.BackupFolder = textBox10.Text;

				//自動出力
				sd.appSettings.AutoMode = radioButton2.Checked ? 1 : 0;
				sd.appSettings.UpTime = (int)numericUpDown2.Value;
				// Each hour and minute box is normalised separately, so "08" and "05" are saved as
				// "8" and "5".
				sd.appSettings.UpHour1 = GetTimeStr(textBox11.Text);
				sd.appSettings.UpMin1 = GetTimeStr(textBox12.Text);
				sd.appSettings.UpHour2 = GetTimeStr(textBox13.Text);
				sd.appSettings.UpMin2 = GetTimeStr(textBox14.Text);
				sd.appSettings.UpHour3 = GetTimeStr(textBox15.Text);
				sd.appSettings.UpMin3 = GetTimeStr(textBox16.Text);

				// Save is the only place the edited values are persisted. Before this call, only
				// the in-memory sd.appSettings has changed.
				sd.Save();
			}

			catch(Exception ex) {
				// Returning here leaves the dialog open with no DialogResult set. A later OK
				// reassigns every field from the controls and calls Save again.
				MessageBox.Show("設定の保存に失敗しました。\r\n" + ex.Message, this.Text);
				return;
			}

			// DialogResult is set only after Save returns, so the caller's ShowDialog sees OK only
			// when the file was written.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// 「キャンセル」ボタン　保存せずに閉じる
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Nothing is assigned to sd here, so any edits are discarded.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// Designer layout code. The NumericUpDown Minimum and Maximum set here are the bounds the
		/// Load handler checks. AcceptButton and CancelButton map Enter and Esc to the OK and
		/// Cancel handlers, and the Load handler is wired near the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.comboBox3 = new System.Windows.Forms.ComboBox();
			this.checkBox7 = new System.Windows.Forms.CheckBox();
			this.checkBox8 = new System.Windows.Forms.CheckBox();
			this.checkBox9 = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this.textBox5 = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.textBox6 = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.textBox7 = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.textBox8 = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.textBox9 = new System.Windows.Forms.TextBox();
			this.checkBox10 = new System.Windows.Forms.CheckBox();
			this.checkBox11 = new System.Windows.Forms.CheckBox();
			this.checkBox12 = new System.Windows.Forms.CheckBox();
			this.label13 = new System.Windows.Forms.Label();
			this.textBox10 = new System.Windows.Forms.TextBox();
			this.button2 = new System.Windows.Forms.Button();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.label14 = new System.Windows.Forms.Label();
			this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
			this.label15 = new System.Windows.Forms.Label();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.label16 = new System.Windows.Forms.Label();
			this.textBox11 = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.textBox12 = new System.Windows.Forms.TextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.textBox13 = new System.Windows.Forms.TextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.textBox14 = new System.Windows.Forms.TextBox();
			this.label23 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.textBox15 = new System.Windows.Forms.TextBox();
			this.label21 = new System.Windows.Forms.Label();
			this.textBox16 = new System.Windows.Forms.TextBox();
			this.label24 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Location = new System.Drawing.Point(12, 12);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Size = new System.Drawing.Size(470, 330);
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.textBox1);
			this.tabPage1.Controls.Add(this.button1);
			this.tabPage1.Controls.Add(this.checkBox1);
			this.tabPage1.Controls.Add(this.checkBox2);
			this.tabPage1.Controls.Add(this.checkBox3);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.textBox2);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.textBox3);
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Controls.Add(this.comboBox1);
			this.tabPage1.Controls.Add(this.checkBox4);
			this.tabPage1.Controls.Add(this.label5);
			this.tabPage1.Controls.Add(this.comboBox2);
			this.tabPage1.Controls.Add(this.checkBox5);
			this.tabPage1.Controls.Add(this.checkBox6);
			this.tabPage1.Controls.Add(this.label6);
			this.tabPage1.Controls.Add(this.numericUpDown1);
			this.tabPage1.Controls.Add(this.label7);
			this.tabPage1.Controls.Add(this.textBox4);
			this.tabPage1.Controls.Add(this.comboBox3);
			this.tabPage1.Controls.Add(this.checkBox7);
			this.tabPage1.Controls.Add(this.checkBox8);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(462, 304);
			this.tabPage1.Text = "出力";
			this.tabPage1.UseVisualStyleBackColor = true;
			this.tabPage1.TabIndex = 0;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.checkBox9);
			this.tabPage2.Controls.Add(this.label8);
			this.tabPage2.Controls.Add(this.textBox5);
			this.tabPage2.Controls.Add(this.label9);
			this.tabPage2.Controls.Add(this.textBox6);
			this.tabPage2.Controls.Add(this.label10);
			this.tabPage2.Controls.Add(this.textBox7);
			this.tabPage2.Controls.Add(this.label11);
			this.tabPage2.Controls.Add(this.textBox8);
			this.tabPage2.Controls.Add(this.label12);
			this.tabPage2.Controls.Add(this.textBox9);
			this.tabPage2.Controls.Add(this.checkBox10);
			this.tabPage2.Controls.Add(this.checkBox11);
			this.tabPage2.Controls.Add(this.checkBox12);
			this.tabPage2.Controls.Add(this.label13);
			this.tabPage2.Controls.Add(this.textBox10);
			this.tabPage2.Controls.Add(this.button2);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(462, 304);
			this.tabPage2.Text = "FTP転送";
			this.tabPage2.UseVisualStyleBackColor = true;
			this.tabPage2.TabIndex = 1;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.radioButton1);
			this.tabPage3.Controls.Add(this.label14);
			this.tabPage3.Controls.Add(this.numericUpDown2);
			this.tabPage3.Controls.Add(this.label15);
			this.tabPage3.Controls.Add(this.radioButton2);
			this.tabPage3.Controls.Add(this.label16);
			this.tabPage3.Controls.Add(this.textBox11);
			this.tabPage3.Controls.Add(this.label19);
			this.tabPage3.Controls.Add(this.textBox12);
			this.tabPage3.Controls.Add(this.label22);
			this.tabPage3.Controls.Add(this.label17);
			this.tabPage3.Controls.Add(this.textBox13);
			this.tabPage3.Controls.Add(this.label20);
			this.tabPage3.Controls.Add(this.textBox14);
			this.tabPage3.Controls.Add(this.label23);
			this.tabPage3.Controls.Add(this.label18);
			this.tabPage3.Controls.Add(this.textBox15);
			this.tabPage3.Controls.Add(this.label21);
			this.tabPage3.Controls.Add(this.textBox16);
			this.tabPage3.Controls.Add(this.label24);
			this.tabPage3.Controls.Add(this.label25);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(462, 304);
			this.tabPage3.Text = "自動出力";
			this.tabPage3.UseVisualStyleBackColor = true;
			this.tabPage3.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 15);
			this.label1.Name = "label1";
			this.label1.Text = "出力先フォルダ";
			this.label1.TabIndex = 0;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(110, 12);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(260, 19);
			this.textBox1.TabIndex = 1;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(376, 10);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 28);
			this.button1.Text = "参照...";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			this.button1.TabIndex = 2;
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(110, 40);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Text = "日付ごとのフォルダに出力する";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.TabIndex = 3;
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new System.Drawing.Point(110, 62);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Text = "SS-MIX2標準ストレージのフォルダ構成で出力する";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.TabIndex = 4;
			// 
			// checkBox3
			// 
			this.checkBox3.AutoSize = true;
			this.checkBox3.Location = new System.Drawing.Point(110, 84);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Text = "トランザクションファイルで出力する";
			this.checkBox3.UseVisualStyleBackColor = true;
			this.checkBox3.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 113);
			this.label2.Name = "label2";
			this.label2.Text = "病院ID";
			this.label2.TabIndex = 6;
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(110, 110);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(100, 19);
			this.textBox2.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(230, 113);
			this.label3.Name = "label3";
			this.label3.Text = "診療科";
			this.label3.TabIndex = 8;
			// 
			// textBox3
			// 
			this.textBox3.Location = new System.Drawing.Point(290, 110);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(100, 19);
			this.textBox3.TabIndex = 9;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(10, 143);
			this.label4.Name = "label4";
			this.label4.Text = "文字コード";
			this.label4.TabIndex = 10;
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Location = new System.Drawing.Point(110, 140);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(110, 20);
			this.comboBox1.Items.AddRange(new object[] {"UTF-8", "Shift_JIS", "ISO-2022-JP"});
			this.comboBox1.TabIndex = 11;
			// 
			// checkBox4
			// 
			this.checkBox4.AutoSize = true;
			this.checkBox4.Location = new System.Drawing.Point(240, 142);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Text = "BOMを付けない（UTF-8）";
			this.checkBox4.UseVisualStyleBackColor = true;
			this.checkBox4.TabIndex = 12;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(10, 173);
			this.label5.Name = "label5";
			this.label5.Text = "改行コード";
			this.label5.TabIndex = 13;
			// 
			// comboBox2
			// 
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.Location = new System.Drawing.Point(110, 170);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(110, 20);
			this.comboBox2.Items.AddRange(new object[] {"CR+LF", "CR", "LF"});
			this.comboBox2.TabIndex = 14;
			// 
			// checkBox5
			// 
			this.checkBox5.AutoSize = true;
			this.checkBox5.Location = new System.Drawing.Point(240, 172);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Text = "ファイルの最後にFS+CRを付ける";
			this.checkBox5.UseVisualStyleBackColor = true;
			this.checkBox5.TabIndex = 15;
			// 
			// checkBox6
			// 
			this.checkBox6.AutoSize = true;
			this.checkBox6.Location = new System.Drawing.Point(10, 202);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.Text = "患者IDの桁を揃える";
			this.checkBox6.UseVisualStyleBackColor = true;
			this.checkBox6.TabIndex = 16;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(150, 203);
			this.label6.Name = "label6";
			this.label6.Text = "桁数";
			this.label6.TabIndex = 17;
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(185, 200);
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(45, 19);
			this.numericUpDown1.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDown1.Maximum = new decimal(new int[] {20, 0, 0, 0});
			this.numericUpDown1.TabIndex = 18;
			this.numericUpDown1.Value = new decimal(new int[] {1, 0, 0, 0});
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(240, 203);
			this.label7.Name = "label7";
			this.label7.Text = "埋める文字";
			this.label7.TabIndex = 19;
			// 
			// textBox4
			// 
			this.textBox4.Location = new System.Drawing.Point(305, 200);
			this.textBox4.Name = "textBox4";
			this.textBox4.Size = new System.Drawing.Size(25, 19);
			this.textBox4.MaxLength = 1;
			this.textBox4.TabIndex = 20;
			// 
			// comboBox3
			// 
			this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox3.Location = new System.Drawing.Point(340, 200);
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.Size = new System.Drawing.Size(80, 20);
			this.comboBox3.Items.AddRange(new object[] {"左に付ける", "右に付ける"});
			this.comboBox3.TabIndex = 21;
			// 
			// checkBox7
			// 
			this.checkBox7.AutoSize = true;
			this.checkBox7.Location = new System.Drawing.Point(10, 232);
			this.checkBox7.Name = "checkBox7";
			this.checkBox7.Text = "アレルギーを薬剤アレルギー(DA)として出力する";
			this.checkBox7.UseVisualStyleBackColor = true;
			this.checkBox7.TabIndex = 22;
			// 
			// checkBox8
			// 
			this.checkBox8.AutoSize = true;
			this.checkBox8.Location = new System.Drawing.Point(10, 256);
			this.checkBox8.Name = "checkBox8";
			this.checkBox8.Text = "SS-MIX2のバージョンをMSHに出力しない（Quarivo形式）";
			this.checkBox8.UseVisualStyleBackColor = true;
			this.checkBox8.TabIndex = 23;
			// 
			// checkBox9
			// 
			this.checkBox9.AutoSize = true;
			this.checkBox9.Location = new System.Drawing.Point(10, 12);
			this.checkBox9.Name = "checkBox9";
			this.checkBox9.Text = "FTPでファイルを転送する";
			this.checkBox9.UseVisualStyleBackColor = true;
			this.checkBox9.TabIndex = 0;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(10, 43);
			this.label8.Name = "label8";
			this.label8.Text = "FTPホスト";
			this.label8.TabIndex = 1;
			// 
			// textBox5
			// 
			this.textBox5.Location = new System.Drawing.Point(110, 40);
			this.textBox5.Name = "textBox5";
			this.textBox5.Size = new System.Drawing.Size(200, 19);
			this.textBox5.TabIndex = 2;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(320, 43);
			this.label9.Name = "label9";
			this.label9.Text = "ポート";
			this.label9.TabIndex = 3;
			// 
			// textBox6
			// 
			this.textBox6.Location = new System.Drawing.Point(370, 40);
			this.textBox6.Name = "textBox6";
			this.textBox6.Size = new System.Drawing.Size(60, 19);
			this.textBox6.TabIndex = 4;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(10, 73);
			this.label10.Name = "label10";
			this.label10.Text = "ユーザー";
			this.label10.TabIndex = 5;
			// 
			// textBox7
			// 
			this.textBox7.Location = new System.Drawing.Point(110, 70);
			this.textBox7.Name = "textBox7";
			this.textBox7.Size = new System.Drawing.Size(200, 19);
			this.textBox7.TabIndex = 6;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(10, 103);
			this.label11.Name = "label11";
			this.label11.Text = "パスワード";
			this.label11.TabIndex = 7;
			// 
			// textBox8
			// 
			this.textBox8.Location = new System.Drawing.Point(110, 100);
			this.textBox8.Name = "textBox8";
			this.textBox8.Size = new System.Drawing.Size(200, 19);
			this.textBox8.PasswordChar = '*';
			this.textBox8.TabIndex = 8;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(10, 133);
			this.label12.Name = "label12";
			this.label12.Text = "ルートフォルダ";
			this.label12.TabIndex = 9;
			// 
			// textBox9
			// 
			this.textBox9.Location = new System.Drawing.Point(110, 130);
			this.textBox9.Name = "textBox9";
			this.textBox9.Size = new System.Drawing.Size(200, 19);
			this.textBox9.TabIndex = 10;
			// 
			// checkBox10
			// 
			this.checkBox10.AutoSize = true;
			this.checkBox10.Location = new System.Drawing.Point(110, 160);
			this.checkBox10.Name = "checkBox10";
			this.checkBox10.Text = "バイナリモードで転送する";
			this.checkBox10.UseVisualStyleBackColor = true;
			this.checkBox10.TabIndex = 11;
			// 
			// checkBox11
			// 
			this.checkBox11.AutoSize = true;
			this.checkBox11.Location = new System.Drawing.Point(110, 184);
			this.checkBox11.Name = "checkBox11";
			this.checkBox11.Text = "パッシブモードで転送する";
			this.checkBox11.UseVisualStyleBackColor = true;
			this.checkBox11.TabIndex = 12;
			// 
			// checkBox12
			// 
			this.checkBox12.AutoSize = true;
			this.checkBox12.Location = new System.Drawing.Point(10, 214);
			this.checkBox12.Name = "checkBox12";
			this.checkBox12.Text = "転送するファイルをバックアップする";
			this.checkBox12.UseVisualStyleBackColor = true;
			this.checkBox12.TabIndex = 13;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(10, 243);
			this.label13.Name = "label13";
			this.label13.Text = "バックアップ先";
			this.label13.TabIndex = 14;
			// 
			// textBox10
			// 
			this.textBox10.Location = new System.Drawing.Point(110, 240);
			this.textBox10.Name = "textBox10";
			this.textBox10.Size = new System.Drawing.Size(260, 19);
			this.textBox10.TabIndex = 15;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(376, 238);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(80, 28);
			this.button2.Text = "参照...";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			this.button2.TabIndex = 16;
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Location = new System.Drawing.Point(10, 15);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Text = "一定間隔で出力する";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.Checked = true;
			this.radioButton1.TabStop = true;
			this.radioButton1.TabIndex = 0;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(30, 43);
			this.label14.Name = "label14";
			this.label14.Text = "間隔";
			this.label14.TabIndex = 1;
			// 
			// numericUpDown2
			// 
			this.numericUpDown2.Location = new System.Drawing.Point(70, 40);
			this.numericUpDown2.Name = "numericUpDown2";
			this.numericUpDown2.Size = new System.Drawing.Size(60, 19);
			this.numericUpDown2.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDown2.Maximum = new decimal(new int[] {1440, 0, 0, 0});
			this.numericUpDown2.TabIndex = 2;
			this.numericUpDown2.Value = new decimal(new int[] {1, 0, 0, 0});
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(135, 43);
			this.label15.Name = "label15";
			this.label15.Text = "分ごと";
			this.label15.TabIndex = 3;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(10, 75);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Text = "指定した時刻に出力する";
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.TabIndex = 4;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(30, 106);
			this.label16.Name = "label16";
			this.label16.Text = "時刻1";
			this.label16.TabIndex = 5;
			// 
			// textBox11
			// 
			this.textBox11.Location = new System.Drawing.Point(80, 103);
			this.textBox11.Name = "textBox11";
			this.textBox11.Size = new System.Drawing.Size(35, 19);
			this.textBox11.MaxLength = 2;
			this.textBox11.TabIndex = 6;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(120, 106);
			this.label19.Name = "label19";
			this.label19.Text = "時";
			this.label19.TabIndex = 7;
			// 
			// textBox12
			// 
			this.textBox12.Location = new System.Drawing.Point(140, 103);
			this.textBox12.Name = "textBox12";
			this.textBox12.Size = new System.Drawing.Size(35, 19);
			this.textBox12.MaxLength = 2;
			this.textBox12.TabIndex = 8;
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(180, 106);
			this.label22.Name = "label22";
			this.label22.Text = "分";
			this.label22.TabIndex = 9;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(30, 136);
			this.label17.Name = "label17";
			this.label17.Text = "時刻2";
			this.label17.TabIndex = 10;
			// 
			// textBox13
			// 
			this.textBox13.Location = new System.Drawing.Point(80, 133);
			this.textBox13.Name = "textBox13";
			this.textBox13.Size = new System.Drawing.Size(35, 19);
			this.textBox13.MaxLength = 2;
			this.textBox13.TabIndex = 11;
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(120, 136);
			this.label20.Name = "label20";
			this.label20.Text = "時";
			this.label20.TabIndex = 12;
			// 
			// textBox14
			// 
			this.textBox14.Location = new System.Drawing.Point(140, 133);
			this.textBox14.Name = "textBox14";
			this.textBox14.Size = new System.Drawing.Size(35, 19);
			this.textBox14.MaxLength = 2;
			this.textBox14.TabIndex = 13;
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(180, 136);
			this.label23.Name = "label23";
			this.label23.Text = "分";
			this.label23.TabIndex = 14;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(30, 166);
			this.label18.Name = "label18";
			this.label18.Text = "時刻3";
			this.label18.TabIndex = 15;
			// 
			// textBox15
			// 
			this.textBox15.Location = new System.Drawing.Point(80, 163);
			this.textBox15.Name = "textBox15";
			this.textBox15.Size = new System.Drawing.Size(35, 19);
			this.textBox15.MaxLength = 2;
			this.textBox15.TabIndex = 16;
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(120, 166);
			this.label21.Name = "label21";
			this.label21.Text = "時";
			this.label21.TabIndex = 17;
			// 
			// textBox16
			// 
			this.textBox16.Location = new System.Drawing.Point(140, 163);
			this.textBox16.Name = "textBox16";
			this.textBox16.Size = new System.Drawing.Size(35, 19);
			this.textBox16.MaxLength = 2;
			this.textBox16.TabIndex = 18;
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(180, 166);
			this.label24.Name = "label24";
			this.label24.Text = "分";
			this.label24.TabIndex = 19;
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(30, 196);
			this.label25.Name = "label25";
			this.label25.Text = "（時刻は空欄にすると使いません）";
			this.label25.TabIndex = 20;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(326, 350);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 28);
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.TabIndex = 1;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(407, 350);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 28);
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			this.buttonCancel.TabIndex = 2;
			// 
			// FormSetting
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(494, 385);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSetting";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "出力先フォルダ設定";
			this.Load += new System.EventHandler(this.FormSetting_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Controls on tabPage1 hold output settings, those on tabPage2 hold FTP and backup
		/// settings, and those on tabPage3 hold automatic-output timing. The Load and OK handlers
		/// tie each control to one appSettings member.
		/// </summary>
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.CheckBox checkBox5;
		private System.Windows.Forms.CheckBox checkBox6;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.ComboBox comboBox3;
		private System.Windows.Forms.CheckBox checkBox7;
		private System.Windows.Forms.CheckBox checkBox8;
		private System.Windows.Forms.CheckBox checkBox9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox textBox5;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox textBox6;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox textBox7;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox textBox8;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox textBox9;
		private System.Windows.Forms.CheckBox checkBox10;
		private System.Windows.Forms.CheckBox checkBox11;
		private System.Windows.Forms.CheckBox checkBox12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox textBox10;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.NumericUpDown numericUpDown2;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox textBox11;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox textBox12;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox textBox13;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.TextBox textBox14;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox textBox15;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.TextBox textBox16;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
	}
}
