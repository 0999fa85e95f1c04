/*
 * Handles the main form's keyboard navigation, its menu and button commands, login, a full
 * database and image-folder reset, saving layout and optional backup on close, starting external
 * executables, and building SQL WHERE fragments for the patient search. Most menu handlers only
 * open another form modally. The handlers that touch shared state either copy the login fields set
 * by LoginCheck into a child form, or call sd.ReLoad before reading or writing the shared settings
 * object sd. LoginCheck gates the form both at startup through SetAction and again on logout. Each
 * SetWhere method returns either an empty string or a fragment that starts with AND, so it can be
 * appended after an existing condition.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using System.IO;
using Microsoft.Win32;

namespace DocCreate
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// キー入力イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key is handled and every other key passes through. Return acts as
            // Tab, as a jump to the search button, or as a grid double-click, depending on which
            // control has focus.
            if (e.KeyCode == Keys.Return)
            {
                if (this.ActiveControl.Name == "textBox1")
                {
                    // Trim makes a whitespace-only ID count as empty, so the user tabs on to the
                    // next field instead of landing on button4.
                    if (textBox1.Text.Trim().ToString().Length > 0)
                    {
                        button4.Focus();
                    }
                    else
                    {
                        // ProcessTabKey(!e.Shift) moves forward normally and backward when Shift
                        // is held. Setting e.Handled keeps the Return key from reaching the text
                        // box itself.
                        this.ProcessTabKey(!e.Shift);
                        e.Handled = true;
                    }
                }
                else if (this.ActiveControl.Name == "textBox2" || this.ActiveControl.Name == "textBox3" || this.ActiveControl.Name == "comboBox1")
                {
                    this.ProcessTabKey(!e.Shift);
                    e.Handled = true;
                }
                else if (this.ActiveControl.Name == "dataGridView1")
                {
                    // Return on the grid reuses the double-click handler, passing column 0 and row
                    // 0 as the cell arguments.
                    dataGridView1_CellDoubleClick(dataGridView1, new DataGridViewCellEventArgs(0, 0));
                }
            }
        }

        private void 自院情報設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form17 form17 = new Form17();
            form17.ShowDialog();
        }

        //ORCA患者情報取得用ボタン
        private void button11_Click(object sender, EventArgs e)
        {
            //ORCAから患者情報を取得する
            toolStripStatusLabel1.Text = "ORCAデータ取得中...";
            // DoEvents lets the status label repaint before GetPatientFromORCA blocks the UI
            // thread. Without it, the "取得中" text would not appear until the fetch had already
            // finished.
            System.Windows.Forms.Application.DoEvents();
            GetPatientFromORCA();
            toolStripStatusLabel1.Text = "";
            System.Windows.Forms.Application.DoEvents();
        }

        private void pDF設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form18 form18 = new Form18();
            form18.ShowDialog();
        }

        private void button12_Click(object sender, EventArgs e)
        {
            // Clears the search fields and the patient list, then hides all five kobuttons and
            // blanks their text.
            InitDataView();
            InitButton(false);
        }

        //データビュー初期化
        private void InitDataView()
        {
            // Both redraw_table and data_table are emptied so that nothing from the previous
            // search remains in either table.
            redraw_table.Rows.Clear();
            data_table.Rows.Clear();

            // Clears any column sort left over from the previous list, so the next fill appears in
            // the order it was loaded.
            data_table.DefaultView.Sort = "";

            dataGridView1.DataSource = data_table;

            textBox1.Text = "";
            textBox2.Text = "";
            textBox3.Text = "";
            comboBox1.Text = "";
            // Puts focus back in the patient ID box, ready for a new search.
            textBox1.Select();
        }

        //ボタン初期化
        private void InitButton(bool bVisible)
        {
            // A single flag sets the visibility of both button groups.
            InitButton(bVisible, bVisible);
        }

        /// <summary>
        /// bVisible1 controls kobutton1 to kobutton3 and bVisible2 controls kobutton4 and
        /// kobutton5. All five captions are cleared whatever the visibility.
        /// </summary>
        private void InitButton(bool bVisible1, bool bVisible2)
        {
            kobutton1.Visible = bVisible1;
            kobutton2.Visible = bVisible1;
            kobutton3.Visible = bVisible1;
            kobutton4.Visible = bVisible2;
            kobutton5.Visible = bVisible2;

            kobutton1.Text = "";
            kobutton2.Text = "";
            kobutton3.Text = "";
            kobutton4.Text = "";
            kobutton5.Text = "";
        }

        /// <summary>
        /// 検査取込
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 検査取込ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Form21 form21 = new Form21();
            form21.ShowDialog();
        }

        private void パスワード変更ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form24 form24 = new Form24();
            // Passes the logged-in user's ID so that the password form acts on that user.
            form24.pLoginUserID = pLoginUserID;
            form24.ShowDialog();
        }

        private void 患者情報の修正ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form25 form25 = new Form25();
            form25.ShowDialog();
        }

        private void ユーザー管理ToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            Form26 form26 = new Form26();
            form26.ShowDialog();
        }

        private void ORCAデータ一括取得ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Asks for confirmation first, then follows the same status-label and DoEvents
            // sequence as button11.
            DialogResult ret = MessageBox.Show("ORCAのDBからすべての患者情報を取得いたします。よろしいですか？", "ORCAデータ一括取得", MessageBoxButtons.YesNo);
            if (ret == DialogResult.Yes)
            {
                toolStripStatusLabel1.Text = "ORCAデータ取得中...";
                System.Windows.Forms.Application.DoEvents();
                GetPatientFromORCA();
                toolStripStatusLabel1.Text = "";
                System.Windows.Forms.Application.DoEvents();
            }

        }

        private void 終了XToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// 起動時にあらかじめ別プロセスで起動された場合に処理を実行する
        /// </summary>
        public void SetAction()
        {
            //-------------
            //この処理は消さないでください
            this.Activate();
            // The form stays hidden while the login dialog and any automatic process run. It is
            // made visible again at the end, and only when login succeeded.
            this.Visible = false;
            //---------------

            //ログインする
            if (!LoginCheck())
            {
                Close();
                return;
            }

            // Program.sCoopProcess picks the single automatic process to run. Any other value runs
            // none of them, and the main form is simply shown.
            switch (Program.sCoopProcess)
            {
                case "syokai":
                    CallPatientAutoCoopSyokai();
                    break;

                case "sindan":
                    CallPatientAutoCoopSindan();
                    break;

                case "tankai":
                    CallPatientAutoCoopTankai();
                    break;

                case "jikeiretsu":
                    CallPatientAutoCoopJikeiretsu();
                    break;

                default:
                    break;
            }


            this.Visible = true;
        }

        /// <summary>
        /// ログアウト
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ログアウトLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //ログインチェック
            this.Visible = false;
            // Logout reuses the login dialog. Cancelling it closes the main form instead of
            // returning to it with the old user.
            if (!LoginCheck())
            {
                this.Close();
                return;
            }

            //リスト初期化
            InitDataView();

            this.Visible = true;

        }

        /// <summary>
        /// ログイン（Form6）。キャンセルされたら false
        /// </summary>
        /// <returns></returns>
        public bool LoginCheck()
        {
            // Form6 is shown modally. Any result other than OK returns false before any login
            // field is assigned, so the previous user's values stay in place.
            Form6 form6 = new Form6();

            DialogResult ret = form6.ShowDialog();

            if (ret != DialogResult.OK)
            {
                return false;
            }

            // These six values are later handed to child forms such as Form14, Form24 and Form34,
            // and they control menu visibility and the backup prompt on close.
            pLoginUser = form6.pLoginUser;
            pLoginUserID = form6.pLoginUserID;
            pLoginUserName = form6.pLoginUserName;
            pLoginUserRenkei = form6.pLoginUserRenkei;
            pLoginUserRoll = form6.pLoginUserRoll;
            pLoginUserBackup = form6.pLoginUserBackup;

            // The window title shows the login name so that the current user is visible at all
            // times.
            this.Text = "QUARIVO(メインメニュー)  [ログイン：" + pLoginUser + "]";

            //管理者メニューの表示・非表示
            if (pLoginUserRoll == "0")
            {
                // Role "0" gets user management, toolStripMenuItem3 and DB initialisation, but no
                // password-change item. Any other role string gets the reverse.
                パスワード変更ToolStripMenuItem.Visible = false;
                ユーザー管理ToolStripMenuItem.Visible = true;
                toolStripMenuItem3.Visible = true;
                dB初期化IToolStripMenuItem.Visible = true;
            }
            else
            {
                パスワード変更ToolStripMenuItem.Visible = true;
                ユーザー管理ToolStripMenuItem.Visible = false;
                toolStripMenuItem3.Visible = false;
                dB初期化IToolStripMenuItem.Visible = false;
            }
            //バックアップメニューの表示・非表示
            if (pLoginUserBackup == "1")
            {
                // Only a backup flag of exactly "1" shows this menu. The same flag also decides
                // whether the backup prompt appears when the form closes.
                バックアップ設定BToolStripMenuItem.Visible = true;
            }
            else
            {
                バックアップ設定BToolStripMenuItem.Visible = false;
            }

            return true;
        }

        /// <summary>
        /// ランチャー設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ランチャー設定LToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form31 form31 = new Form31();
            form31.ShowDialog();
        }

        /// <summary>
        /// DB初期化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dB初期化IToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form34 form34 = new Form34();
            // Passes the user ID to Form34. The patient list is cleared only when form34.pRtn is
            // true afterwards.
            form34.pLoginUserID = this.pLoginUserID;
            form34.ShowDialog(this);
            if (form34.pRtn)
            {
                //リスト初期化
                InitDataView();
            }
        }

        /// <summary>
        /// テスト用ストアドテーブル作成
        /// </summary>
        private void UpdatePatient()
        {
            try
            {
                // Opens a new connection and stores it in the shared conn field. It then runs each
                // line of TEST.txt, read as Shift_JIS from the current directory, as one separate
                // statement, so every statement must fit on a single line.
                conn = new FbConnection();

                conn.ConnectionString = _connectionString;

                conn.Open();


                // テスト用SQLファイルの読み込み
                using (System.IO.StreamReader sr = new System.IO.StreamReader("TEST.txt", System.Text.Encoding.GetEncoding("Shift_JIS")))
                {
                    string inputLine;
                    while ((inputLine = sr.ReadLine()) != null)
                    {
                        FbCommand comm = null;
                        comm = new FbCommand(inputLine, conn);
                        comm.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception from any line shows its message, and the lines after it are not
                // run.
                MessageBox.Show(ex.Message);
            }
            finally
            {
            }

        }

        /// <summary>
        /// データベース初期化
        /// </summary>
        /// <returns></returns>
        internal int InitDB()
        {
            try
            {
                // Replaces conn with a new open connection before running the deletes below.
                conn = new FbConnection();
                conn.ConnectionString = _connectionString;
                conn.Open();

                DataSet ds = new DataSet();

                // The tables are emptied in this fixed order with unconditional DELETEs, one
                // command per table, all on the same connection.
                string sql = "DELETE FROM PATIENT";
                FbCommand comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "DELETE FROM PATIENT_SUB";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "DELETE FROM PATIENT_SUB2";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "DELETE FROM VITAL";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "DELETE FROM DOCUMENT";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "DELETE FROM DOCUMENT_SUB";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "DELETE FROM EXAMINATION";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "DELETE FROM INSPECTION";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "DELETE FROM INSPECTION_SUB";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "DELETE FROM DISEASE";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "DELETE FROM INSURANCE";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "DELETE FROM KOUHI";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "DELETE FROM MEMO";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "DELETE FROM HOSPITAL";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "DELETE FROM DESTINATION";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                // Both generators are set to 0 so that document sequence values start again from
                // the bottom after the reset.
                sql = "SET GENERATOR DOCUMENT_SEQ TO 0";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                sql = "SET GENERATOR DOCUMENT_SUB_SEQ TO 0";
                comm = new FbCommand(sql, conn);
                comm.ExecuteNonQuery();

                // The image folder is wiped last, so it runs only if every SQL statement above
                // succeeded.
                DeleteAllImageFile();

                return 0;

            }
            catch (Exception ex)
            {
                // Any failure, including one rethrown from DeleteAllImageFile, is shown here and
                // turned into -1. A return of 0 means every step ran.
                MessageBox.Show("初期化に失敗しました：" + ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// 患者に関するファイル初期化
        /// </summary>
        private void DeleteAllImageFile()
        {
            try
            {
                //画像フォルダ取得
                string sDir = Program.sDataDir + @"image\";
                // The path is made by plain concatenation, so Program.sDataDir must already end
                // with a path separator for this to point at its image subfolder.
                DirectoryInfo di = new DirectoryInfo(sDir);
                //ファイルの属性をすべてなくす
                RemoveReadonlyAttribute(di);

                //フォルダを根こそぎ削除
                di.Delete(true);

                //空のフォルダを作る
                di.Create();
            }
            catch (Exception ex)
            {
                // Only the message is carried into the new exception, which is enough for InitDB's
                // message box to show the original text.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// フォルダ、ファイル属性削除
        /// </summary>
        /// <param name="dirInfo"></param>
        private void RemoveReadonlyAttribute(DirectoryInfo dirInfo)
        {
            // Walks the tree depth first and clears the read-only flag on the directory, then on
            // its files, then on its subdirectories. Delete(true) refuses read-only entries, so
            // this has to run before the delete.
            try
            {
                //ディレクトリの属性を削除
                if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // Setting Normal replaces the whole attribute set, so flags such as Hidden are
                    // dropped along with ReadOnly.
                    dirInfo.Attributes = FileAttributes.Normal;
                }
                //ディレクトリ内のファイルの属性を削除
                foreach (System.IO.FileInfo fi in dirInfo.GetFiles())
                {
                    if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        fi.Attributes = FileAttributes.Normal;
                    }
                }

                //ディレクトリ内のディレクトリに対して再帰的に呼び出す
                foreach (System.IO.DirectoryInfo di in dirInfo.GetDirectories())
                {
                    RemoveReadonlyAttribute(di);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs sd.ReLoad before writing, so that settings saved by other dialogs during the
        /// session are not overwritten with stale values. Only the window bounds and column widths
        /// are changed before saving.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {

            //画面情報
            sd.ReLoad();
            sd.appSettings.w = this.Width;
            sd.appSettings.h = this.Height;
            sd.appSettings.x = this.Left;
            sd.appSettings.y = this.Top;
            // This assumes the grid has at least 9 columns when closing. It is only safe after the
            // column layout is set up.
            sd.appSettings.PatientListCol0w = dataGridView1.Columns[0].Width;
            sd.appSettings.PatientListCol1w = dataGridView1.Columns[1].Width;
            sd.appSettings.PatientListCol2w = dataGridView1.Columns[2].Width;
            sd.appSettings.PatientListCol3w = dataGridView1.Columns[3].Width;
            sd.appSettings.PatientListCol4w = dataGridView1.Columns[4].Width;
            sd.appSettings.PatientListCol5w = dataGridView1.Columns[5].Width;
            sd.appSettings.PatientListCol6w = dataGridView1.Columns[6].Width;
            sd.appSettings.PatientListCol7w = dataGridView1.Columns[7].Width;
            sd.appSettings.PatientListCol8w = dataGridView1.Columns[8].Width;
            sd.Save();

            // Backup is offered only to users whose backup flag is "1", and never when the close
            // comes from the restore menu, which sets Program.bRestore.
            if (pLoginUserBackup == "1" && !Program.bRestore)
            {
                //確認ダイアログ表示
                DialogResult ret = MessageBox.Show("バックアップをおこないますか？", "バックアップ", MessageBoxButtons.YesNo);
                if (ret == DialogResult.Yes)
                {
                    //バックアップ先のフォルダが未設定の場合は聞く
                    if (sd.appSettings.BackupFolder == "")
                    {
                        FolderBrowserDialog cFolderBrowserDialog = new FolderBrowserDialog();

                        cFolderBrowserDialog.Description = "フォルダを指定してください。";
                        cFolderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
                        cFolderBrowserDialog.ShowNewFolderButton = true;

                        if (cFolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                        {
                            sd.appSettings.BackupFolder = cFolderBrowserDialog.SelectedPath;
                            sd.Save();
                        }
                        else
                        {
                            MessageBox.Show("バックアップフォルダが指定されませんでした。" + "\r\n" + "バックアップをキャンセルします。");
                            return;
                        }
                    }

                    //バックアップ実行
                    try
                    {
                        //日付時刻を元にバックアップフォルダを取得する
                        string sDate = DateTime.Now.ToString("yyyyMMddHHmmss");
                        // The yyyyMMddHHmmss stamp gives each run its own 14-digit folder name
                        // that sorts by time. Two backups taken within the same second would share
                        // a folder.
                        string sBackupFolder = sd.appSettings.BackupFolder + "\\" + sDate + "\\";

                        //バックアップフォルダ作成
                        System.IO.Directory.CreateDirectory(sBackupFolder);

                        // A non-empty DataFolder setting overrides Program.sDataDir as the source
                        // of the copy.
                        string sDataFolder = sd.appSettings.DataFolder != "" ? sd.appSettings.DataFolder : Program.sDataDir;

                        //フォルダ以下をバックアップ
                        Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(sDataFolder + "\\db", sBackupFolder + "\\db");
                        Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(sDataFolder + "\\image", sBackupFolder + "\\image");

                        MessageBox.Show("バックアップ が完了しました。" + "\r\n" + "アプリケーションを終了します。");
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("バックアップに失敗しました。" + "\r\n" + ex.Message);
                    }
                }
            }

            // BoldFont is released and set to null, so it is disposed at most once.
            if (BoldFont != null)
            {
                BoldFont.Dispose();
                BoldFont = null;
            }
        }

        private void バックアップ設定BToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form33 form33 = new Form33();
            form33.ShowDialog();
        }

        private void 紹介先取込ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form35 form35 = new Form35();
            form35.ShowDialog();
        }

        private void バージョン情報AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            VerInfoDialog vd = new VerInfoDialog();
            // ShowDialog does not dispose a form, so it is disposed here explicitly. Form36 and
            // Form37 below follow the same pattern.
            vd.ShowDialog();
            vd.Dispose();

        }

        private void 更新をチェックUToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form36 form36 = new Form36();
            form36.ShowDialog();
            form36.Dispose();
        }


        private void レセプトデータ取込RToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form37 form37 = new Form37();
            form37.ShowDialog();
            form37.Dispose();
        }


        /// <summary>
        /// 検査取込設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 検査取込フォーマット編集EToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form40 form40 = new Form40();
            form40.ShowDialog();
        }

        /// <summary>
        /// 頭書き取込
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 頭書き取込HToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form45 form45 = new Form45();
            form45.ShowDialog();
        }

        /// <summary>
        /// 頭書き取込フォーマット編集
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 頭書き取込フォーマット編集CToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form44 form44 = new Form44();
            form44.ShowDialog();
        }

        /// <summary>
        /// HL7データ出力メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hL7準拠出力ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //最新の設定状態に更新する
            sd.ReLoad();

            // The check is turned on only if DORLENIA.exe is present. If it is missing, the
            // click does nothing and shows no message.
            if (hL7準拠出力ToolStripMenuItem.CheckState == CheckState.Unchecked)
            {
                //HL7出力可能かチェック
                if (File.Exists(Application.StartupPath + "\\DORLENIA.exe"))
                {
                    //ボタンの表示
                    button10.Visible = true;

                    //メニューチェックを付ける
                    hL7準拠出力ToolStripMenuItem.CheckState = CheckState.Checked;

                    //アプリケーション設定
                    sd.appSettings.DataOutHL7 = 1;
                    // Turning HL7 output on requires the executable in the startup folder. Success
                    // shows button10 and saves DataOutHL7 as 1.
                    sd.Save();
                }
            }
            else
            {
                //メニューチェックを外す
                hL7準拠出力ToolStripMenuItem.CheckState = CheckState.Unchecked;

                //ボタンの表示
                button10.Visible = false;

                //アプリケーション設定
                sd.appSettings.DataOutHL7 = 0;
                // Turning it off has no precondition. It hides button10 and saves DataOutHL7 as 0.
                sd.Save();
            }
        }

        /// <summary>
        /// ORCAデータ取込の常駐を開始する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ORCAデータ取込常駐OToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // DataMonitor.exe is started from the application's own startup folder. If the file is
            // missing, a message is shown instead of an exception.
            if (File.Exists(Application.StartupPath + "\\DataMonitor.exe"))
            {
                try
                {
                    System.Diagnostics.Process ps = System.Diagnostics.Process.Start(Application.StartupPath + "\\DataMonitor.exe");
                    // Blocks this handler until the new process's message loop reaches idle.
                    // Failures from either Start or the wait are shown in the catch below.
                    ps.WaitForInputIdle();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("アプリケーションの起動に失敗しました。" + "\r\n" + ex.Message);
                }
            }
            else
            {
                MessageBox.Show(Application.StartupPath + "\\DataMonitor.exeが見つかりません");
            }
        }

        /// <summary>
        /// 帳票アーカイブ設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void アーカイブ設定ZToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form51 form51 = new Form51();
            form51.ShowDialog();
        }

        /// <summary>
        /// リストア
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void リストアRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Pre-selects the saved backup folder. The user must pick one of the timestamped
            // folders that the close-time backup creates.
            FolderBrowserDialog cFolderBrowserDialog = new FolderBrowserDialog();
            sd.ReLoad();
            cFolderBrowserDialog.Description = "バックアップフォルダ(日付のフォルダ)を指定してください。";
            cFolderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
            cFolderBrowserDialog.SelectedPath = sd.appSettings.BackupFolder;
            cFolderBrowserDialog.ShowNewFolderButton = false;

            if (cFolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                //確認ダイアログ表示
                DialogResult ret = MessageBox.Show("リストアをおこないます。\r\nよろしいですか？", "リストア", MessageBoxButtons.YesNo);

                if (ret == DialogResult.Yes)
                {
                    // This handler copies no files. It only records the chosen folder and
                    // RestoreFlg in the settings, sets Program.bRestore and closes. That flag
                    // makes Form1_FormClosing skip its backup prompt.
                    sd.appSettings.RestoreBackupFolder = cFolderBrowserDialog.SelectedPath;
                    sd.appSettings.RestoreFlg = true;
                    sd.Save();
                    Program.bRestore = true;
                    Close();
                }

            }
        }

        /// <summary>
        /// データ編集
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void データ編集EToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form52 form52 = new Form52();
            form52.ShowDialog();
        }

        private void 定型文FToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form22 form22 = new Form22();
            // CenterParent centres the dialog over this form. Form28 below does the same.
            form22.StartPosition = FormStartPosition.CenterParent;
            form22.ShowDialog();
        }

        private void cSV出力テンプレートTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form28 form28 = new Form28();
            form28.StartPosition = FormStartPosition.CenterParent;
            form28.ShowDialog();
        }

        private void ネットワーク設定NToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form53 form53 = new Form53();
            form53.ShowDialog();
        }

        private void 紹介先情報DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form54 form54 = new Form54();
            form54.ShowDialog();

        }


        /// <summary>
        /// 死相くんExe起動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button13_Click(object sender, EventArgs e)
        {
            // With no selected row there is no patient ID to pass, so nothing is launched.
            if (dataGridView1.SelectedRows.Count <= 0)
            {
                return;
            }

            // Reloads DiedAiSetDoc so that the executable path reflects the latest saved setting.
            DiedAiSetDoc ad = new DiedAiSetDoc();
            ad.ReLoad();
            CallDiedAi(ad.appSettings.DiedAiExe);
        }

        private void CallDiedAi(string sDiedAiFile)
        {
            try
            {

                // If the file is missing, Form57 asks for a path. On OK the method calls itself
                // with that path, so it keeps asking until an existing file is given or the dialog
                // is cancelled.
                if (!File.Exists(sDiedAiFile))
                {
                    Form57 from57 = new Form57();
                    DialogResult useDlg = from57.ShowDialog();

                    if (useDlg == DialogResult.OK)
                    {
                        string strSelectFile = from57.psDiedAiFile;
                        from57.Dispose();
                        CallDiedAi(from57.psDiedAiFile);
                    }
                    else
                    {
                        from57.Dispose();
                        return;
                    }
                }
                else
                {
                    // Column 2 of the selected row holds the patient ID. The argument string is
                    // the ID, one space, then the login user ID, for example "00123 5".
                    string sPatientId = dataGridView1.SelectedRows[0].Cells[2].Value.ToString();
                    sPatientId = sPatientId + " " + this.pLoginUserID.ToString();

                    System.Diagnostics.Process.Start(sDiedAiFile, sPatientId);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 死相くんのインストールチェック
        /// </summary>
        /// <returns></returns>
        private int CheckDiedAi()
        {
            // Returns 1 if any subkey under the machine-wide Uninstall key has a DisplayName that
            // equals "DiedAi" after trimming, and 0 otherwise. Any registry error also gives 0.
            int iChk = 0;

            const string keyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            const string valName = "DisplayName";
            try
            {
                RegistryKey parentKey = Registry.LocalMachine.OpenSubKey(keyName);
                string[] subKeys = parentKey.GetSubKeyNames();
                foreach (string keyStr in subKeys)
                {
                    RegistryKey readKey = Registry.LocalMachine.OpenSubKey(keyName + "\\" + keyStr);
                    string valStr = (string)readKey.GetValue(valName);
                    // Subkeys without a DisplayName value return null and are skipped instead of
                    // failing the comparison.
                    if (valStr != null && valStr.Trim() == "DiedAi")
                    {
                        iChk = 1;

                        break;
                    }
                    readKey.Close();
                }
                parentKey.Close();
            }
            catch
            {

            }

            return iChk;
        }

        /// <summary>
        /// ラベル印刷設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ラベル印刷設定RToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form58 form58 = new Form58();
            form58.ShowDialog();

            // After Form58 closes, the settings are reloaded so that button21's visibility matches
            // the IsLabelPrint value that was just saved.
            sd.ReLoad();
            if (sd.appSettings.IsLabelPrint == true)
            {
                button21.Visible = true;
            }
            else
            {
                button21.Visible = false;
            }
        }

        /// <summary>
        /// 患者ラベル発行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button21_Click(object sender, EventArgs e)
        {
            string sID;

            if (dataGridView1.SelectedRows.Count == 0)
            {

                return;
            }
            else
            {
                // Column 2 is the patient ID, and Program.dr.GetData loads data for it before the
                // label form opens.
                sID = dataGridView1.SelectedRows[0].Cells[2].Value.ToString();
            }
            Program.dr.GetData(sID);
            //送付ID初期化

            sd.ReLoad();
            // SendID is reset to 0 and saved before Form14 opens.
            sd.appSettings.SendID = 0;
            sd.Save();

            // The main form is hidden while Form14 is shown modally and made visible again after
            // it closes. DoEvents makes each change paint immediately.
            this.Visible = false;
            Application.DoEvents();

            Form14 form14 = new Form14();

            if (dataGridView1.SelectedRows.Count > 0)
            {
                // Grid columns used here: 2 is the ID, 3 the name, 4 the kana, 5 the birth date
                // (passed through GetWareki and GetAge), and 7 the sex. A non-empty column 1 sets
                // bDouiFlg.
                form14.pPatientID = dataGridView1.SelectedRows[0].Cells[2].Value.ToString();
                form14.pPatientName = dataGridView1.SelectedRows[0].Cells[3].Value.ToString();
                form14.pPatientKana = dataGridView1.SelectedRows[0].Cells[4].Value.ToString();
                form14.pPatientBirth = GetWareki(dataGridView1.SelectedRows[0].Cells[5].Value.ToString());
                form14.pPatientAge = GetAge(dataGridView1.SelectedRows[0].Cells[5].Value.ToString());
                form14.pPatientSex = dataGridView1.SelectedRows[0].Cells[7].Value.ToString();
                if (dataGridView1.SelectedRows[0].Cells[1].Value.ToString() != "")
                {
                    form14.bDouiFlg = true;
                }
            }
            else
            {
                return;
            }

            // pDocType 3 and the four login fields are set on Form14 before it is shown.
            form14.pDocType = 3;
            form14.pLoginUser = pLoginUser;
            form14.pLoginUserID = pLoginUserID;
            form14.pLoginUserName = pLoginUserName;
            form14.pLoginUserRenkei = pLoginUserRenkei;
            form14.ShowDialog();

            this.Visible = true;
            Application.DoEvents();
        }

        private void button22_Click(object sender, EventArgs e)
        {
            UpdatePatient();
        }

        /// <summary>
        /// Kabosu Exe 一括印刷
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button23_Click(object sender, EventArgs e)
        {
            // Reloads KabosuSetDoc so that the latest configured executable path is used.
            KabosuSetDoc ad = new KabosuSetDoc();
            ad.ReLoad();
            CallKabosu(ad.appSettings.KabosuExe);
        }

        private void CallKabosu(string sKabosuFile)
        {
            try
            {

                // A missing executable shows a message and launches nothing.
                if (!File.Exists(sKabosuFile))
                {
                    System.Windows.Forms.MessageBox.Show("kabosuが見つかりません。設定をご確認ください。");
                    return;
                }
                else
                {
                    //対象患者ID一覧作成

                    string sPatientId = "";
                    // Collects column 2 from every grid row. For example, rows "001" and "002"
                    // build " 001 002", and Trim turns that into "001 002" for the command line.
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        sPatientId = sPatientId + " " + dataGridView1.Rows[i].Cells[2].Value.ToString();
                    }

                    System.Diagnostics.Process.Start(sKabosuFile, sPatientId.Trim());
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// 転記設定メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 転記設定CToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form61 form61 = new Form61();
            form61.ShowDialog();
        }



        private void 帳票作成後処理設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form62 form62 = new Form62();
            form62.ShowDialog();
        }


        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // This changes only the displayed value. For column 5, iBirthType 1 selects GetWareki2
            // and any other value selects GetWareki.
            if (e.ColumnIndex == 5 && e.Value != null)
            {
                //生年月日
                if (iBirthType == 1)
                {
                    e.Value = GetWareki2(e.Value.ToString());
                }
                else
                {
                    e.Value = GetWareki(e.Value.ToString());
                }

            }
            else if (e.ColumnIndex == 8 && e.Value != null)
            {
                //最終更新日
                e.Value = GetWareki2(e.Value.ToString());
            }
            else if (e.ColumnIndex == 0)
            {

                //ID列
                e.Value = (e.RowIndex + 1).ToString();
            }
        }

        /// <summary>
        /// 患者IDでの検索条件文を設定する
        /// </summary>
        /// <param name="sPatientID"></param>
        /// <returns></returns>
        private string SetWherePatient(string sPatientID)
        {
            string sWhere = "";

            if (sPatientID != "")
            {
                // Single quotes are doubled so that the ID can sit inside the SQL string literals
                // below.
                string sEscapedID = sPatientID.Replace("'", "''");

                sWhere = sWhere + " AND ( PATIENT.PTID = '" + sEscapedID + "'";

                // Adds left-zero-padded variants up to 20 characters in total, measured on the
                // unescaped input. For example, "123" gives 17 variants from "0123" up to a
                // 20-character ID. Input of 20 or more characters gets none.
                for (int i = 1; i + sPatientID.Length <= 20; i++)
                {
                    sWhere = sWhere + " OR PATIENT.PTID = '" + new string('0', i) + sEscapedID + "'";

                }

                // The two LIKE patterns also match IDs that start with the input, or that contain
                // it right after a space.
                sWhere = sWhere + " OR PATIENT.PTID like '" + sEscapedID + "%' OR PATIENT.PTID like '% " + sEscapedID + "%' ) ";

            }

            return sWhere;
        }

        /// <summary>
        /// /カルテ性別での検索条件文を設定する
        /// </summary>
        /// <param name="sSEX"></param>
        /// <returns></returns>
        private string SetWhereSEX(string sSEX)
        {
            string sWhere = "";

            if (sSEX != "")
            {
                sWhere += " AND ";

                // Only 男 and 女 are translated, to SEX values 1 and 2.
                if (sSEX == "男")
                {
                    sWhere += " PATIENT.SEX = 1";
                }
                else if (sSEX == "女")
                {
                    sWhere += " PATIENT.SEX = 2";
                }



            }

            return sWhere;
        }


        /// <summary>
        /// 誕生日での検索条件文を設定する
        /// </summary>
        /// <param name="sBirth"></param>
        /// <returns></returns>
        private string SetWhereBirth(string sBirth)
        {
            string sWhere = "";

            // sBirth is only tested for being non-empty. The date text itself is read from
            // textBox3 below.
            if (sBirth.Length > 0)
            {
                string sBirth1 = "";
                string sBirth2 = "";

                try
                {
                    string sBirth0 = textBox3.Text.ToUpper();
                    // Upper-casing lets era letters be typed in either case. Removing "-" and "/"
                    // means "1975/03" becomes "197503".
                    sBirth0 = sBirth0.Replace("-", "").Replace("/", "");

                    int iSeireki = 0;
                    // A 4, 6 or 8 character input whose first four characters parse as an integer
                    // is read as a Western year, optionally followed by month and day.
                    if (sBirth0.Length == 4 || sBirth0.Length == 6 || sBirth0.Length == 8)
                    {
                        // 西暦
                        if (int.TryParse(sBirth0.Substring(0, 4), out iSeireki))
                        {
                            if (sBirth0.Length >= 8)
                            {
                                // 西暦年月日の場合は入力日当日の範囲
                                int iMonth = int.Parse(sBirth0.Substring(4, 2));
                                int iDay = int.Parse(sBirth0.Substring(6, 2));
                                if (iMonth >= 1 && iMonth <= 12)
                                {
                                    // Eight characters give a one-day half-open range. For
                                    // example, "19750412" gives 1975-04-12 up to, but not
                                    // including, 1975-04-13.
                                    sBirth1 = iSeireki.ToString() + "-" + iMonth.ToString("00") + "-" + iDay.ToString("00");
                                    DateTime dt = DateTime.Parse(sBirth1);
                                    DateTime dt2 = dt.AddDays(1);
                                    sBirth2 = dt2.ToString("yyyy-MM-dd");
                                }
                            }
                            else if (sBirth0.Length >= 6)
                            {
                                // 西暦年月の場合は
                                int iMonth = int.Parse(sBirth0.Substring(4, 2));
                                if (iMonth >= 1 && iMonth <= 12)
                                {
                                    // Six characters give a whole month. For example, "197503"
                                    // gives 1975-03-01 up to 1975-04-01, and AddMonths handles a
                                    // December rollover into the next year.
                                    sBirth1 = iSeireki.ToString() + "-" + iMonth.ToString("00") + "-01";
                                    DateTime dt = DateTime.Parse(sBirth1);
                                    DateTime dt2 = dt.AddMonths(1);
                                    sBirth2 = dt2.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                // Four characters give a whole year, from January 1 up to January
                                // 1 of the next year.
                                sBirth1 = iSeireki.ToString() + "-01-01";
                                DateTime dt = DateTime.Parse(sBirth1);
                                DateTime dt2 = dt.AddYears(1);
                                sBirth2 = dt2.ToString("yyyy-MM-dd");
                            }
                        }
                    }

                    // The era format is tried only when the Western parse produced nothing. This
                    // includes an 8-character value whose month is outside 1 to 12.
                    if (sBirth0.Length >= 2 && sBirth1 == "")
                    {
                        // 和暦
                        iSeireki = int.Parse(sBirth0.Substring(1, 2));
                        // The first character is an era letter or its digit, and the next two
                        // characters are the year within that era. For example, "H05" gives 5 +
                        // 1988 = 1993.
                        if (sBirth0.Substring(0, 1) == "M" || sBirth0.Substring(0, 1) == "1")
                        {
                            iSeireki += 1867;
                        }
                        else if (sBirth0.Substring(0, 1) == "T" || sBirth0.Substring(0, 1) == "2")
                        {
                            iSeireki += 1911;
                        }
                        else if (sBirth0.Substring(0, 1) == "S" || sBirth0.Substring(0, 1) == "3")
                        {
                            iSeireki += 1925;
                        }
                        else if (sBirth0.Substring(0, 1) == "H" || sBirth0.Substring(0, 1) == "4")
                        {
                            iSeireki += 1988;
                        }
                        else if (sBirth0.Substring(0, 1) == "R" || sBirth0.Substring(0, 1) == "5")
                        {
                            iSeireki += 2018;
                        }

                        // An unrecognised era character leaves only the two-digit year, which is
                        // never above 1800, so no range is built.
                        if (iSeireki > 1800)
                        {
                            if (sBirth0.Length >= 7)
                            {
                                // 年月日の場合は入力日当日の範囲
                                int iMonth = int.Parse(sBirth0.Substring(3, 2));
                                int iDay = int.Parse(sBirth0.Substring(5, 2));
                                if (iMonth >= 1 && iMonth <= 12)
                                {
                                    sBirth1 = iSeireki.ToString() + "-" + iMonth.ToString("00") + "-" + iDay.ToString("00");
                                    DateTime dt = DateTime.Parse(sBirth1);
                                    DateTime dt2 = dt.AddDays(1);
                                    sBirth2 = dt2.ToString("yyyy-MM-dd");
                                }
                            }
                            else if (sBirth0.Length >= 5)
                            {
                                // 年月の場合は
                                int iMonth = int.Parse(sBirth0.Substring(3, 2));
                                if (iMonth >= 1 && iMonth <= 12)
                                {
                                    sBirth1 = iSeireki.ToString() + "-" + iMonth.ToString("00") + "-01";
                                    DateTime dt = DateTime.Parse(sBirth1);
                                    DateTime dt2 = dt.AddMonths(1);
                                    sBirth2 = dt2.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                sBirth1 = iSeireki.ToString() + "-01-01";
                                DateTime dt = DateTime.Parse(sBirth1);
                                sBirth2 = dt.AddYears(1).ToString("yyyy-MM-dd");
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // 失敗
                }

                // A clause is added only when both bounds were built. A parse failure, such as day
                // 32 making DateTime.Parse throw, is swallowed and produces no birth condition.
                // The upper bound is exclusive because of the < comparison.
                if (sBirth1 != "" && sBirth2 != "")
                {
                    sWhere = sWhere + " AND ( PATIENT.BIRTH >= '" + sBirth1 + "' AND  PATIENT.BIRTH < '" + sBirth2 + "') ";

                }

            }

            return sWhere;
        }



    }
}
