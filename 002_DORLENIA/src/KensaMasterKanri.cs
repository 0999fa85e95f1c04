/*
 * Keeps a master table of test items in memory, each row holding a name, a code, a rece code and a
 * JLAC code, and answers lookups of a name or JLAC code by code, or of a code by JLAC code. Rows
 * live in list, and three hashtables map each non-empty code value to its row's position in list,
 * so every lookup is a hash probe followed by an index into list. CreateKensaList loads kensa.dat
 * from the application folder. CreateKensaListFile replaces the table from a chosen CSV file,
 * CreateKensaListFileOW merges one into the current table, and both then rewrite kensa.dat from
 * list. All files are read and written as comma-separated Shift_JIS text.
 */
using System.Collections;
using System.IO;

namespace DORLENIA
{
	public class KensaMaster
	{
		/// <summary>
		/// 検査コードのハッシュ 	
		/// </summary>
		private Hashtable _htCodeIndex;
		/// <summary>
		/// JLAC10コードのハッシュ 	
		/// </summary>
		private Hashtable _htJLACIndex;
		/// <summary>
		/// レセプトコードのハッシュ 	
		/// </summary>
		private Hashtable _htReceCodeIndex;

		/// <summary>
		/// constructor
		/// </summary>
		public KensaMaster()
		{
			// Each table maps a code string to the position of its row in list. Empty codes are
			// never entered, so a row with an empty code is absent from that table.
			_htCodeIndex = new Hashtable();
			_htReceCodeIndex = new Hashtable();
			_htJLACIndex = new Hashtable();
			list = new ArrayList();

		}

		/// <summary>
		///  検査ファイルをインポートします。
		/// </summary>
		public void CreateKensaList()
		{
			// kensa.datが存在する場合
			if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\kensa.dat"))
			{
				// Records are read in the field order name, code, rece code, JLAC, which is the
				// order the writers below produce, so a written kensa.dat reads back into the same
				// layout. If kensa.dat is missing, nothing is cleared and the current table stays
				// as it is.
				using (Microsoft.VisualBasic.FileIO.TextFieldParser sr = new Microsoft.VisualBasic.FileIO.TextFieldParser(System.Windows.Forms.Application.StartupPath + "\\kensa.dat", System.Text.Encoding.GetEncoding("Shift_JIS")))
				{
					string[] parts;
					KensaMasterData kdata;

					// The list and all three indexes are cleared together, because positions left
					// in an index would point at the wrong rows if only one side were reset.
					list.Clear();
					_htCodeIndex.Clear();
					_htReceCodeIndex.Clear();
					_htJLACIndex.Clear();

					sr.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
					sr.SetDelimiters(",");

					//kensaファイルの内容をarraylistに登録
					while (!sr.EndOfData)
					{
						parts =sr.ReadFields();
						kdata = new KensaMasterData();
						kdata.Name = parts[0].ToString();
						kdata.Code = parts[1].ToString();
						kdata.ReceCode = parts[2].ToString();
						kdata.JLAC = parts[3].ToString();
						// AddMaster drops a row whose code, rece code or JLAC is already indexed,
						// so after loading, list can be shorter than the file.
						AddMaster(kdata);
					}
				}
			}
		}

		/// <summary>
		/// 検査ファイルからの件数取得します。
		/// </summary>
		public int GetKensaListCount()
		{
			// Counts raw text lines, not parsed rows, so rows that AddMaster dropped as duplicates
			// are still counted and the result can differ from list.Count. Returns 0 when
			// kensa.dat is missing.
			int line = 0;

			// kensa.datが存在する場合
			if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\kensa.dat"))
			{
				using (StreamReader sr = new StreamReader(System.Windows.Forms.Application.StartupPath + "\\kensa.dat", System.Text.Encoding.GetEncoding("Shift_JIS")))
				{
					while (sr.ReadLine() != null)
					{
						line++;
					}
				}
			}
			return line;
		}

