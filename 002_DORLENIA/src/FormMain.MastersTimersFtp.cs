/*
 * Covers four jobs: editing the disease-name and test masters in dialogs, loading Shift_JIS
 * comma-separated master files from the startup folder into lookup collections, running data-file
 * output, and uploading output files by FTP. Each master handler first stops auto mode through
 * button12_Click. It snapshots the .dat file to a .tmp copy, shows the dialog, and then either
 * reloads the lookup on OK or restores the snapshot. The timer1, timer2 and button14 paths share
 * one loop. CreateKanjaList fills listView2, each row's second column goes to dbAccess.GetPatient,
 * and CurrentPatientID and CurPatientData are set before OutDataFile runs. FTPFileCopy builds a
 * nested remote path from patient ID, date and kind, creates each level with FTPCreateDir, and can
 * first rename entries through FTPRename.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using System.Net;

namespace DORLENIA
{
		public partial class FormMain : System.Windows.Forms.Form
		{
		/// <summary>
		/// Edits byomei.dat in a modal dialog, using byomei.tmp as a rollback copy so that a
		/// cancelled edit leaves the file as it was before the dialog opened.
		/// </summary>
		private void 傷病名マスタBToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try {
				// Switches the form to manual mode and disables both timers before editing.
				// Nothing here turns auto mode back on afterwards.
				button12_Click(new object(), new System.EventArgs());

				// Any old byomei.tmp is deleted first because File.Copy without the overwrite flag
				// throws when the target exists. Failures here are ignored, so the dialog still
				// opens without a snapshot.
				try {
					if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\byomei.tmp")) {
						System.IO.File.Delete(System.Windows.Forms.Application.StartupPath + "\\byomei.tmp");
					}

					if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\byomei.dat")) {
						System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + "\\byomei.dat", System.Windows.Forms.Application.StartupPath + "\\byomei.tmp");
					}
				}

				catch {

				}
			
				FormSyobyo	frmSyobyo = new FormSyobyo();

				DialogResult dlgResult = frmSyobyo.ShowDialog();

				if(dlgResult == DialogResult.OK)
				{

					// Only the OK result reloads the in-memory lookups from the saved file.
					CreateByomeiHash();
				}

				else
				{

					// Restores the snapshot by deleting and re-copying, since Copy cannot
					// overwrite. If there was no byomei.dat before the dialog, there is no .tmp
					// either, so this leaves no byomei.dat at all.
					try
					{
						if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\byomei.dat"))
						{
							System.IO.File.Delete(System.Windows.Forms.Application.StartupPath + "\\byomei.dat");
						}
						if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\byomei.tmp"))
						{
							System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + "\\byomei.tmp", System.Windows.Forms.Application.StartupPath + "\\byomei.dat");
						}

					}

					catch
					{

					}
				
				}

				// The rollback copy is removed on both the OK and the cancel paths.
				try {
					if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\byomei.tmp"))
					{
						System.IO.File.Delete(System.Windows.Forms.Application.StartupPath + "\\byomei.tmp");
					}
				}

				catch {

				}

				// A form shown with ShowDialog is not disposed when it closes, so it is disposed
				// explicitly here.
				frmSyobyo.Dispose();

			}

			catch(Exception ex) {
				WriteLog(1,"検査マスタKToolStripMenuItem_Click エラー", ex.Message);
			}

		}

		/// <summary>
		/// Same snapshot, edit and rollback sequence as the disease-name master, applied to
		/// kensa.dat and kensa.tmp, and reloading KensaList on OK.
		/// </summary>
		private void 検査マスタKToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try {
				button12_Click(new object(), new System.EventArgs());

				try {
					if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\kensa.tmp"))
					{
						System.IO.File.Delete(System.Windows.Forms.Application.StartupPath + "\\kensa.tmp");
					}
					if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\kensa.dat"))
					{
						System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + "\\kensa.dat", System.Windows.Forms.Application.StartupPath + "\\kensa.tmp");
					}
				}

				catch {

				}

				FormKensa	frmKensa = new FormKensa();

				DialogResult dlgResult = frmKensa.ShowDialog();

				if(dlgResult == DialogResult.OK)
				{

					CreateKensaHash();
				}

				else
				{

					try
					{
						if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\kensa.dat"))
						{
							System.IO.File.Delete(System.Windows.Forms.Application.StartupPath + "\\kensa.dat");
						}
						if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\kensa.tmp"))
						{
							System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + "\\kensa.tmp", System.Windows.Forms.Application.StartupPath + "\\kensa.dat");
						}

					}

					catch
					{

					}
				




				}

				try {
					if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\kensa.tmp"))
					{
						System.IO.File.Delete(System.Windows.Forms.Application.StartupPath + "\\kensa.tmp");
					}
				}

				catch {

				}

				frmKensa.Dispose();

			}

			catch(Exception ex) {
				WriteLog(1,"検査マスタKToolStripMenuItem_Click エラー", ex.Message);
			}

		}



		/// <summary>
		/// Rebuilds ByomeiList (column 0 to column 1) and ByomeiICD10List (column 0 to column 2)
		/// from byomei.dat. If the file is missing, both stay empty. A row with fewer than three
		/// fields throws, which ends the whole load and leaves the lists only partly filled.
		/// </summary>
		private void CreateByomeiHash() {
			try {
				ByomeiList.Clear();
				ByomeiICD10List.Clear();
				if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\byomei.dat"))
				{
					using (TextFieldParser tfp = new TextFieldParser(System.Windows.Forms.Application.StartupPath + "\\byomei.dat", System.Text.Encoding.GetEncoding("Shift_JIS")))
					{
						tfp.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
						tfp.SetDelimiters(",");
						while (tfp.EndOfData == false)
						{
							string[] fields = tfp.ReadFields();
							ByomeiList.Add(fields[0].ToString(), fields[1].ToString());
							ByomeiICD10List.Add(fields[0].ToString(), fields[2].ToString());
						}
					}
				}
			}

			catch(Exception ex) {
				WriteLog(1,"CreateByomeiHash エラー", ex.Message);
			}

		}

		/// <summary>
		/// Rebuilds KensaList with column 1 as the key and column 3 as the value; columns 0 and 2
		/// are not used. For example, the row "a,b,c,d" adds key "b" with value "d". Each Add has
		/// its own try, so a short or rejected row is skipped and the rest of the file still loads.
		/// </summary>
		private void CreateKensaHash() {
			try {
				KensaList.Clear();
				if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\kensa.dat"))
				{
					using (TextFieldParser tfp = new TextFieldParser(System.Windows.Forms.Application.StartupPath + "\\kensa.dat", System.Text.Encoding.GetEncoding("Shift_JIS")))
					{
						tfp.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
						tfp.SetDelimiters(",");
						while (tfp.EndOfData == false)
						{
							string[] fields = tfp.ReadFields();
							try {
								KensaList.Add(fields[1].ToString(), fields[3].ToString());
							}

							catch {

							}
						}
					}
				}
			}

			catch(Exception ex) {
				WriteLog(1,"CreateKensaHash エラー", ex.Message);
			}

		}

		/// <summary>
		/// Rebuilds mr9pList from mr9p.dat with column 0 as key and column 1 as value. Unlike the
		/// test master, one failing row stops the load and is logged.
		/// </summary>
		private void Createmr9pHash() {
			try {
				mr9pList.Clear();
				if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\mr9p.dat"))
				{
					using (TextFieldParser tfp = new TextFieldParser(System.Windows.Forms.Application.StartupPath + "\\mr9p.dat", System.Text.Encoding.GetEncoding("Shift_JIS")))
					{
						tfp.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
						tfp.SetDelimiters(",");
						while (tfp.EndOfData == false)
						{
							string[] fields = tfp.ReadFields();
							mr9pList.Add(fields[0].ToString(), fields[1].ToString());
						}
					}
				}
			}

			catch(Exception ex) {
				WriteLog(1,"Createmr9pHash エラー", ex.Message);
			}

		}

		/// <summary>
		/// Rebuilds KentaiList from kentai.dat (column 0 to column 1), with the same
		/// stop-on-first-error behaviour as Createmr9pHash.
		/// </summary>
		private void CreateKentaiHash() {
			try {
				KentaiList.Clear();
				if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\kentai.dat"))
				{
					using (TextFieldParser tfp = new TextFieldParser(System.Windows.Forms.Application.StartupPath + "\\kentai.dat", System.Text.Encoding.GetEncoding("Shift_JIS")))
					{
						tfp.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
						tfp.SetDelimiters(",");
						while (tfp.EndOfData == false)
						{
							string[] fields = tfp.ReadFields();
							KentaiList.Add(fields[0].ToString(), fields[1].ToString());
						}
					}
				}
			}

			catch(Exception ex) {
				WriteLog(1,"CreateKentaiHash エラー", ex.Message);
			}

		}

		/// <summary>
		/// Fills dbAccess.ShohouList with only the first field of each row of shohou.dat. The list
		/// is cleared first, so a missing file leaves it empty.
		/// </summary>
		private void CreateShohouList() {
			try {
				dbAccess.ShohouList.Clear();
				if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\shohou.dat"))
				{
					using (TextFieldParser tfp = new TextFieldParser(System.Windows.Forms.Application.StartupPath + "\\shohou.dat", System.Text.Encoding.GetEncoding("Shift_JIS")))
					{
						tfp.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
						tfp.SetDelimiters(",");
						while (tfp.EndOfData == false)
						{
							string[] fields = tfp.ReadFields();
							dbAccess.ShohouList.Add(fields[0].ToString());
						}
					}
				}
			}

			catch(Exception ex) {
				WriteLog(1,"CreateShohouList エラー", ex.Message);
			}

		}

		/// <summary>
		/// Writes the line plus a terminator chosen by Kaigyo: "crlf" gives CRLF, "cr" gives CR,
		/// and any other value, including empty or "CRLF" in upper case, gives LF, because the
		/// comparison is exact.
		/// </summary>
		private void WriteLine(StreamWriter sWriter, string sLineStr) {
			try {
					if (setdoc.appSettings.Kaigyo == "crlf")
				{
					sWriter.Write(sLineStr + "\r\n");
				}

				else if (setdoc.appSettings.Kaigyo == "cr")
				{
					sWriter.Write(sLineStr + "\r");
				}
				else
				{
					sWriter.Write(sLineStr + "\n");
				}


			}

			catch(Exception ex) {
				WriteLog(1,"WriteLine エラー", ex.Message);
			}

		}

		/// <summary>
		/// Uses the same terminator rule as WriteLine but returns the string. If reading the
		/// setting throws, the line comes back with no terminator and the error is logged.
		/// </summary>
		private string AddKaigyo(string sLineStr) {
			string strRet = "";
			try {
				if (setdoc.appSettings.Kaigyo == "crlf")
				{
					strRet = sLineStr + "\r\n";
				}

				else if (setdoc.appSettings.Kaigyo == "cr")
				{
					strRet = sLineStr + "\r";
				}
				else
				{
					strRet = sLineStr + "\n";
				}
			}

			catch(Exception ex) {
				strRet = sLineStr;
				WriteLog(1,"AddKaigyo エラー", ex.Message);
			}

			return strRet;

		}

		/// <summary>
		/// Shows the version dialog modally and disposes it after it closes.
		/// </summary>
		private void バージョンToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try {
				
				VerInfoDialog	frmVer = new VerInfoDialog();
				frmVer.ShowDialog();
				frmVer.Dispose();
			
			
			}

			catch(Exception ex) {
				WriteLog(1,"バージョンToolStripMenuItem_Click エラー", ex.Message);
			}

		}

		/// <summary>
		/// Leaves auto mode before opening the patient-list dialog, as the master editors do.
		/// </summary>
		private void 対象患者リストToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try {
				button12_Click(new object(), new System.EventArgs());
				FormPatient	frmPatient = new FormPatient();
				frmPatient.ShowDialog();
				frmPatient.Dispose();
			}

			catch(Exception ex) {
				WriteLog(1,"対象患者リストToolStripMenuItem_Click エラー", ex.Message);
			}

		}

		/// <summary>
		/// Puts the form into manual mode. Both timers and dbAccess.isAuto are turned off, the date
		/// and condition controls are re-enabled, and button2 replaces button12. The stop message
		/// is logged only when auto mode was active.
		/// </summary>
		private void button12_Click(object sender, System.EventArgs e)
		{
			try {
				toolStripStatusLabel1.Text = "出力対象条件を選択して下さい";
				if (bNowAutoMode) {
					frmLog.SetInfo("自動出力停止");
				}

				// Lets the status-label text repaint before the remaining UI changes run.
				Application.DoEvents();

				timer1.Enabled = false;
				timer2.Enabled = false;
				dbAccess.isAuto = false;

				listView2.Enabled = true;
				button2.Visible = true;
				button12.Visible = false;

				dateTimePicker1.Enabled = true;
				dateTimePicker2.Enabled = true;
				label10.Enabled = true;
				panel3.Enabled = true;
				comboBox1.Enabled = true;
				button14.Enabled = true;

				bNowAutoMode = false;
			}

			catch(Exception ex) {
				WriteLog(1,"button12_Click エラー", ex.Message);
			}

		}


		/// <summary>
		/// Runs one interval-driven output pass. The timer is disabled for the length of the pass
		/// and re-enabled at the end, or in the catch, so a long pass is not re-entered by a later
		/// tick.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			try {
				timer1.Enabled = false;

				toolStripStatusLabel1.Text = "データファイル出力中";

				frmLog.LogClear();
				frmLog.Show();

				frmLog.SetInfo("データファイル出力中");

				int i;
				CreateKanjaList();
			
				if (listView2.Items.Count == 0) {
					frmLog.SetInfo("出力対象患者がありません");
				}

				// CurrentPatientID is cleared before each lookup. A row whose ID GetPatient cannot
				// resolve is skipped and leaves CurPatientData as it was.
				for (i = 0;i < listView2.Items.Count;i++) {
					CurrentPatientID = "";
					PatientData CurPatient;
					CurPatient = dbAccess.GetPatient(listView2.Items[i].SubItems[1].Text);
					if (CurPatient != null) {
						CurrentPatientID = CurPatient.PatientID;
						CurPatientData = CurPatient;
						frmLog.SetInfo("患者番号:" + CurPatient.PatientID);
						OutDataFile();
					}
				}

				// The three summary CSVs are rewritten in the startup folder once, after every
				// patient has been processed.
				CreateKanjaCSV(System.Windows.Forms.Application.StartupPath + "\\PatientList.csv");
				CreateByomeiCSV(System.Windows.Forms.Application.StartupPath + "\\ByomeiList.csv");
				CreateAlrgyCSV(System.Windows.Forms.Application.StartupPath + "\\AllergyList.csv");

				// Moves both pickers to now and saves today as LastGetDate in yyyy-MM-dd form.
				dateTimePicker1.Value = System.DateTime.Now;
				dateTimePicker2.Value = System.DateTime.Now;

				setdoc.appSettings.LastGetDate = System.DateTime.Now.ToString("yyyy-MM-dd");
				setdoc.Save();

				timer1.Enabled = true;
				frmLog.SetInfo("\r\nデータファイル出力完了\r\n次回出力待機中...");
				toolStripStatusLabel1.Text = "出力待機中...";
			}

			catch(Exception ex) {
				WriteLog(1,"データファイル出力 エラー", ex.Message);
				timer1.Enabled = true;
			}
		}

		/// <summary>
		/// Runs the output pass at up to three set times of day. "H:m" has no leading zeros, so the
		/// settings must match: 9:05 formats as "9:5", and an UpMin1 stored as "05" builds "9:05",
		/// which never matches.
		/// </summary>
		private void timer2_Tick(object sender, System.EventArgs e)
		{
			try {
			

				string	StrDateTime = System.DateTime.Now.ToString("H:m");
				string	StrUpTime1 = setdoc.appSettings.UpHour1 + ":" + setdoc.appSettings.UpMin1;
				string	StrUpTime2 = setdoc.appSettings.UpHour2 + ":" + setdoc.appSettings.UpMin2;
				string	StrUpTime3 = setdoc.appSettings.UpHour3 + ":" + setdoc.appSettings.UpMin3;

				if (StrDateTime == StrUpTime1 || 
					StrDateTime == StrUpTime2 ||
					StrDateTime == StrUpTime3) {

					// bAlreadyOut lets only the first tick inside a matching minute run the pass.
					// It is cleared only by a tick whose time matches none of the three slots.
					if (!bAlreadyOut) {
						bAlreadyOut = true;
						timer2.Enabled = false;

						toolStripStatusLabel1.Text = "データファイル出力中";

						frmLog.LogClear();
						frmLog.Show();

						frmLog.SetInfo("データファイル出力中");

						int i;
						CreateKanjaList();
			
						if (listView2.Items.Count == 0) {
							frmLog.SetInfo("出力対象患者がありません");
						}

						for (i = 0;i < listView2.Items.Count;i++) {
							CurrentPatientID = "";
							PatientData CurPatient;
							CurPatient = dbAccess.GetPatient(listView2.Items[i].SubItems[1].Text);
							if (CurPatient != null) {
								CurrentPatientID = CurPatient.PatientID;
								CurPatientData = CurPatient;
								frmLog.SetInfo("患者番号:" + CurPatient.PatientID);
								OutDataFile();
							}
						}

						CreateKanjaCSV(System.Windows.Forms.Application.StartupPath + "\\PatientList.csv");
						CreateByomeiCSV(System.Windows.Forms.Application.StartupPath + "\\ByomeiList.csv");
						CreateAlrgyCSV(System.Windows.Forms.Application.StartupPath + "\\AllergyList.csv");

						dateTimePicker1.Value = System.DateTime.Now;
						dateTimePicker2.Value = System.DateTime.Now;

						setdoc.appSettings.LastGetDate = System.DateTime.Now.ToString("yyyy-MM-dd");
						setdoc.Save();

						timer2.Enabled = true;
						frmLog.SetInfo("\r\nデータファイル出力完了\r\n次回出力待機中...");
						toolStripStatusLabel1.Text = "出力待機中...";

						Application.DoEvents();
					}
				}
				else
				{
					bAlreadyOut = false;
				}

			}

			catch(Exception ex) {
				WriteLog(1,"データファイル出力 エラー", ex.Message);
				timer2.Enabled = true;
			}
		}

		/// <summary>
		/// Runs one output pass on demand. It checks that the output folder is set, offers to
		/// create it if it is missing, and when isFTP is 1 checks that host, port, user and
		/// password are non-blank. This path itself does not call the three CSV writers or change
		/// the pickers.
		/// </summary>
		private void button14_Click(object sender, System.EventArgs e)
		{
			try {

				if (setdoc.appSettings.OutFolder == "") {
					System.Windows.Forms.MessageBox.Show("出力先フォルダを指定してください");
					return;
				}


				if (!Directory.Exists(setdoc.appSettings.OutFolder)) {
					// Choosing No, or a failed CreateDirectory, ends the run before any patient is
					// processed.
					DialogResult dlgCreate = System.Windows.Forms.MessageBox.Show("出力先フォルダが存在しません\r\n新たに作成しますか？", "",MessageBoxButtons.YesNo);
					if (dlgCreate == DialogResult.Yes) {
						try {
							Directory.CreateDirectory(setdoc.appSettings.OutFolder);
						}
				
						catch(Exception ex) {
							System.Windows.Forms.MessageBox.Show("出力先フォルダの作成に失敗しました。 出力を中止します。\r\n出力先フォルダの設定を確認してください。\r\n\r\n"+ ex.Message);
							return;
						}
					}

					else {
						System.Windows.Forms.MessageBox.Show("出力を中止します。\r\n出力先フォルダの設定を確認してください");
						return;
					}
				}

				if (setdoc.appSettings.isFTP == 1) {

					if (setdoc.appSettings.FTPHost.ToString().Trim() == "") {
						System.Windows.Forms.MessageBox.Show("FTPファイル転送用のFTPホストが設定されていません。\r\nFTPホストを設定してください。");
						return;
					}

					if (setdoc.appSettings.FTPPort.ToString().Trim() == "") {
						System.Windows.Forms.MessageBox.Show("FTPファイル転送用のFTPポートが設定されていません。\r\nFTPポートを設定してください。");
						return;
					}

					if (setdoc.appSettings.FTPUser.ToString().Trim() == "") {
						System.Windows.Forms.MessageBox.Show("FTPファイル転送用のFTPユーザーが設定されていません。\r\nFTPユーザーを設定してください。");
						return;
					}
					if (setdoc.appSettings.FTPPass.ToString().Trim() == "") {
						System.Windows.Forms.MessageBox.Show("FTPファイル転送用のFTPパスワードが設定されていません。\r\nFTPパスワードを設定してください。");
						return;
					}

				}




				toolStripStatusLabel1.Text = "データファイル出力中";

				frmLog.LogClear();
				frmLog.Show();

				frmLog.SetInfo("データファイル出力中");

				CreateKanjaList();

				if (listView2.Items.Count == 0) {
					frmLog.SetInfo("出力対象患者がありません");
				}

				for (int i = 0;i < listView2.Items.Count;i++) {
					CurrentPatientID = "";
					PatientData CurPatient;
					CurPatient = dbAccess.GetPatient(listView2.Items[i].SubItems[1].Text);
					if (CurPatient != null) {
						CurrentPatientID = CurPatient.PatientID;
						CurPatientData = CurPatient;
						frmLog.SetInfo("患者番号:" + CurPatient.PatientID);
						OutDataFile();
					}
				}
				setdoc.Save();
				frmLog.SetInfo("出力完了");
				System.Windows.Forms.MessageBox.Show("出力が完了しました");
				toolStripStatusLabel1.Text = "出力待機中...";
				Application.DoEvents();
			}

			catch(Exception ex) {
				WriteLog(1,"データファイル出力 エラー", ex.Message);
			}
		}
	
		/// <summary>
		/// Hides the tray icon while the form closes. Any error in doing so is ignored, so closing
		/// is not blocked.
		/// </summary>
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			try {
				notifyIcon1.Visible = false;
			}

			catch {

			}

		}


		/// <summary>
		/// Uploads one file under root/first3/next3/ID/date/kind on the FTP server. Settings are
		/// reloaded on every call so edits take effect at once, and the method returns immediately
		/// when isFTP is not 1.
		/// </summary>
		public void FTPFileCopy(string sFileName, string strPTID, string strDate, string sSyubetsu) {

			setdoc.ReLoad();
			bool bFtpFlg = (setdoc.appSettings.isFTP == 1);


			if (!bFtpFlg) {
				return;
			}


			bool bBinaryFlg = setdoc.appSettings.isBinary == 1;
			bool bPassivFlg = setdoc.appSettings.isPassiv == 1;
			bool bBackupFlg = setdoc.appSettings.isBackup == 1;

			//カレントディレクトリの設定
			string ftpRoot = setdoc.appSettings.FTPRoot;
			string ftpHost = setdoc.appSettings.FTPHost;
			string ftpPort = setdoc.appSettings.FTPPort;
			string ftpUser = setdoc.appSettings.FTPUser;
			string ftpPass = setdoc.appSettings.FTPPass;
			ftpHost = ftpHost + ":" + ftpPort;

			// The slash is added only when a root is set, so an empty root puts the patient
			// folders directly under the server's top directory.
			if (ftpRoot != "") {
				ftpRoot = ftpRoot + "/";
			}

			//アップロードするファイル
			string filename = System.IO.Path.GetFileName(sFileName);

			//バックアップ
			if (bBackupFlg) {
				try {
					string	backFolder = setdoc.appSettings.BackupFolder;
					if (!System.IO.Directory.Exists(backFolder)) {
						System.IO.Directory.CreateDirectory(backFolder);
					}
					System.IO.File.Copy(sFileName, backFolder + "\\" + filename);
				}
				catch (Exception ex) {
					WriteLog(1,"FTP転送 ファイルバックアップエラー", ex.Message);
				}
			}

			try {
				string	strDirPt=""; 
				string	strDir2 = ""; 
				string	strDir3 = ""; 
				string	strDir4 = ""; 
				string	strDir5 = ""; 
				//ディレクトリ作成


				strDirPt = strPTID.PadRight(6).Substring(0,3).Trim()  == "" ? "-" : strPTID.PadRight(6).Substring(0,3).Trim();
				// The ID is padded to six characters and split into two trimmed three-character
				// parts, with a blank part becoming "-". For example, "12345" gives "123" and
				// "45", and "42" gives "42" and "-". Characters past the sixth appear only in the
				// full-ID level.
				strDir2 = strPTID.PadRight(6).Substring(3,3).Trim()  == "" ? "-" : strPTID.PadRight(6).Substring(3,3).Trim();
				strDir3 =strPTID; 
				strDir4 =strDate; 
				strDir5 =sSyubetsu; 


				// Each level is requested in turn, parents first, so every MakeDirectory call only
				// has to create one new level.
				FTPCreateDir("ftp://" + ftpHost + "/" + ftpRoot + strDirPt);
				FTPCreateDir("ftp://" + ftpHost + "/" + ftpRoot + strDirPt + "/" + strDir2);
				FTPCreateDir("ftp://" + ftpHost + "/" + ftpRoot + strDirPt + "/" + strDir2 + "/" + strDir3);
				FTPCreateDir("ftp://" + ftpHost + "/" + ftpRoot + strDirPt + "/" + strDir2 + "/" + strDir3 + "/" + strDir4);
				FTPCreateDir("ftp://" + ftpHost + "/" + ftpRoot + strDirPt + "/" + strDir2 + "/" + strDir3 + "/" + strDir4 + "/" + strDir5);

				// bRenameFlg is one-shot: one rename pass runs on the kind folder, and the flag is
				// then cleared for later uploads.
				if (bRenameFlg) {
					FTPRename("ftp://" + ftpHost + "/" + ftpRoot + strDirPt + "/" + strDir2 + "/" + strDir3 + "/" + strDir4 + "/" + strDir5);
					bRenameFlg = false;
				}


				WriteLog(3,"FTP転送 URI:" , "ftp://" + ftpHost + "/" + ftpRoot + strDirPt + "/" + strDir2 + "/" + strDir3 + "/" + strDir4 + "/" + strDir5 + "/" + filename);
				Uri uri = new Uri("ftp://" + ftpHost + "/" + ftpRoot + strDirPt + "/" + strDir2 + "/" + strDir3 + "/" + strDir4 + "/" + strDir5 + "/" + filename);
				System.Net.FtpWebRequest ftpReq;
				ftpReq = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(uri);
				ftpReq.Credentials = new System.Net.NetworkCredential(ftpUser, ftpPass);

				// valueはUploadFileで固定
				ftpReq.Method = System.Net.WebRequestMethods.Ftp.UploadFile;
				// KeepAlive is false, so the control connection closes after this upload.
				ftpReq.KeepAlive = false;
				ftpReq.UseBinary = bBinaryFlg;
				ftpReq.UsePassive = bPassivFlg;

				//アップロードするストリームを取得
				System.IO.Stream reqStrm = ftpReq.GetRequestStream();

				//アップロードするファイルストリームを作成
				System.IO.FileStream fs = new System.IO.FileStream(
					sFileName, System.IO.FileMode.Open,
					System.IO.FileAccess.Read);

				//ファイルをアップロードするストリームに書き込む
				byte[] buffer = new byte[1024];
				// Copies the file in 1024-byte chunks until Read returns 0 at end of file.
				while (true)
				{
					int readSize = fs.Read(buffer, 0, buffer.Length);
					if (readSize == 0)
						break;
					reqStrm.Write(buffer, 0, readSize);
				}
				fs.Close();
				reqStrm.Close();
				// Getting the response completes the upload, and any error reply from the server
				// is raised here as a WebException.
				System.Net.FtpWebResponse res = (System.Net.FtpWebResponse)ftpReq.GetResponse();
				res.Close();
			}

			//例外が発生したとき
			catch (System.Net.WebException ex)
			{



				// The server's status text is logged when a response came back; otherwise the
				// exception message is logged.
				System.Net.FtpWebResponse res = ex.Response as System.Net.FtpWebResponse;
				WriteLog(1,"FTP転送 エラー", res != null ? res.StatusDescription : ex.Message);
			}

			catch(Exception ex) {
				WriteLog(1,"FTP転送 エラー", ex.Message);
			}
		}

		/// <summary>
		/// Makes sure one remote folder exists. It lists the folder and issues MakeDirectory only
		/// when the listing is empty or failed. An existing but empty folder also lists as "", so
		/// MakeDirectory is attempted there and its error reply is logged. Only WebException is
		/// caught, so other exceptions, such as a malformed URI, pass to the caller.
		/// </summary>
		public void FTPCreateDir(string sFolder) {
			try {
				setdoc.ReLoad();


				bool bFtpFlg = (setdoc.appSettings.isFTP == 1);
				if (!bFtpFlg) {
					return;
				}

				//カレントディレクトリの設定
				bool bBinaryFlg = setdoc.appSettings.isBinary == 1;
				bool bPassivFlg = setdoc.appSettings.isPassiv == 1;
				bool bBackupFlg = setdoc.appSettings.isBackup == 1;
				string ftpUser = setdoc.appSettings.FTPUser;
				string ftpPass = setdoc.appSettings.FTPPass;


				Uri uri = new Uri(sFolder);
				System.Net.FtpWebRequest ftpReq;
				ftpReq = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(uri);
				ftpReq.Credentials = new System.Net.NetworkCredential(ftpUser, ftpPass);
				ftpReq.Method = System.Net.WebRequestMethods.Ftp.ListDirectory;
				ftpReq.KeepAlive = true;
				ftpReq.UseBinary = bBinaryFlg;
				ftpReq.UsePassive = bPassivFlg;
				string sList = "";
				try {
					using (System.Net.FtpWebResponse res = (System.Net.FtpWebResponse)ftpReq.GetResponse())
					{
						using (System.IO.StreamReader sr = new System.IO.StreamReader(res.GetResponseStream()))
						{
							sList = sr.ReadToEnd();
						}
					}
				}
				catch (System.Net.WebException) {
					sList = "";
				}

				// A folder that does not exist usually makes ListDirectory throw rather than
				// return "". In that case sList stays "" and MakeDirectory is tried.
				if (sList == "") {
					System.Net.FtpWebRequest ftpReq2;
					ftpReq2 = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(uri);
					ftpReq2.Credentials = new System.Net.NetworkCredential(ftpUser, ftpPass);
					ftpReq2.Method = System.Net.WebRequestMethods.Ftp.MakeDirectory;
					ftpReq2.KeepAlive = true;
					ftpReq2.UseBinary = bBinaryFlg;
					ftpReq2.UsePassive = bPassivFlg;

					System.Net.FtpWebResponse res2 = (System.Net.FtpWebResponse)ftpReq2.GetResponse();
					res2.Close();
				}
			}

			catch (System.Net.WebException ex)
			{



				System.Net.FtpWebResponse res = ex.Response as System.Net.FtpWebResponse;
				WriteLog(1,"FTPディレクトリ作成 エラー", res != null ? res.StatusDescription.Trim() : ex.Message);
			}
		}

		/// <summary>
		/// Renames every entry in the folder whose name ends in "_1" so that it ends in "_2"
		/// instead; for example, "abc_1" becomes "abc_2". If the listing fails, slist stays empty
		/// and nothing is renamed.
		/// </summary>
		public void FTPRename(string sFolder) {

			string	slist = "";

			try {
				setdoc.ReLoad();

				bool bFtpFlg = (setdoc.appSettings.isFTP == 1);
				if (!bFtpFlg) {
					return;
				}

				//カレントディレクトリの設定
				string ftpUser = setdoc.appSettings.FTPUser;
				string ftpPass = setdoc.appSettings.FTPPass;

				Uri ftpListUri = new Uri(sFolder + "/");
				System.Net.FtpWebRequest ftpListReq = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(ftpListUri);
				ftpListReq.Credentials = new System.Net.NetworkCredential(ftpUser, ftpPass);
				ftpListReq.Method = System.Net.WebRequestMethods.Ftp.ListDirectory;
				ftpListReq.KeepAlive = false;
				ftpListReq.UsePassive = setdoc.appSettings.isPassiv == 1;
				System.Net.FtpWebResponse ftpListRes = (System.Net.FtpWebResponse)ftpListReq.GetResponse();
				System.IO.StreamReader sr = new System.IO.StreamReader(ftpListRes.GetResponseStream());
				slist = sr.ReadToEnd();
				ftpListRes.Close();
			}

			catch (System.Net.WebException ex) {
				System.Net.FtpWebResponse res = ex.Response as System.Net.FtpWebResponse;
				WriteLog(1,"FTPリネーム エラー", res != null ? res.StatusDescription : ex.Message);
			}

			try {
				if (slist.Length > 0) {
					setdoc.ReLoad();

					//カレントディレクトリの設定
					bool bBinaryFlg = setdoc.appSettings.isBinary == 1;
					bool bPassivFlg = setdoc.appSettings.isPassiv == 1;
					bool bBackupFlg = setdoc.appSettings.isBackup == 1;
					string ftpUser = setdoc.appSettings.FTPUser;
					string ftpPass = setdoc.appSettings.FTPPass;
					// CRLF is turned into LF before splitting so that names keep no trailing CR.
					// The empty final piece, and the bare name "_1", fail the length check and are
					// skipped.
					slist = slist.Replace("\r\n","\n");
					string [] arrList = slist.Split('\n');
					for (int i = 0; i < arrList.Length;i++) {
						if (arrList[i].Length > 2 && arrList[i].Substring(arrList[i].Length - 2) == "_1") {
							Uri ftpReqUri = new Uri(sFolder + "/" + arrList[i]);
							System.Net.FtpWebRequest ftpReq = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(ftpReqUri);
							ftpReq.Credentials = new System.Net.NetworkCredential(ftpUser, ftpPass);
							// Because the name ends in "_1", LastIndexOf finds that suffix, and
							// only the final "_1" is replaced. A single try surrounds the loop, so
							// one failed rename stops the remaining entries.
							string renameTo = (arrList[i].Substring(0, arrList[i].LastIndexOf("_1")) + "_2");

							ftpReq.Method = System.Net.WebRequestMethods.Ftp.Rename;
							ftpReq.RenameTo = renameTo;
							System.Net.FtpWebResponse res = (System.Net.FtpWebResponse)ftpReq.GetResponse();
							res.Close();
						}
					}
				}
			}

			catch (System.Net.WebException ex)
			{
				System.Net.FtpWebResponse res = ex.Response as System.Net.FtpWebResponse;
				WriteLog(1,"FTPリネーム エラー", res != null ? res.StatusDescription : ex.Message);
			}
		}
	}
}
