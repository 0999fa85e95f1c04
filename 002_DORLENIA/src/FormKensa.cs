/*
 * Specializes the FormMaster list-and-import screen for the test master. Its overrides hand list
 * building, import and row display to one KensaMaster instance. It also adds a JLAC10 list column,
 * a JLAC10 column choice and a JLAC10 match option.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DORLENIA
{
	/// <summary>
	/// 検査マスタ（kensa.dat）の表示とCSVからの取込
	/// 取込はKensaMasterのCreateKensaListFile（新規作成）／CreateKensaListFileOW（追加・上書き）で行う。
	/// 画面と取込の手順はFormMaster。JLAC10の列と照合を足す。kensa.datのバックアップとキャンセル時の復帰は呼出し元（FormMain）が行う。
	/// </summary>
	public class FormKensa : FormMaster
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
			ReadMaster();
		}

		protected override void CreateMasterList()
		{
			km.CreateKensaList();
		}

		protected override ArrayList GetMasterList()
		{
			return km.list;
		}

		protected override ListViewItem CreateListItem(object data)
		{
			// Each entry must be a KensaMasterData or the cast throws. The subitem order matches
			// the headers: name, code, receipt code, JLAC10.
			KensaMasterData kdata = (KensaMasterData)data;
			ListViewItem item = new ListViewItem(kdata.Name);
			item.SubItems.Add(kdata.Code);
			item.SubItems.Add(kdata.ReceCode);
			item.SubItems.Add(kdata.JLAC);
			return item;
		}

		protected override void CreateMasterListFile()
		{
			// The spin boxes hold 1-based column numbers, while the import takes 0-based indexes.
			// The JLAC10 default of 4 becomes index 3, and numericUpDown4's minimum of 1 keeps its
			// index at 0 or more.
			km.CreateKensaListFile(textBox1.Text,
				checkBox1.Checked, (int)numericUpDown1.Value - 1,
				checkBox2.Checked, (int)numericUpDown2.Value - 1,
				checkBox3.Checked, (int)numericUpDown3.Value - 1,
				checkBox7.Checked, (int)numericUpDown4.Value - 1,
				checkBox4.Checked);
		}

		protected override void CreateMasterListFileOW()
		{
			km.CreateKensaListFileOW(textBox1.Text,
				checkBox1.Checked, (int)numericUpDown1.Value - 1,
				checkBox2.Checked, (int)numericUpDown2.Value - 1,
				checkBox3.Checked, (int)numericUpDown3.Value - 1,
				checkBox7.Checked, (int)numericUpDown4.Value - 1,
				checkBox4.Checked, checkBox5.Checked, checkBox6.Checked, checkBox8.Checked);
		}

		/// <summary>
		/// 追加・上書きの時だけ照合方法を選べる（JLAC10も）
		/// </summary>
		protected override void radioButton2_CheckedChanged(object sender, EventArgs e)
		{
			base.radioButton2_CheckedChanged(sender, e);
			// The base handler runs first. checkBox8 starts disabled and is enabled only while
			// radioButton2 is checked.
			checkBox8.Enabled = radioButton2.Checked;
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.checkBox7 = new System.Windows.Forms.CheckBox();
			this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
			this.checkBox8 = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader4});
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
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "JLAC10";
			this.columnHeader4.Width = 120;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBox7);
			this.groupBox1.Controls.Add(this.numericUpDown4);
			this.groupBox1.Controls.Add(this.checkBox8);
			this.groupBox1.Controls.SetChildIndex(this.checkBox7, 9);
			this.groupBox1.Controls.SetChildIndex(this.numericUpDown4, 10);
			this.groupBox1.Controls.SetChildIndex(this.checkBox8, 16);
			this.groupBox1.Size = new System.Drawing.Size(560, 200);
			// 
			// checkBox1
			// 
			this.checkBox1.Text = "検査名 列";
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(142, 48);
			// 
			// checkBox2
			// 
			this.checkBox2.Location = new System.Drawing.Point(220, 50);
			this.checkBox2.Text = "検査コード 列";
			// 
			// numericUpDown2
			// 
			this.numericUpDown2.Location = new System.Drawing.Point(350, 48);
			// 
			// checkBox3
			// 
			this.checkBox3.Location = new System.Drawing.Point(12, 76);
			this.checkBox3.Text = "レセプトコード 列";
			// 
			// numericUpDown3
			// 
			this.numericUpDown3.Location = new System.Drawing.Point(142, 74);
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
			this.checkBox4.Location = new System.Drawing.Point(12, 102);
			// 
			// radioButton1
			// 
			this.radioButton1.Location = new System.Drawing.Point(12, 126);
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(12, 148);
			// 
			// checkBox5
			// 
			this.checkBox5.Location = new System.Drawing.Point(30, 172);
			this.checkBox5.Size = new System.Drawing.Size(140, 16);
			this.checkBox5.Text = "検査コードが同じなら上書き";
			// 
			// checkBox6
			// 
			this.checkBox6.Location = new System.Drawing.Point(190, 172);
			this.checkBox6.Size = new System.Drawing.Size(160, 16);
			this.checkBox6.Text = "レセプトコードが同じなら上書き";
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
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(411, 498);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(492, 498);
			// 
			// FormKensa
			// 
			this.ClientSize = new System.Drawing.Size(584, 536);
			this.Name = "FormKensa";
			this.Text = "検査マスタ";
			this.Load += new System.EventHandler(this.FormKensa_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.CheckBox checkBox7;
		private System.Windows.Forms.NumericUpDown numericUpDown4;
		private System.Windows.Forms.CheckBox checkBox8;
	}
}