		/// <summary>
		///  新規の検査ファイルを作成します。
		/// </summary>
		public void CreateKensaListFile(string sFileName,bool bcol1,int col1,bool bcol2,int col2,bool bcol3,int col3,bool bcol4,int col4)
		{
			// Same as the overload below, with no header row to skip.
			CreateKensaListFile(sFileName,bcol1,col1 ,bcol2 ,col2 ,bcol3 ,col3 ,bcol4 ,col4 ,false);
		}

		/// <summary>
		///  新規の検査ファイルを作成します。
		/// </summary>
		public void CreateKensaListFile(string sFileName,bool bcol1,int col1,bool bcol2,int col2,bool bcol3,int col3,bool bcol4,int col4,bool bHeader)
		{
			// 指定ファイルが存在する場合
			if (File.Exists(sFileName))
			{
				using (Microsoft.VisualBasic.FileIO.TextFieldParser sr = new Microsoft.VisualBasic.FileIO.TextFieldParser(sFileName, System.Text.Encoding.GetEncoding("Shift_JIS")))
				{
					// max is the largest configured column, taken even for columns whose flag is
					// off. Example: col1=0, col2=2, col3=5, col4=1 gives max 5, so only rows with
					// at least six fields are used, and shorter rows are skipped without error.
					int max = col1;
					if (max < col2)
					{
						max = col2;
					}
					if (max < col3)
					{
						max = col3;
					}
					if (max < col4)
					{
						max = col4;
					}

					string[] parts;
					KensaMasterData kdata;

					// Unlike the OW variant, this import replaces the whole table, so the result
					// holds only rows from sFileName.
					list.Clear();
					_htCodeIndex.Clear();
					_htReceCodeIndex.Clear();
					_htJLACIndex.Clear();

					// An exception ends reading and is passed on to the caller, so kensa.dat is
					// not rewritten.
					try 
					{
						sr.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
						sr.SetDelimiters(",");
						//指定ファイルの内容をarraylistに登録
						while (!sr.EndOfData)
						{
							parts = sr.ReadFields();
							// bHeader is reused as a one-shot flag: it drops the first record and
							// is false for every later one.
							if (bHeader)
							{
								bHeader = false;
							}
							else 
							{
								if (parts.Length > max)
								{
									kdata = new KensaMasterData();
									// A column whose flag is off leaves that field as the empty
									// string set by the KensaMasterData constructor. An empty code
									// is not indexed and so never blocks another row.
									if (bcol1)
									{
										kdata.Name = parts[col1].ToString();
									}
									if (bcol2)
									{
										kdata.Code = parts[col2].ToString();
									}
									if (bcol3)
									{
										kdata.ReceCode = parts[col3].ToString();
									}
									if (bcol4)
									{
										kdata.JLAC = parts[col4].ToString();
									}
									AddMaster(kdata);
								}
							}
						}
					}
					catch
					{
						throw;
					}
				}
				//上記ファイルをkensa.datに出力
				using (StreamWriter swrite = new StreamWriter(System.Windows.Forms.Application.StartupPath + "\\kensa.dat", false, System.Text.Encoding.GetEncoding("Shift_JIS")))
				{
					string strCSV;
					KensaMasterData kdata;
					// kensa.dat is overwritten, not appended, and rows are written in list order.
					// The name is passed through CsvName, so a comma or quote in it survives the
					// reread by CreateKensaList.
					for(int i=0;i<list.Count;i++)
					{
						strCSV = "";
						kdata = (KensaMasterData)list[i];
						strCSV = YakuzaiMaster.CsvName(kdata.Name.ToString()) + "," + kdata.Code.ToString()+","+kdata.ReceCode.ToString()+","+kdata.JLAC.ToString();
						swrite.WriteLine(strCSV);
					}
					swrite.Close();
				}

			}
		}

