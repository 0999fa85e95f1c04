/*
 * Shows the disease-name master in the list and imports it from a CSV file by filling in
 * FormMaster's steps with calls on the one ByomeiMaster held in bm. The inherited ReadMaster runs
 * from the Load handler. Rows are built from ByomeiMasterData with name, code and ICD10. Both
 * import overrides read the CSV path from textBox1 and the column choices from the inherited check
 * boxes and spinners, passing each spinner less one.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DORLENIA
{
	/// <summary>
	/// 傷病名マスタ（byomei.dat）の表示とCSVからの取込
	/// 取込はByomeiMasterのCreateByomeiListFile（新規作成）／CreateByomeiListFileOW（追加・上書き）で行う。
	/// 画面と取込の手順はFormMaster。byomei.datのバックアップとキャンセル時の復帰は呼出し元（FormMain）が行う。
	/// </summary>
	public class FormSyobyo : FormMaster
	{
		/// <summary>
		/// 傷病名マスタ
		/// </summary>
		private ByomeiMaster bm;

		public FormSyobyo()
		{
			InitializeComponent();
			// bm is created before the Load event can fire, so the overrides reached through
			// ReadMaster find it already set.
			bm = new ByomeiMaster();
		}

		/// <summary>
		/// 画面表示時にbyomei.datを読み込んで一覧に表示する
		/// </summary>
		private void FormSyobyo_Load(object sender, EventArgs e)
		{
			ReadMaster();
		}

		protected override void CreateMasterList()
		{
			bm.CreateByomeiList();
		}

		protected override ArrayList GetMasterList()
		{
			return bm.list;
		}

		protected override ListViewItem CreateListItem(object data)
		{
			// data must be a ByomeiMasterData, or the cast throws InvalidCastException. The name
			// becomes the first cell, and code and ICD10 follow in the column-header order set
			// below.
			ByomeiMasterData bdata = (ByomeiMasterData)data;
			ListViewItem item = new ListViewItem(bdata.Name);
			item.SubItems.Add(bdata.Code);
			item.SubItems.Add(bdata.ICD10);
			return item;
		}

		protected override void CreateMasterListFile()
		{
			// Each of checkBox1–3 turns a field on, and the spinner beside it gives that field's
			// column. A spinner showing 3 is passed as 2.
			bm.CreateByomeiListFile(textBox1.Text,
				checkBox1.Checked, (int)numericUpDown1.Value - 1,
				checkBox2.Checked, (int)numericUpDown2.Value - 1,
				checkBox3.Checked, (int)numericUpDown3.Value - 1,
				checkBox4.Checked);
		}

		protected override void CreateMasterListFileOW()
		{
			// Takes the same arguments as the new-file import, plus checkBox5 and checkBox6, the
			// overwrite-when-code-matches and overwrite-when-ICD10-matches options.
			bm.CreateByomeiListFileOW(textBox1.Text,
				checkBox1.Checked, (int)numericUpDown1.Value - 1,
				checkBox2.Checked, (int)numericUpDown2.Value - 1,
				checkBox3.Checked, (int)numericUpDown3.Value - 1,
				checkBox4.Checked, checkBox5.Checked, checkBox6.Checked);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// Creates no controls and only relabels ones inherited from the base form, so the base
		/// constructor must already have built them.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "傷病名";
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "傷病名コード";
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "ICD10";
			// 
			// checkBox1
			// 
			this.checkBox1.Text = "傷病名 列";
			// 
			// checkBox2
			// 
			this.checkBox2.Text = "傷病名コード 列";
			// 
			// checkBox3
			// 
			this.checkBox3.Text = "ICD10 列";
			// 
			// checkBox5
			// 
			this.checkBox5.Text = "傷病名コードが同じなら上書き";
			// 
			// checkBox6
			// 
			this.checkBox6.Text = "ICD10が同じなら上書き";
			// 
			// FormSyobyo
			// 
			this.Name = "FormSyobyo";
			this.Text = "傷病名マスタ";
			this.Load += new System.EventHandler(this.FormSyobyo_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
