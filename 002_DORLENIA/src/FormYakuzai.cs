/*
 * Shows the drug master in the list and imports it from a CSV file by filling in FormMaster's
 * steps with calls on the one YakuzaiMaster held in ym. The inherited ReadMaster runs from the
 * Load handler. Rows are built from YakuzaiData with name, code and HOT code. Both import
 * overrides read the CSV path from textBox1 and the column choices from the inherited check boxes
 * and spinners, passing each spinner less one.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DORLENIA
{
	/// <summary>
	/// 薬剤マスタ（yakuzai.dat）の表示とCSVからの取込
	/// 取込はYakuzaiMasterのCreateYakuzaiListFile（新規作成）／CreateYakuzaiListFileOW（追加・上書き）で行う。
	/// 画面と取込の手順はFormMaster。yakuzai.datのバックアップとキャンセル時の復帰は呼出し元（FormMain）が行う。
	/// </summary>
	public class FormYakuzai : FormMaster
	{
		/// <summary>
		/// 薬剤マスタ
		/// </summary>
		private YakuzaiMaster ym;

		public FormYakuzai()
		{
			InitializeComponent();
			// ym is created before the Load event can fire, so the overrides reached through
			// ReadMaster find it already set.
			ym = new YakuzaiMaster();
		}

		/// <summary>
		/// 画面表示時にyakuzai.datを読み込んで一覧に表示する
		/// </summary>
		private void FormYakuzai_Load(object sender, EventArgs e)
		{
			ReadMaster();
		}

		protected override void CreateMasterList()
		{
			ym.CreateYakuzaiList();
		}

		protected override ArrayList GetMasterList()
		{
			return ym.list;
		}

		protected override ListViewItem CreateListItem(object data)
		{
			// data must be a YakuzaiData, or the cast throws InvalidCastException. The cells
			// follow the column-header order set below: name, code, HOT code.
			YakuzaiData ydata = (YakuzaiData)data;
			ListViewItem item = new ListViewItem(ydata.Name);
			item.SubItems.Add(ydata.Code);
			item.SubItems.Add(ydata.HOTcode);
			return item;
		}

		protected override void CreateMasterListFile()
		{
			// Each of checkBox1–3 turns a field on, and the spinner beside it gives that field's
			// column. A spinner showing 3 is passed as 2.
			ym.CreateYakuzaiListFile(textBox1.Text,
				checkBox1.Checked, (int)numericUpDown1.Value - 1,
				checkBox2.Checked, (int)numericUpDown2.Value - 1,
				checkBox3.Checked, (int)numericUpDown3.Value - 1,
				checkBox4.Checked);
		}

		protected override void CreateMasterListFileOW()
		{
			// Takes the same arguments as the new-file import, plus checkBox5 and checkBox6, the
			// overwrite-when-drug-code-matches and overwrite-when-HOT-code-matches options.
			ym.CreateYakuzaiListFileOW(textBox1.Text,
				checkBox1.Checked, (int)numericUpDown1.Value - 1,
				checkBox2.Checked, (int)numericUpDown2.Value - 1,
				checkBox3.Checked, (int)numericUpDown3.Value - 1,
				checkBox4.Checked, checkBox5.Checked, checkBox6.Checked);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// Relabels the inherited controls and moves checkBox3 and numericUpDown3 to new positions.
		/// It creates no controls, so the base constructor must already have built them.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "薬剤名";
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "薬剤コード";
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "HOTコード";
			// 
			// checkBox1
			// 
			this.checkBox1.Text = "薬剤名 列";
			// 
			// checkBox2
			// 
			this.checkBox2.Text = "薬剤コード 列";
			// 
			// checkBox3
			// 
			this.checkBox3.Location = new System.Drawing.Point(345, 50);
			this.checkBox3.Text = "HOTコード 列";
			// 
			// numericUpDown3
			// 
			this.numericUpDown3.Location = new System.Drawing.Point(460, 48);
			// 
			// checkBox5
			// 
			this.checkBox5.Text = "薬剤コードが同じなら上書き";
			// 
			// checkBox6
			// 
			this.checkBox6.Text = "HOTコードが同じなら上書き";
			// 
			// FormYakuzai
			// 
			this.Name = "FormYakuzai";
			this.Text = "薬剤マスタ";
			this.Load += new System.EventHandler(this.FormYakuzai_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