		/// <summary>
		///  新規の検査ファイルを作成します。
		/// </summary>
		public void CreateKensaListFileOW(string sFileName,bool bcol1,int col1,bool bcol2,int col2,bool bcol3,int col3,bool bcol4,int col4,bool bHeader,bool codemach,bool recemach,bool jlacmach)
		{
			// 指定ファイルが存在する場合
			if (File.Exists(sFileName))
			{
				using (Microsoft.VisualBasic.FileIO.TextFieldParser sr = new Microsoft.VisualBasic.FileIO.TextFieldParser(sFileName, System.Text.Encoding.GetEncoding("Shift_JIS")))
				{
					// Column checks and header handling are the same as in CreateKensaListFile.
					int max = col1;
					if (max < col2)
					{
						max = col2;
					}
					if (max < col3)
					{
						max = col3;
					}
					if (max < col4)
					{
						max = col4;
					}

					// The table is not cleared here, so incoming rows are merged into the rows
					// already in list and those rows keep their positions.
					string[] parts;
					KensaMasterData kdata;

					// A parse error ends the loop and is passed on, so kensa.dat is not rewritten.
					try 
					{
						sr.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
						sr.SetDelimiters(",");
						//指定ファイルの内容をarraylistに登録
						while (!sr.EndOfData)
						{
							parts = sr.ReadFields();
							if (bHeader)
							{
								bHeader = false;
							}
							else 
							{
								if (parts.Length > max)
								{
									kdata = new KensaMasterData();
									if (bcol1)
									{
										kdata.Name = parts[col1].ToString();
									}
									if (bcol2)
									{
										kdata.Code = parts[col2].ToString();
									}
									if (bcol3)
									{
										kdata.ReceCode = parts[col3].ToString();
									}
									if (bcol4)
									{
										kdata.JLAC = parts[col4].ToString();
									}
									// The flag-taking AddMaster overload lets a row update an
									// existing row instead of being dropped as a duplicate.
									AddMaster(kdata,codemach,recemach,jlacmach);
								}
							}
						}
					}
					catch
					{
						throw;
					}
				}
				//上記ファイルをkensa.datに出力
				using (StreamWriter swrite = new StreamWriter(System.Windows.Forms.Application.StartupPath + "\\kensa.dat", false, System.Text.Encoding.GetEncoding("Shift_JIS")))
				{
					string strCSV;
					KensaMasterData kdata;
					for(int i=0;i<list.Count;i++)
					{
						strCSV = "";
						kdata = (KensaMasterData)list[i];
						strCSV = YakuzaiMaster.CsvName(kdata.Name.ToString()) + "," + kdata.Code.ToString()+","+kdata.ReceCode.ToString()+","+kdata.JLAC.ToString();
						swrite.WriteLine(strCSV);
					}
					swrite.Close();
				}

			}
		}

		/// <summary>
		/// 検査マスタを登録します。
		/// </summary>
		private void AddMaster(KensaMasterData kdata)
		{
			// A row is added only if none of its codes is indexed yet. An empty code never
			// matches, because empty codes are never entered. Example: if row 0 holds code C1, an
			// incoming row with code C1 and a new JLAC is dropped whole, and its JLAC is not
			// indexed either.
			if (!_htCodeIndex.ContainsKey(kdata.Code) && !_htReceCodeIndex.ContainsKey(kdata.ReceCode) && !_htJLACIndex.ContainsKey(kdata.JLAC))
			{
				list.Add(kdata);
				if (kdata.Code != "")
				{
					// list.Count - 1 is the position of the row just added.
					_htCodeIndex.Add(kdata.Code,list.Count - 1);
				}
				if (kdata.ReceCode != "")
				{
					_htReceCodeIndex.Add(kdata.ReceCode,list.Count - 1);
				}
				if (kdata.JLAC != "")
				{
					_htJLACIndex.Add(kdata.JLAC,list.Count - 1);
				}
			}
		}

