/*
 * Writes the current patient's medication-history records as HL7 v2 message files, one file for
 * each run of adjacent equal entries in ArrYakuCheck. There are three variants: two RAS^O17 flows
 * tagged OMP-11 and one RDE^O11 flow tagged OMP-01. Each method rebuilds the record lists and
 * picks the output encoding from settings. For each group it writes MSH, PID and PV1, then
 * per-record order segments, into a temporary file. That file is either handed to MargeTransaction
 * with an SSMIX2 header line or copied into a dated or SSMIX2-style folder tree, and in both cases
 * is passed to FTPFileCopy and then deleted.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using FirebirdSql;

namespace DORLENIA
{
	public partial class FormMain : Form
	{
		/// <summary>
		/// Builds OMP-11 files from the list made by CreateInnaiYakurekiList, writing only groups
		/// whose grid row is checked. One dtNow is taken for the whole run, so every file of a run
		/// shares the same timestamp part in its name.
		/// </summary>
		private void QuarivoCreateInnaiYakurekiFile()
		{
			try
			{
				toolStripStatusLabel1.Text = "薬歴情報の作成中．．．";
				
				// Both are reset before the list is rebuilt; the rest of the method reads only
				// ArrYakuCheck and ArrYakureki as left by the builder.
				aTouyakuKaisu.Clear();
				this.bGetYakurekiFlg = true;
				CreateInnaiYakurekiList();
				// An empty list means there is nothing to export, so the method returns before any
				// file or folder is touched.
				if (ArrYakuCheck.Count == 0)
				{
					
					return ;
				}
				
				Encoding enc;
				// Encode chooses the file encoding: "utf8", "sjis", and any other value falls back
				// to ISO-2022-JP. For UTF-8, BOM equal to 1 switches to a UTF8Encoding built with
				// false, which writes no byte order mark, whereas the GetEncoding instance makes
				// StreamWriter write one.
				if (setdoc.appSettings.Encode == "utf8")
				{
					enc = Encoding.GetEncoding("UTF-8");
					if (setdoc.appSettings.BOM == 1)
					{
						enc = new UTF8Encoding(false);
					}
				}
				else if (setdoc.appSettings.Encode == "sjis")
				{
					enc = Encoding.GetEncoding("Shift-JIS");
				}
				else
				{
					enc = Encoding.GetEncoding("csISO2022JP");
				}
				
				DateTime dtNow = System.DateTime.Now;

				string sToday = string.Format("{0:yyyyMMdd}", dtNow);//20230112
				// Milliseconds are kept and the dot removed, so 20230112131354.318 becomes the
				// 17-digit 20230112131354318 used in file names and the transaction header.
				string sToday2 = string.Format("{0:yyyyMMddHHmmss.fff}", dtNow);//20230112131354.318
				sToday2 = sToday2.Replace(".", "");
				
				string sRyakuDate = string.Format("{0:yyMMdd}", dtNow);//230112
				// iID holds the grid row of the last group handled, so a file is started only at
				// the first entry of each group.
				int iID = -1;
				
						// bRenameFlg stays true while files are being produced and is cleared once
						// the loop completes.
						this.bRenameFlg = true;
						
						for (int i = 0; i < ArrYakuCheck.Count; i++)
						{
							// Each ArrYakuCheck entry is a dataGridView2 row index stored as text.
							// Entries for one file share the same index and must be adjacent,
							// because the inner loop stops at the first different value.
							int iYmd = int.Parse(ArrYakuCheck[i].ToString());
							
							// Column 0 of the row must hold a bool. An unchecked row fails this
							// test for each of its entries, so the whole group produces no file.
							if ((bool)dataGridView2[0, iYmd].Value && iID != iYmd)
							{
								
								
								iID = iYmd;
								
								// ArrYakureki is read at position i of ArrYakuCheck, so the first
								// record of the group supplies the date and slip number for the
								// whole file.
								SinryoData curSindata = (SinryoData) ArrYakureki[i];
								
								// When the record has a treatment date, that date replaces today's
								// date in the file name, folder and order key. A record with an
								// empty date uses today's date.
								sToday = string.Format("{0:yyyyMMdd}", dtNow);
								sRyakuDate = string.Format("{0:yyMMdd}", dtNow);
								if (curSindata.Sryymd != "")
								{
									// DateTime.Parse uses the current culture; a value it cannot
									// read throws and ends the whole run in the catch below.
									DateTime dDateTime = DateTime.Parse(curSindata.Sryymd);
									
									sToday = dDateTime.ToString("yyyyMMdd");
									sRyakuDate = dDateTime.ToString("yyMMdd");
								}
								
								
								
								string sDenpyoNo = curSindata.DenpyoNo.ToString();
								// Only the last seven digits are kept, e.g. 12345678 becomes
								// 2345678.
								if (sDenpyoNo.Length > 7)
								{
									sDenpyoNo = sDenpyoNo.Substring(sDenpyoNo.Length - 7);
								}
								
								// Six-digit date, seven-digit slip and suffix 11 make 15
								// characters: 230112 + 2345678 + 11 = 230112234567811. The
								// branches below hold the value at 15 characters.
								sDenpyoNo = sRyakuDate + sDenpyoNo.PadLeft(7, '0') + "11";
								if (sDenpyoNo.Length > 15)
								{
									//調剤日と票番号だけなら15桁
									
									sDenpyoNo = sDenpyoNo.Substring(sDenpyoNo.Length - 15);
								}
								else
								{
									sDenpyoNo = sDenpyoNo.PadLeft(15, '0');
								}
								
								// The order ID drops the two year digits, e.g. 230112234567811
								// gives 0112234567811, and it is passed to every ORC of this file.
								string sOrderID = sDenpyoNo.Substring(sDenpyoNo.Length - 13);
								
								string sPID = this.CurrentPatientID;
								string sPIDZero = this.CurrentPatientID;
								
								// Padding only lengthens an ID shorter than Keta, using the first
								// character of Zeroume, on the left when ZeroPlace is 0. For
								// example, ID 123 with Keta 10, Zeroume 0 and ZeroPlace 0 gives
								// 0000000123.
								if (setdoc.appSettings.isZero == 1)
								{
									if (sPID.Length < setdoc.appSettings.Keta)
									{
										char[] c = setdoc.appSettings.Zeroume.ToCharArray();
										
										if (setdoc.appSettings.ZeroPlace == 0)
											sPID = sPID.PadLeft(setdoc.appSettings.Keta, c[0]);
										else
											sPID = sPID.PadRight(setdoc.appSettings.Keta, c[0]);
										
										sPIDZero = sPID;
									}
								}
								
								
								
								// Example name:
								// 0000000123_20230112_OMP-11_230112234567811_20230112131354317_-_1.
								// The trailing _1 is what the rename step later turns into _2.
								string sDataName = sPIDZero + "_" + sToday + "_" + "OMP-11_" + sDenpyoNo + "_" + sToday2 + "_" + "-_1";
								string sFilePath = System.IO.Path.GetTempPath() + "\\" + sDataName;
								// append is false, so a leftover temp file of the same name is
								// overwritten.
								System.IO.StreamWriter sw = new System.IO.StreamWriter(sFilePath, false, enc);
								
								{
									// ヘッダ
									
									string sMSH = CreateMSH(sToday, "RAS^O17^RAS_O17", dtNow);
									// MSH receives the record date, the run time and the RAS^O17
									// message type; an empty string counts as failure.
									if (sMSH != "")
									{
										this.WriteLine(sw, sMSH);
									}
									else
									{
										// In auto mode the failure goes to the log, otherwise to a
										// message box. The method then returns from the whole run,
										// so no later group is processed.
										if (this.bNowAutoMode)
										{
											frmLog.SetInfo("MSHの作成に失敗しました。この患者の薬歴情報出力を中断します。");
										}
										else
										{
											MessageBox.Show("MSHの作成に失敗しました");
										}
										toolStripStatusLabel1.Text = "";
										return ;
									}
								}
								
								{
									// 患者情報
									
									string sPID12 = QuarivoCreatePID();
									if (sPID12 != "")
									{
										
										this.WriteLine(sw, sPID12);
									}
									else
									{
										if (this.bNowAutoMode)
										{
											frmLog.SetInfo("PIDの作成に失敗しました。この患者の薬歴情報出力を中断します。");
										}
										else
										{
											MessageBox.Show("PIDの作成に失敗しました");
										}
										toolStripStatusLabel1.Text = "";
										return ;
									}
								}
								
								{
									string sPV = QuarivoCreatePV1();
									if (sPV != "")
									{
										
										this.WriteLine(sw, sPV);
									}
									else
									{
										if (this.bNowAutoMode)
										{
											frmLog.SetInfo("PV1の作成に失敗しました。この患者の薬歴情報出力を中断します。");
										}
										else
										{
											MessageBox.Show("PV1の作成に失敗しました");
										}
										toolStripStatusLabel1.Text = "";
										return ;
									}
								}
								
								// sCurORC is the last ORC written and sCurOBC the RXR of the
								// previous record; together they let consecutive records with
								// identical ORC text share one ORC and one closing RXR.
								string sCurORC = "";
								string sCurOBC = "";
								
								// The inner loop starts at the group's first entry and handles one
								// record per entry until the grid row index changes.
								for (int j = i; j < ArrYakuCheck.Count; j++)
								{
									
									
									int iYmd2 = int.Parse(ArrYakuCheck[j].ToString());
									
									if (iYmd != iYmd2)
									{
										break;
									}
									// ORC
									string sORC = CreateORC(j, sOrderID);
									// Identical ORC text is written once. Trace with ORC strings
									// o1, o1, o2: the output is o1, RXA1, RXA2, RXR2, o2, RXA3,
									// RXR3. RXR1 is replaced by RXR2 before it is ever written.
									if (sORC != "")
									{
										
										
										//兎野結合しない場合はすべて書き込む
										if (sORC != sCurORC)
										{
										
											//兎野結合で袋の終わり前に次の袋のORCが出現した場合袋が続いているので書き込まない
											if (sCurORC != "" && sCurOBC != "")
											{
												// A new ORC closes the previous block, so the RXR
												// held from that block's last record is written
												// first.
												this.WriteLine(sw, sCurOBC);
											}
											this.WriteLine(sw, sORC);
											sCurORC = sORC;
										}
									}
									else
									{
										if (this.bNowAutoMode)
										{
											frmLog.SetInfo("ORCの作成に失敗しました。この患者の薬歴情報出力を中断します。");
										}
										else
										{
											MessageBox.Show("ORCの作成に失敗しました");
										}
										toolStripStatusLabel1.Text = "";
										return ;
									}
									
									// RXA
									
									string sRXA = CreateRXA(j);
									// Every record gets its own RXA, including records whose ORC
									// was merged into the previous one.
									if (sRXA != "")
									{
										
										
										this.WriteLine(sw, sRXA);
									}
									else
									{
										if (this.bNowAutoMode)
										{
											frmLog.SetInfo("RXAの作成に失敗しました。この患者の薬歴情報出力を中断します。");
										}
										else
										{
											MessageBox.Show("RXAの作成に失敗しました");
										}
										toolStripStatusLabel1.Text = "";
										return ;
									}
									//兎野結合
									// RXR
									sCurOBC = CreateRXR(j);
									
								}
								//兎野結合
								if (sCurOBC != "")
								{
									// Writes the RXR of the group's last record to close the final
									// block; if that record's CreateRXR returned empty, no closing
									// RXR is written.
									this.WriteLine(sw, sCurOBC);
								}
								// With fscr set, the message ends with character 28 and a carriage
								// return, the end-of-block pair used by HL7 MLLP framing.
								if (setdoc.appSettings.fscr == 1)
								{
									sw.Write(char.ConvertFromUtf32(28) + "\r");
								}
								// The writer must be closed so its contents are flushed before the
								// file is merged, copied or sent.
								sw.Close();
								// Wildcard matching earlier files of the same patient, date and
								// slip whatever their timestamp, e.g.
								// 0000000123_20230112_OMP-11_230112234567811_*.
								string updateDataName = sPIDZero + "_" + sToday + "_" + "OMP-11_" + sDenpyoNo + "_" + "*";
								{
									bool bFileExist = true;
									if (bFileExist)
									{
										
										if (setdoc.appSettings.isTransaction == 1)
										{
											// lOrderNO is written as 15 zero-padded digits, e.g.
											// 42 becomes 000000000000042.
											string SeqNo = string.Format("{0:D15}", lOrderNO);
											// Comma-separated header: padded patient ID, record
											// date, OMP-11, sequence number, INS, the department
											// setting and the 17-digit timestamp.
											string sHeader = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + sPID + "," + sToday + ",OMP-11," + SeqNo + ",INS," + setdoc.appSettings.SinryoKa + "," + sToday2;
											MargeTransaction(sFilePath, sHeader);
											// This branch logs sTRFileName, not sDataName.
											frmLog.SetInfo("薬歴情報ファイル作成：" + sTRFileName);
										}
										else
										{
											string sQuarivoPath = setdoc.appSettings.OutFolder + "\\";
											
											// With isSubFolder set, files go under a folder named
											// by the record date, e.g. OutFolder\20230112.
											if (setdoc.appSettings.isSubFolder == 1)
											{
												// サブフォルダ
												sQuarivoPath += sToday;
												if (!Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
											}
											
											if (setdoc.appSettings.isSSMIX2Folder == 1)
											{
												
												// The ID is padded to six characters with spaces and
												// split into two three-character parts, each blank
												// part becoming "-". For example, 0000000123 gives
												// 000 and 000, while 12 gives 12 and -.
												string sSSMIX2Folder1To3 = sPIDZero.PadRight(6).Substring(0, 3).Trim() == "" ? "-" : sPIDZero.PadRight(6).Substring(0, 3).Trim();
												string sSSMIX2Folder4To6 = sPIDZero.PadRight(6).Substring(3, 3).Trim() == "" ? "-" : sPIDZero.PadRight(6).Substring(3, 3).Trim();
												string sSSMIX2FInfo = "OMP-11";
												
												// Each level is created only if missing, giving
												// part1\part2\full ID\date\OMP-11 below the base
												// folder.
												sQuarivoPath = sQuarivoPath + '\\' + sSSMIX2Folder1To3;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
												
												sQuarivoPath = sQuarivoPath + '\\' + sSSMIX2Folder4To6;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
												
												sQuarivoPath = sQuarivoPath + '\\' + sPIDZero;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
												
												sQuarivoPath = sQuarivoPath + '\\' + sToday;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
												
												sQuarivoPath = sQuarivoPath + '\\' + sSSMIX2FInfo;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}

											}
											
											// Every earlier file for this order in the target
											// folder is renamed before the new one arrives. The
											// cut is made at the last "_1" in the full path, e.g.
											// ..._20230112131354317_-_1 becomes
											// ..._20230112131354317_-_2.
											string[] sOldFileNames = Directory.GetFiles(sQuarivoPath, updateDataName, SearchOption.TopDirectoryOnly);
											foreach(string sOldName in sOldFileNames){
												if(sOldName.LastIndexOf("_1") > 0){														
													File.Move(sOldName,sOldName.Substring(0,sOldName.LastIndexOf("_1")) + "_2");
												}
											}
											
											// File.Copy is called without overwrite, so an
											// existing file of the same name throws and ends the
											// run in the catch.
											File.Copy(sFilePath, sQuarivoPath + "\\" + sDataName);
											frmLog.SetInfo("薬歴情報ファイル作成：" + sDataName);
										}
										
										string sSSMIXNaibuGaibu = "OMP-11";
										
										// Runs after either publishing branch, with the
										// unpadded-variable sPID, the record date and the OMP-11
										// tag.
										FTPFileCopy(sFilePath, sPID, sToday, sSSMIXNaibuGaibu);
									}
								}
								
								// Deletion comes after FTPFileCopy, which is passed the temp path.
								File.Delete(sFilePath);
							}
						}
						
				// Reached only when the loop completes.
				this.bRenameFlg = false;
				toolStripStatusLabel1.Text = "";
			}
			catch (Exception e)
			{
				toolStripStatusLabel1.Text = "";
				// The exception is logged with its message and not rethrown, so files already
				// published for earlier groups remain.
				this.WriteLog(1, "QuarivoCreateInnaiYakurekiFile エラー", e.Message);
			}
		}
		
		/// <summary>
		/// This is the same flow as QuarivoCreateInnaiYakurekiFile. It differs only in the record
		/// list it builds and in using CreatePID and CreatePV1 instead of the Quarivo variants.
		/// Changes to the naming or folder rules must be made in all three methods.
		/// </summary>
		private void CreateIngaiYakurekiFile()
		{
			try
			{
				toolStripStatusLabel1.Text = "薬歴情報の作成中．．．";
				
				aTouyakuKaisu.Clear();
				this.bGetYakurekiFlg = true;
				// The record list for this flow comes from CreateIngaiYakurekiList; everything
				// after it reads ArrYakuCheck and ArrYakureki the same way as the OMP-11 method
				// above.
				CreateIngaiYakurekiList();
				if (ArrYakuCheck.Count == 0)
				{
					
					return ;
				}
				Encoding enc;
				if (setdoc.appSettings.Encode == "utf8")
				{
					enc = Encoding.GetEncoding("UTF-8");
					if (setdoc.appSettings.BOM == 1)
					{
						enc = new UTF8Encoding(false);
					}
				}
				else if (setdoc.appSettings.Encode == "sjis")
				{
					enc = Encoding.GetEncoding("Shift-JIS");
				}
				else
				{
					enc = Encoding.GetEncoding("csISO2022JP");
				}
				
				DateTime dtNow = System.DateTime.Now;

				string sToday = string.Format("{0:yyyyMMdd}", dtNow);
				string sToday2 = string.Format("{0:yyyyMMddHHmmss.fff}", dtNow);
				sToday2 = sToday2.Replace(".", "");
				
				string sRyakuDate = string.Format("{0:yyMMdd}", dtNow);
				int iID = -1;
				
						this.bRenameFlg = true;
						
						for (int i = 0; i < ArrYakuCheck.Count; i++)
						{
							// The date strings are reset at the top of every iteration, so a
							// record with an empty Sryymd uses the run date rather than the
							// previous group's date.
							sToday = string.Format("{0:yyyyMMdd}", dtNow);
							sRyakuDate = string.Format("{0:yyMMdd}", dtNow);
							int iYmd = int.Parse(ArrYakuCheck[i].ToString());
							
							// Only the first entry of a checked row starts a file; entries of an
							// unchecked row are all skipped.
							if ((bool)dataGridView2[0, iYmd].Value && iID != iYmd)
							{
								
								
								iID = iYmd;
								
								SinryoData curSindata = (SinryoData) ArrYakureki[i];
								
								if (curSindata.Sryymd != "")
								{
									DateTime dDateTime = DateTime.Parse(curSindata.Sryymd);
									
									sToday = dDateTime.ToString("yyyyMMdd");
									sRyakuDate = dDateTime.ToString("yyMMdd");
								}
								
								
								
								string sDenpyoNo = curSindata.DenpyoNo.ToString();
								if (sDenpyoNo.Length > 7)
								{
									sDenpyoNo = sDenpyoNo.Substring(sDenpyoNo.Length - 7);
								}
								
								// Same 15-character rule with suffix 11: date 230112 and slip 45
								// give 230112000004511, and the order ID becomes 0112000004511.
								sDenpyoNo = sRyakuDate + sDenpyoNo.PadLeft(7, '0') + "11";
								if (sDenpyoNo.Length > 15)
								{
									//調剤日と票番号だけなら15桁
									
									sDenpyoNo = sDenpyoNo.Substring(sDenpyoNo.Length - 15);
								}
								else
								{
									sDenpyoNo = sDenpyoNo.PadLeft(15, '0');
								}
								
								string sOrderID = sDenpyoNo.Substring(sDenpyoNo.Length - 13);
								
								string sPID = this.CurrentPatientID;
								string sPIDZero = this.CurrentPatientID;
								
								if (setdoc.appSettings.isZero == 1)
								{
									if (sPID.Length < setdoc.appSettings.Keta)
									{
										char[] c = setdoc.appSettings.Zeroume.ToCharArray();
										
										if (setdoc.appSettings.ZeroPlace == 0)
											sPID = sPID.PadLeft(setdoc.appSettings.Keta, c[0]);
										else
											sPID = sPID.PadRight(setdoc.appSettings.Keta, c[0]);
										
										sPIDZero = sPID;
									}
								}
								
								// Same naming as the OMP-11 method above, with one timestamp for
								// the whole run.
								string sDataName = sPIDZero + "_" + sToday + "_" + "OMP-11_" + sDenpyoNo + "_" + sToday2 + "_" + "-_1";
								string sFilePath = System.IO.Path.GetTempPath() + "\\" + sDataName;
								System.IO.StreamWriter sw = new System.IO.StreamWriter(sFilePath, false, enc);
								
								{
									// ヘッダ
									
									string sMSH = CreateMSH(sToday, "RAS^O17^RAS_O17", dtNow);
									if (sMSH != "")
									{
										this.WriteLine(sw, sMSH);
									}
									else
									{
										if (this.bNowAutoMode)
										{
											frmLog.SetInfo("MSHの作成に失敗しました。この患者の薬歴情報出力を中断します。");
										}
										else
										{
											MessageBox.Show("MSHの作成に失敗しました");
										}
										toolStripStatusLabel1.Text = "";
										return ;
									}
								}
								
								{
									// 患者情報
									
									string sPID12 = CreatePID();
									if (sPID12 != "")
									{
										
										this.WriteLine(sw, sPID12);
									}
									else
									{
										if (this.bNowAutoMode)
										{
											frmLog.SetInfo("PIDの作成に失敗しました。この患者の薬歴情報出力を中断します。");
										}
										else
										{
											MessageBox.Show("PIDの作成に失敗しました");
										}
										toolStripStatusLabel1.Text = "";
										return ;
									}
								}
								
								{
									string sPV = CreatePV1();
									if (sPV != "")
									{
										
										this.WriteLine(sw, sPV);
									}
									else
									{
										if (this.bNowAutoMode)
										{
											frmLog.SetInfo("PV1の作成に失敗しました。この患者の薬歴情報出力を中断します。");
										}
										else
										{
											MessageBox.Show("PV1の作成に失敗しました");
										}
										toolStripStatusLabel1.Text = "";
										return ;
									}
								}
								
								string sCurORC = "";
								string sCurOBC = "";
								
								// Records are consumed until the grid row index changes, writing
								// ORC and RXA per record with the same ORC merging as above.
								for (int j = i; j < ArrYakuCheck.Count; j++)
								{
									
									
									int iYmd2 = int.Parse(ArrYakuCheck[j].ToString());
									
									if (iYmd != iYmd2)
									{
										break;
									}
									// ORC
									string sORC = CreateORC(j, sOrderID);
									// Identical consecutive ORC text is written once, and the held
									// RXR of the previous block is written just before a new ORC.
									if (sORC != "")
									{
										
										
										//兎野結合しない場合はすべて書き込む
										if (sORC != sCurORC)
										{
										
											//兎野結合で袋の終わり前に次の袋のORCが出現した場合袋が続いているので書き込まない
											if (sCurORC != "" && sCurOBC != "")
											{
												this.WriteLine(sw, sCurOBC);
											}
											this.WriteLine(sw, sORC);
											sCurORC = sORC;
										}
									}
									else
									{
										if (this.bNowAutoMode)
										{
											frmLog.SetInfo("ORCの作成に失敗しました。この患者の薬歴情報出力を中断します。");
										}
										else
										{
											MessageBox.Show("ORCの作成に失敗しました");
										}
										toolStripStatusLabel1.Text = "";
										return ;
									}
									
									// RXA
									
									string sRXA = CreateRXA(j);
									if (sRXA != "")
									{
										
										
										this.WriteLine(sw, sRXA);
									}
									else
									{
										if (this.bNowAutoMode)
										{
											frmLog.SetInfo("RXAの作成に失敗しました。この患者の薬歴情報出力を中断します。");
										}
										else
										{
											MessageBox.Show("RXAの作成に失敗しました");
										}
										toolStripStatusLabel1.Text = "";
										return ;
									}
									//兎野結合
									// RXR
									sCurOBC = CreateRXR(j);
									
								}
								//兎野結合
								if (sCurOBC != "")
								{
									// Closes the last block with the RXR of the group's final
									// record.
									this.WriteLine(sw, sCurOBC);
								}
								
								if (setdoc.appSettings.fscr == 1)
								{
									sw.Write(char.ConvertFromUtf32(28) + "\r");
								}
								sw.Close();

								// Matches every earlier file for this patient, date and slip so it
								// can be renamed from _1 to _2.
								string updateDataName = sPIDZero + "_" + sToday + "_" + "OMP-11_" + sDenpyoNo + "_" + "*";
								{
									bool bFileExist = true;
									if (bFileExist)
									{
										
										if (setdoc.appSettings.isTransaction == 1)
										{
											// The transaction header has the same layout as in the
											// OMP-11 method above, built from lOrderNO padded to
											// 15 digits.
											string SeqNo = string.Format("{0:D15}", lOrderNO);
											string sHeader = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + sPID + "," + sToday + ",OMP-11," + SeqNo + ",INS," + setdoc.appSettings.SinryoKa + "," + sToday2;
											MargeTransaction(sFilePath, sHeader);
											frmLog.SetInfo("薬歴情報ファイル作成：" + sTRFileName);
										}
										else
										{
											string sQuarivoPath = setdoc.appSettings.OutFolder + "\\";
											
											if (setdoc.appSettings.isSubFolder == 1)
											{
												// サブフォルダ
												sQuarivoPath += sToday;
												if (!Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
											}
											
											if (setdoc.appSettings.isSSMIX2Folder == 1)
											{
												
												// Blank three-character parts of the space-padded ID
												// become "-" folder names.
												string sSSMIX2Folder1To3 = sPIDZero.PadRight(6).Substring(0, 3).Trim() == "" ? "-" : sPIDZero.PadRight(6).Substring(0, 3).Trim();
												string sSSMIX2Folder4To6 = sPIDZero.PadRight(6).Substring(3, 3).Trim() == "" ? "-" : sPIDZero.PadRight(6).Substring(3, 3).Trim();
												string sSSMIX2FInfo = "OMP-11";
												
												sQuarivoPath = sQuarivoPath + '\\' + sSSMIX2Folder1To3;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
												
												sQuarivoPath = sQuarivoPath + '\\' + sSSMIX2Folder4To6;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
												
												sQuarivoPath = sQuarivoPath + '\\' + sPIDZero;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
												
												sQuarivoPath = sQuarivoPath + '\\' + sToday;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
												
												sQuarivoPath = sQuarivoPath + '\\' + sSSMIX2FInfo;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}

											}
											
											// Earlier files are renamed before the copy, so only
											// the newest file for the order keeps the _1 ending.
											string[] sOldFileNames = Directory.GetFiles(sQuarivoPath, updateDataName, SearchOption.TopDirectoryOnly);
											foreach(string sOldName in sOldFileNames){
												if(sOldName.LastIndexOf("_1") > 0){														
													File.Move(sOldName,sOldName.Substring(0,sOldName.LastIndexOf("_1")) + "_2");
												}
											}
											
											File.Copy(sFilePath, sQuarivoPath + "\\" + sDataName);
											frmLog.SetInfo("薬歴情報ファイル作成：" + sDataName);
										}
										
										string sSSMIXNaibuGaibu = "OMP-11";
										
										// The temp file is sent after publishing and deleted right
										// after this call.
										FTPFileCopy(sFilePath, sPID, sToday, sSSMIXNaibuGaibu);
									}
								}
								
								File.Delete(sFilePath);
							}
						}
						
				this.bRenameFlg = false;
				toolStripStatusLabel1.Text = "";
			}
			catch (Exception e)
			{
				toolStripStatusLabel1.Text = "";
				// Failures are logged with the method name and the exception message; the
				// exception does not propagate.
				this.WriteLog(1, "CreateIngaiYakurekiFile エラー", e.Message);
			}
		}
		
		/// <summary>
		/// Builds OMP-01 RDE^O11 files for every group from CreateYakurekiList, with no checkbox
		/// test. Each record writes ORC, RXE, TQ1 and RXR with no ORC merging.
		/// </summary>
		private void QuarivoCreateYakurekiFile()
		{
			try
			{
				toolStripStatusLabel1.Text = "薬歴情報の作成中．．．";
				
				aTouyakuKaisu.Clear();
				this.bGetYakurekiFlg = true;
				CreateYakurekiList();
				if (ArrYakuCheck.Count == 0)
				{
					
					return ;
				}
				
				Encoding enc;
				if (setdoc.appSettings.Encode == "utf8")
				{
					enc = Encoding.GetEncoding("UTF-8");
					if (setdoc.appSettings.BOM == 1)
					{
						enc = new UTF8Encoding(false);
					}
				}
				else if (setdoc.appSettings.Encode == "sjis")
				{
					enc = Encoding.GetEncoding("Shift-JIS");
				}
				else
				{
					enc = Encoding.GetEncoding("csISO2022JP");
				}
				
				// iID holds the last grid row handled, so only the first entry of each group
				// starts a file.
				int iID = -1;
				
						this.bRenameFlg = true;
						
						for (int i = 0; i < ArrYakuCheck.Count; i++)
						{
							// dtNow is taken for each entry, so files written in one run carry
							// different timestamps and MSH times.
							DateTime dtNow = System.DateTime.Now;

							string sToday = string.Format("{0:yyyyMMdd}", dtNow);
							string sToday2 = string.Format("{0:yyyyMMddHHmmss.fff}", dtNow);
							sToday2 = sToday2.Replace(".", "");
							string sRyakuDate = string.Format("{0:yyMMdd}", dtNow);
							int iYmd = int.Parse(ArrYakuCheck[i].ToString());
							// There is no grid checkbox test here: every group is exported.
							if (iID != iYmd)
							{
								
								iID = iYmd;
								
								SinryoData curSindata = (SinryoData) ArrYakureki[i];
								
								if (curSindata.Sryymd != "")
								{
									DateTime dDateTime = DateTime.Parse(curSindata.Sryymd);
									
									sToday = dDateTime.ToString("yyyyMMdd");
									sRyakuDate = dDateTime.ToString("yyMMdd");
								}
								
								
								
								string sDenpyoNo = curSindata.DenpyoNo.ToString();
								if (sDenpyoNo.Length > 7)
								{
									sDenpyoNo = sDenpyoNo.Substring(sDenpyoNo.Length - 7);
								}
								
								// The suffix is 01, e.g. 230112 + 2345678 + 01 = 230112234567801,
								// giving order ID 0112234567801.
								sDenpyoNo = sRyakuDate + sDenpyoNo.PadLeft(7, '0') + "01";
								if (sDenpyoNo.Length > 15)
								{
									//調剤日と票番号だけなら15桁
									
									sDenpyoNo = sDenpyoNo.Substring(sDenpyoNo.Length - 15);
								}
								else
								{
									sDenpyoNo = sDenpyoNo.PadLeft(15, '0');
								}
								
								string sOrderID = sDenpyoNo.Substring(sDenpyoNo.Length - 13);
								
								string sPID = this.CurrentPatientID;
								string sPIDZero = this.CurrentPatientID;
								
								if (setdoc.appSettings.isZero == 1)
								{
									if (sPID.Length < setdoc.appSettings.Keta)
									{
										char[] c = setdoc.appSettings.Zeroume.ToCharArray();
										
										if (setdoc.appSettings.ZeroPlace == 0)
											sPID = sPID.PadLeft(setdoc.appSettings.Keta, c[0]);
										else
											sPID = sPID.PadRight(setdoc.appSettings.Keta, c[0]);
										
										sPIDZero = sPID;
									}
								}
								
								// Example name:
								// 0000000123_20230112_OMP-01_230112234567801_20230112131354317_-_1.
								string sDataName = sPIDZero + "_" + sToday + "_" + "OMP-01_" + sDenpyoNo  + "_" + sToday2 + "_" +"-_1";
								string sFilePath = System.IO.Path.GetTempPath() + "\\" + sDataName;
								System.IO.StreamWriter sw = new System.IO.StreamWriter(sFilePath, false, enc);
								
								{
									// MSH carries the RDE^O11 message type.
									string sMSH = CreateMSH(sToday, "RDE^O11^RDE_O11", dtNow);
									if (sMSH != "")
									{
										this.WriteLine(sw, sMSH);
									}
									else
									{
										if (this.bNowAutoMode)
										{
											frmLog.SetInfo("MSHの作成に失敗しました。この患者の薬歴情報出力を中断します。");
										}
										else
										{
											MessageBox.Show("MSHの作成に失敗しました");
										}
										toolStripStatusLabel1.Text = "";
										return ;
									}
								}
								
								{
									string sPID12 = CreatePID();
									if (sPID12 != "")
									{
										
										this.WriteLine(sw, sPID12);
									}
									else
									{
										if (this.bNowAutoMode)
										{
											frmLog.SetInfo("PIDの作成に失敗しました。この患者の薬歴情報出力を中断します。");
										}
										else
										{
											MessageBox.Show("PIDの作成に失敗しました");
										}
										toolStripStatusLabel1.Text = "";
										return ;
									}
								}
								
								{
									string sPV = CreatePV1();
									if (sPV != "")
									{
										
										this.WriteLine(sw, sPV);
									}
									else
									{
										if (this.bNowAutoMode)
										{
											frmLog.SetInfo("PV1の作成に失敗しました。この患者の薬歴情報出力を中断します。");
										}
										else
										{
											MessageBox.Show("PV1の作成に失敗しました");
										}
										toolStripStatusLabel1.Text = "";
										return ;
									}
								}
								
								// Each record of the group writes its four segments in fixed
								// order: ORC, RXE, TQ1, RXR. Any empty segment aborts the whole
								// run.
								for (int j = i; j < ArrYakuCheck.Count; j++)
								{
									
									
									int iYmd2 = int.Parse(ArrYakuCheck[j].ToString());
									
									if (iYmd != iYmd2)
									{
										break;
									}
									
									{
										string sORC = CreateORC(j, sOrderID);
										if (sORC != "")
										{
											
											
											// Every record gets its own ORC, even when the text
											// repeats.
											this.WriteLine(sw, sORC);
										}
										else
										{
											if (this.bNowAutoMode)
											{
												frmLog.SetInfo("ORCの作成に失敗しました。この患者の薬歴情報出力を中断します。");
											}
											else
											{
												MessageBox.Show("ORCの作成に失敗しました");
											}
											toolStripStatusLabel1.Text = "";
											return ;
										}
									}
									
									{
										string sRXE = CreateRXE(j);
										if (sRXE != "")
										{
											
											
											this.WriteLine(sw, sRXE);
										}
										else
										{
											if (this.bNowAutoMode)
											{
												frmLog.SetInfo("RXEの作成に失敗しました。この患者の薬歴情報出力を中断します。");
											}
											else
											{
												MessageBox.Show("RXEの作成に失敗しました");
											}
											toolStripStatusLabel1.Text = "";
											return ;
										}
									}
									
									{
										// The TQ1 result is held in a variable named sRXR; it is
										// the TQ1 segment.
										string sRXR = CreateTQ1(j);
										if (sRXR != "")
										{
											
											
											this.WriteLine(sw, sRXR);
										}
										else
										{
											if (this.bNowAutoMode)
											{
												frmLog.SetInfo("TQ1の作成に失敗しました。この患者の薬歴情報出力を中断します。");
											}
											else
											{
												MessageBox.Show("TQ1の作成に失敗しました");
											}
											toolStripStatusLabel1.Text = "";
											return ;
										}
									}
									
									{
										// Unlike the OMP-11 flows, an empty RXR is a failure here
										// and ends the run.
										string sRXR = CreateRXR(j);
										if (sRXR != "")
										{
											
											
											this.WriteLine(sw, sRXR);
										}
										else
										{
											if (this.bNowAutoMode)
											{
												frmLog.SetInfo("RXRの作成に失敗しました。この患者の薬歴情報出力を中断します。");
											}
											else
											{
												MessageBox.Show("RXRの作成に失敗しました");
											}
											toolStripStatusLabel1.Text = "";
											return ;
										}
									}
								}
								
								// Optional end-of-block pair: character 28 followed by a carriage
								// return.
								if (setdoc.appSettings.fscr == 1)
								{
									sw.Write(char.ConvertFromUtf32(28) + "\r");
								}
								sw.Close();

								//確認用
								string updateDataName = sPIDZero + "_" + sToday + "_" + "OMP-01_" + sDenpyoNo + "_" + "*";
								{
									bool bFileExist = true;
									if (bFileExist)
									{
										// The transaction header uses OMP-01 as the data type;
										// otherwise it has the same layout as the OMP-11 header.
										if (setdoc.appSettings.isTransaction == 1)
										{
											string SeqNo = string.Format("{0:D15}", lOrderNO);
											string sHeader = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + sPID + "," + sToday + ",OMP-01," + SeqNo + ",INS," + setdoc.appSettings.SinryoKa + "," + sToday2;
											MargeTransaction(sFilePath, sHeader);
											// This branch logs sTRFileName, not sDataName.
											frmLog.SetInfo("薬歴オーダー情報ファイル作成：" + sTRFileName);
										}
										else
										{
											string sQuarivoPath = setdoc.appSettings.OutFolder + "\\";
											
											if (setdoc.appSettings.isSubFolder == 1)
											{
												// サブフォルダ
												sQuarivoPath += sToday;
												if (!Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
											}
											
											if (setdoc.appSettings.isSSMIX2Folder == 1)
											{
												
												// Same split as above: e.g. 0000000123 gives folders
												// 000 and 000, then the full ID, the date and
												// OMP-01.
												string sSSMIX2Folder1To3 = sPIDZero.PadRight(6).Substring(0, 3).Trim() == "" ? "-" : sPIDZero.PadRight(6).Substring(0, 3).Trim();
												string sSSMIX2Folder4To6 = sPIDZero.PadRight(6).Substring(3, 3).Trim() == "" ? "-" : sPIDZero.PadRight(6).Substring(3, 3).Trim();
												string sSSMIX2FInfo = "OMP-01";
												
												sQuarivoPath = sQuarivoPath + '\\' + sSSMIX2Folder1To3;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
												
												sQuarivoPath = sQuarivoPath + '\\' + sSSMIX2Folder4To6;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
												
												sQuarivoPath = sQuarivoPath + '\\' + sPIDZero;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
												
												sQuarivoPath = sQuarivoPath + '\\' + sToday;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}
												
												sQuarivoPath = sQuarivoPath + '\\' + sSSMIX2FInfo;
												if (! Directory.Exists(sQuarivoPath))
												{
													Directory.CreateDirectory(sQuarivoPath);
												}

											}

											// Renames earlier OMP-01 files for the same patient,
											// date and slip from _1 to _2 before the new file is
											// copied.
											string[] sOldFileNames = Directory.GetFiles(sQuarivoPath, updateDataName, SearchOption.TopDirectoryOnly);
											foreach(string sOldName in sOldFileNames){
												if(sOldName.LastIndexOf("_1") > 0){														
													File.Move(sOldName,sOldName.Substring(0,sOldName.LastIndexOf("_1")) + "_2");
												}
											}
											
											// The copy throws if a file with this exact name
											// already exists, ending the run in the catch.
											File.Copy(sFilePath, sQuarivoPath + "\\" + sDataName);
											frmLog.SetInfo("薬歴オーダー情報ファイル作成：" + sDataName);
										}
										
										string sSSMIXNaibuGaibu = "OMP-01";
										
										// The FTP step gets the OMP-01 tag.
										FTPFileCopy(sFilePath, sPID, sToday, sSSMIXNaibuGaibu);
									}
								}

								// The temp file is removed after the FTP call.
								File.Delete(sFilePath);
							}
						}
						
				// Reached only when every group has been written.
				this.bRenameFlg = false;
				toolStripStatusLabel1.Text = "";
			}
			catch (Exception e)
			{
				toolStripStatusLabel1.Text = "";
				// Logged under this method's name; files already written stay in place.
				this.WriteLog(1, "QuarivoCreateYakurekiFile エラー", e.Message);
			}
		}
	}
}
