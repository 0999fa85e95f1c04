/*
 * Lists the patients that DbAccess.GetPatient(true) returns in a read-only dialog. Each row shows
 * ID, name, kana name, birthday and sex, with a count label below. The form uses its own DbAccess
 * instance and fills the list when it loads.
 */
using System;
using System.Windows.Forms;

namespace DORLENIA
{
	/// <summary>
	/// 対象患者リスト
	/// 出力の対象になる患者（同意取得済みの患者）を一覧に表示する。
	/// 一覧はメイン画面の出力対象と同じくDbAccess.GetPatient(true)で取得する。
	/// </summary>
	public class FormPatient : System.Windows.Forms.Form
	{
		/// <summary>
		/// DBアクセス
		/// </summary>
		private DbAccess dbAccess;

		public FormPatient()
		{
			InitializeComponent();
			dbAccess = new DbAccess();
		}

		/// <summary>
		/// 画面表示時に対象患者を読み込む
		/// </summary>
		private void FormPatient_Load(object sender, EventArgs e)
		{
			CreatePatientList();
		}

		/// <summary>
		/// 同意取得済みの患者を一覧に表示
		/// </summary>
		private void CreatePatientList()
		{
			try {
				listView1.BeginUpdate();
				listView1.Items.Clear();
				// GetPatient fills dbAccess.PatientDataList, which the loop then reads by index.
				dbAccess.GetPatient(true);
				for (int i = 0; i < dbAccess.PatientDataList.Count; i++)
				{
					PatientData pData = (PatientData)dbAccess.PatientDataList[i];
					ListViewItem item = new ListViewItem(pData.PatientID);
					item.SubItems.Add(pData.Name);
					item.SubItems.Add(pData.KanaName);
					item.SubItems.Add(pData.Birthday);
					item.SubItems.Add(pData.SexWamei);
					listView1.Items.Add(item);
				}
				// The count is taken from the rows actually added to the list.
				label1.Text = "対象患者数：" + listView1.Items.Count.ToString() + "人";
			}

			catch(Exception ex) {
				// On any error the failure is logged and the rows added so far stay shown.
				dbAccess.WriteLog(1, "対象患者リスト作成 エラー", ex.Message);
			}

			finally {
				// EndUpdate runs in finally so the list redraws even after an error.
				listView1.EndUpdate();
			}
		}

		/// <summary>
		/// 「閉じる」ボタン
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			// Because button1 is both AcceptButton and CancelButton, Enter and Esc also close the
			// dialog with OK.
			this.DialogResult = DialogResult.OK;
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
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3,
			this.columnHeader4,
			this.columnHeader5});
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(12, 12);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(560, 300);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "患者ID";
			this.columnHeader1.Width = 90;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "氏名";
			this.columnHeader2.Width = 130;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "カナ氏名";
			this.columnHeader3.Width = 150;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "生年月日";
			this.columnHeader4.Width = 110;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "性別";
			this.columnHeader5.Width = 50;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 323);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "対象患者数：";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(497, 318);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 28);
			this.button1.TabIndex = 2;
			this.button1.Text = "閉じる";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// FormPatient
			// 
			this.AcceptButton = this.button1;
			this.CancelButton = this.button1;
			this.ClientSize = new System.Drawing.Size(584, 351);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPatient";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "対象患者リスト";
			this.Load += new System.EventHandler(this.FormPatient_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
	}
}