		/// <summary>
		/// 検査マスタを登録します。
		/// </summary>
		private void AddMaster(KensaMasterData kdata,bool bCodeCheck,bool bReceCodeCheck,bool bJLACCheck)
		{
			// With all three flags set, a row updates an existing one only when code, rece code
			// and JLAC all point at the same row. Any other case goes to the plain AddMaster,
			// which still drops the row if one of its codes is taken. If the code flag is set but
			// not all three are, control falls through to the code-only match below.
			if (bCodeCheck)
			{
				if (bReceCodeCheck)
				{
					if (bJLACCheck)
					{
						if (_htCodeIndex.ContainsKey(kdata.Code) && _htReceCodeIndex.ContainsKey(kdata.ReceCode) && _htJLACIndex.ContainsKey(kdata.JLAC))
						{
							int ciCode = (int)_htCodeIndex[kdata.Code];
							int ciReceCode = (int)_htReceCodeIndex[kdata.ReceCode];
							int ciJlacCode = (int)_htJLACIndex[kdata.JLAC];

							if (ciCode == ciReceCode && ciCode == ciJlacCode)
							{
								KensaMasterData ckdata = (KensaMasterData)list[ciCode];
								// Remove then insert at the same index keeps every stored index
								// valid.
								list.RemoveAt(ciCode);
								// Name and codes are overwritten only by non-empty incoming
								// values, so a blank cell keeps the stored value. All three codes
								// already equal the lookup keys, so no index changes.
								if (kdata.Name != "")
								{
									ckdata.Name = kdata.Name;
								}
								if (kdata.Code != "")
								{
									ckdata.Code = kdata.Code;
								}
								if (kdata.ReceCode != "")
								{
									ckdata.ReceCode = kdata.ReceCode;
								}
								if (kdata.JLAC != "")
								{
									ckdata.JLAC = kdata.JLAC;
								}
								list.Insert(ciCode,ckdata);
								return;
							}
							else
							{
								AddMaster(kdata);
								return;
							}
						}
						else
						{
							AddMaster(kdata);
							return;
						}
					}
				}
			}
			// Single-key matching, with code taking precedence over rece code and rece code over
			// JLAC. The stored row found by the key is updated in place. The key it was found by
			// stays the same, while the other codes may change, so their index entries are moved
			// with MoveIndexKey to point at that row's position.
			if (bCodeCheck)
			{
				if (_htCodeIndex.ContainsKey(kdata.Code))
				{
					int ciCode = (int)_htCodeIndex[kdata.Code];
					KensaMasterData ckdata = (KensaMasterData)list[ciCode];
					list.RemoveAt(ciCode);
					if (kdata.Name != "")
					{
						ckdata.Name = kdata.Name;
					}
					if (kdata.Code != "")
					{
						ckdata.Code = kdata.Code;
					}
					if (kdata.ReceCode != "")
					{
						YakuzaiMaster.MoveIndexKey(_htReceCodeIndex, ckdata.ReceCode, kdata.ReceCode, ciCode);
						ckdata.ReceCode = kdata.ReceCode;
					}
					if (kdata.JLAC != "")
					{
						YakuzaiMaster.MoveIndexKey(_htJLACIndex, ckdata.JLAC, kdata.JLAC, ciCode);
						ckdata.JLAC = kdata.JLAC;
					}
					list.Insert(ciCode,ckdata);
				}
				else
				{
					AddMaster(kdata);
				}
			}
			else if (bReceCodeCheck)
			{
				// Reached only with the code flag off, so matching goes by rece code.
				if (_htReceCodeIndex.ContainsKey(kdata.ReceCode))
				{
					int ciCode = (int)_htReceCodeIndex[kdata.ReceCode];
					KensaMasterData ckdata = (KensaMasterData)list[ciCode];
					list.RemoveAt(ciCode);
					if (kdata.Name != "")
					{
						ckdata.Name = kdata.Name;
					}
					if (kdata.Code != "")
					{
						YakuzaiMaster.MoveIndexKey(_htCodeIndex, ckdata.Code, kdata.Code, ciCode);
						ckdata.Code = kdata.Code;
					}
					if (kdata.ReceCode != "")
					{
						ckdata.ReceCode = kdata.ReceCode;
					}
					if (kdata.JLAC != "")
					{
						YakuzaiMaster.MoveIndexKey(_htJLACIndex, ckdata.JLAC, kdata.JLAC, ciCode);
						ckdata.JLAC = kdata.JLAC;
					}
					list.Insert(ciCode,ckdata);
				}
				else
				{
					AddMaster(kdata);
				}
			}
			else if (bJLACCheck)
			{
				// Reached only when both the code flag and the rece code flag are off.
				if (_htJLACIndex.ContainsKey(kdata.JLAC))
				{
					int jlaccode = (int)_htJLACIndex[kdata.JLAC];
					KensaMasterData ckdata = (KensaMasterData)list[jlaccode];
					list.RemoveAt(jlaccode);
					if (kdata.Name != "")
					{
						ckdata.Name = kdata.Name;
					}
					if (kdata.Code != "")
					{
						YakuzaiMaster.MoveIndexKey(_htCodeIndex, ckdata.Code, kdata.Code, jlaccode);
						ckdata.Code = kdata.Code;
					}
					if (kdata.ReceCode != "")
					{
						YakuzaiMaster.MoveIndexKey(_htReceCodeIndex, ckdata.ReceCode, kdata.ReceCode, jlaccode);
						ckdata.ReceCode = kdata.ReceCode;
					}
					if (kdata.JLAC != "")
					{
						ckdata.JLAC = kdata.JLAC;
					}
					list.Insert(jlaccode,ckdata);
				}
				else
				{
					AddMaster(kdata);
				}
			}
			else
			{
				// With no flag set, every row goes through the plain add, which drops duplicates.
				AddMaster(kdata);
			}
		}
		/// <summary>
		/// 検査項目名称を取得します
		/// </summary>
		public string getName(string sCode)
		{
			// Returns an empty string when the code is unknown, when its stored position lies
			// outside list, or when that slot holds null.
			if (_htCodeIndex.ContainsKey(sCode))
			{
				int i = (int)_htCodeIndex[sCode];
				if (list.Count > i && i >= 0)
				{
					KensaMasterData kdata = (KensaMasterData)list[i];
					if (kdata != null)
					{
						return kdata.Name;
					}
					else 
					{
						return "";
					}
				}
				else 
				{
					return "";
				}
			}
			else 
			{
				return "";
			}
		}

		/// <summary>
		/// 検査項目コードからJLAC10コードを取得します
		/// </summary>
		public string getJlacCode(string sCode)
		{
			// Finds the row by code and returns its JLAC, with the same empty-string fallbacks as
			// getName.
			if (_htCodeIndex.ContainsKey(sCode))
			{
				int i = (int)_htCodeIndex[sCode];
				if (list.Count > i && i >= 0)
				{
					KensaMasterData kdata = (KensaMasterData)list[i];
					if (kdata != null)
					{
						return kdata.JLAC;
					}
					else 
					{
						return "";
					}
				}
				else 
				{
					return "";
				}
			}
			else 
			{
				return "";
			}
		}

		/// <summary>
		/// JLAC10コードから検査項目コードを取得します
		/// </summary>
		public string getCode(string sJLACCode)
		{
			// Reverse lookup: the JLAC index gives the row, and that row's code is returned.
			if (_htJLACIndex.ContainsKey(sJLACCode))
			{
				int i = (int)_htJLACIndex[sJLACCode];
				if (list.Count > i && i >= 0)
				{
					KensaMasterData kdata = (KensaMasterData)list[i];
					if (kdata != null)
					{
						return kdata.Code;
					}
					else 
					{
						return "";
					}
				}
				else 
				{
					return "";
				}
			}
			else 
			{
				return "";
			}
		}

		/// <summary>
		/// The positions held by the three indexes refer into this list. The only reordering
		/// AddMaster does is RemoveAt followed by Insert at the same position, which keeps those
		/// positions valid.
		/// </summary>
		public ArrayList list;
	}

	public class KensaMasterData
	{
		private string _Name;
		private string _Code;
		private string _ReceCode;
		private string _Jlac;

		public string Name
		{
			get{ return _Name;}
			set{ _Name = value;}
		}

		public string Code
		{
			get{ return _Code;}
			set{ _Code = value;}
		}

		public string ReceCode
		{
			get{ return _ReceCode;}
			set{ _ReceCode = value;}
		}

		public string JLAC
		{
			get{ return _Jlac;}
			set{ _Jlac = value;}
		}


		/// <summary>
		/// All fields start as empty strings, so a column that was not imported is "" rather than
		/// null. This keeps the ToString calls in the writers and the empty checks in AddMaster
		/// working.
		/// </summary>
		public KensaMasterData()
		{
			_Name = "";
			_Code = "";
			_ReceCode = "";
			_Jlac = "";
		}
	}
}
