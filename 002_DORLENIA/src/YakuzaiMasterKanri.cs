/*
 * Keeps a master table of drug rows in memory, each with a name, a code and a HOT code, and works
 * the same way as the test-item master but with two keys. Rows live in list, and two hashtables
 * map each non-empty Code and HOTcode to the row's position in list, so a lookup is a hash probe
 * plus a list index. CreateYakuzaiList loads yakuzai.dat from the application folder.
 * CreateYakuzaiListFile replaces the table from a chosen CSV file, CreateYakuzaiListFileOW merges
 * one into it, and both then rewrite yakuzai.dat. The static helpers CsvName and MoveIndexKey are
 * also called by the test-item master.
 */
using System.Collections;
using System.IO;

namespace DORLENIA
{
	public class YakuzaiMaster
	{
		/// <summary>
		/// YJコードのハッシュ 	
		/// </summary>
		private Hashtable _htCodeIndex;
		/// <summary>
		/// HOTコードのハッシュ 	
		/// </summary>
		private Hashtable _htYJCodeIndex;

		/// <summary>
		/// constructor
		/// </summary>
		public YakuzaiMaster()
		{
			// _htCodeIndex is keyed by Code and _htYJCodeIndex by HOTcode. Each value is a
			// position in list.
			_htCodeIndex = new Hashtable();
			_htYJCodeIndex = new Hashtable();
			list = new ArrayList();
		}

		/// <summary>
		///  医薬品ファイルをインポートします。
		/// </summary>
		public void CreateYakuzaiList()
		{
			// yakuzai.datが存在する場合
			if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\yakuzai.dat"))
			{
				// Records are read as name, code, HOT code, the order the writers below produce. A
				// missing yakuzai.dat leaves the current table untouched.
				using (Microsoft.VisualBasic.FileIO.TextFieldParser sr = new Microsoft.VisualBasic.FileIO.TextFieldParser(System.Windows.Forms.Application.StartupPath + "\\yakuzai.dat", System.Text.Encoding.GetEncoding("Shift_JIS")))
				{
					string[] parts;
					YakuzaiData ydata;

					list.Clear();
					_htCodeIndex.Clear();
					_htYJCodeIndex.Clear();

					sr.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
					sr.SetDelimiters(",");

					//yakuzaiファイルの内容をarraylistに登録
					while (!sr.EndOfData)
					{
						parts = sr.ReadFields();
						ydata = new YakuzaiData();
						ydata.Name = parts[0].ToString();
						ydata.Code = parts[1].ToString();
						ydata.HOTcode = parts[2].ToString();
						// A row whose Code or HOTcode is already indexed is dropped, so list can
						// end up shorter than the file.
						AddMaster(ydata);
					}
				}
			}
		}

		/// <summary>
		/// 医薬品ファイルからの件数取得します。
		/// </summary>
		public int GetYakuzaiListCount()
		{
			// Counts raw lines, including rows dropped as duplicates, so the result can differ
			// from list.Count. Returns 0 if the file is missing.
			int line = 0;

			// yakuzai.datが存在する場合
			if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\yakuzai.dat"))
			{
				using (StreamReader sr = new StreamReader(System.Windows.Forms.Application.StartupPath + "\\yakuzai.dat", System.Text.Encoding.GetEncoding("Shift_JIS")))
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
		///  新規の医薬品ファイルを作成します。
		/// </summary>
		public void CreateYakuzaiListFile(string sFileName,bool bcol1,int col1,bool bcol2,int col2,bool bcol3,int col3)
		{
			CreateYakuzaiListFile(sFileName,bcol1,col1,bcol2,col2,bcol3,col3,false);
		}

		/// <summary>
		///  新規の医薬品ファイルを作成します。
		/// </summary>
		public void CreateYakuzaiListFile(string sFileName,bool bcol1,int col1,bool bcol2,int col2,bool bcol3,int col3,bool bHeader)
		{
			// 指定ファイルが存在する場合
			if (File.Exists(sFileName))
			{
				using (Microsoft.VisualBasic.FileIO.TextFieldParser sr = new Microsoft.VisualBasic.FileIO.TextFieldParser(sFileName, System.Text.Encoding.GetEncoding("Shift_JIS")))
				{
					// Rows with fewer than max + 1 fields are skipped. Example: col1=1, col2=0,
					// col3=3 gives max 3, so a row needs at least four fields, even when the third
					// column's flag is off.
					int max = col1;
					if (max < col2)
					{
						max = col2;
					}
					if (max < col3)
					{
						max = col3;
					}

					string[] parts;
					YakuzaiData ydata;

					// Clearing here makes this import a full replacement of the table by the
					// contents of sFileName.
					list.Clear();
					_htCodeIndex.Clear();
					_htYJCodeIndex.Clear();

					// A parse error stops reading at that row and is passed on to the caller, so
					// yakuzai.dat is not rewritten.
					try 
					{
						sr.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
						sr.SetDelimiters(",");
						//指定ファイルの内容をarraylistに登録
						while (!sr.EndOfData)
						{
							parts = sr.ReadFields();
							// bHeader skips only the first record and is false for every later
							// one.
							if (bHeader)
							{
								bHeader = false;
							}
							else 
							{
								if (parts.Length > max)
								{
									ydata = new YakuzaiData();
									if (bcol1)
									{
										ydata.Name = parts[col1].ToString();
									}
									if (bcol2)
									{
										ydata.Code = parts[col2].ToString();
									}
									if (bcol3)
									{
										ydata.HOTcode = parts[col3].ToString();
									}
									AddMaster(ydata);
								}
							}
						}
					}
					catch
					{
						throw;
					}
				}
				//上記ファイルをyakuzai.datに出力
				using (StreamWriter swrite = new StreamWriter(System.Windows.Forms.Application.StartupPath + "\\yakuzai.dat", false, System.Text.Encoding.GetEncoding("Shift_JIS")))
				{
					string strCSV;
					YakuzaiData ydata;
					// yakuzai.dat is overwritten with the rows of list in their current order, and
					// names go through CsvName so they read back as one field.
					for(int i=0;i<list.Count;i++)
					{
						strCSV = "";
						ydata = (YakuzaiData)list[i];
						strCSV = CsvName(ydata.Name.ToString()) + "," + ydata.Code.ToString()+","+ydata.HOTcode.ToString();
						swrite.WriteLine(strCSV);
					}
					swrite.Close();
				}
			}
		}

		/// <summary>
		///  新規の医薬品ファイルを作成します。
		/// </summary>
		public void CreateYakuzaiListFileOW(string sFileName,bool bcol1,int col1,bool bcol2,int col2,bool bcol3,int col3,bool bHeader,bool codemach,bool yjmach)
		{
			// 指定ファイルが存在する場合
			if (File.Exists(sFileName))
			{
				using (Microsoft.VisualBasic.FileIO.TextFieldParser sr = new Microsoft.VisualBasic.FileIO.TextFieldParser(sFileName, System.Text.Encoding.GetEncoding("Shift_JIS")))
				{
					int max = col1;
					if (max < col2)
					{
						max = col2;
					}
					if (max < col3)
					{
						max = col3;
					}

					// The table is kept here, so incoming rows are merged into existing rows
					// rather than replacing them.
					string[] parts;
					YakuzaiData ydata;

					// As in the plain import, a parse error is passed on to the caller, so
					// yakuzai.dat is not rewritten.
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
									ydata = new YakuzaiData();
									if (bcol1)
									{
										ydata.Name = parts[col1].ToString();
									}
									if (bcol2)
									{
										ydata.Code = parts[col2].ToString();
									}
									if (bcol3)
									{
										ydata.HOTcode = parts[col3].ToString();
									}
									// codemach and yjmach choose which key lets an incoming row
									// update an existing row.
									AddMaster(ydata,codemach,yjmach);
								}
							}
						}
					}
					catch
					{
						throw;
					}
				}
				//上記ファイルをyakuzai.datに出力
				using (StreamWriter swrite = new StreamWriter(System.Windows.Forms.Application.StartupPath + "\\yakuzai.dat", false, System.Text.Encoding.GetEncoding("Shift_JIS")))
				{
					string strCSV;
					YakuzaiData ydata;
					for(int i=0;i<list.Count;i++)
					{
						strCSV = "";
						ydata = (YakuzaiData)list[i];
						strCSV = CsvName(ydata.Name.ToString()) + "," + ydata.Code.ToString()+","+ydata.HOTcode.ToString();
						swrite.WriteLine(strCSV);
					}
					swrite.Close();
				}
			}
		}

		/// <summary>
		/// 医薬品マスタを登録します。
		/// </summary>
		private void AddMaster(YakuzaiData ydata)
		{
			// Adds the row only when neither of its keys is indexed yet. Empty keys are never
			// entered, so an empty Code or HOTcode does not block the row.
			if (!_htCodeIndex.ContainsKey(ydata.Code) && !_htYJCodeIndex.ContainsKey(ydata.HOTcode))
			{
				list.Add(ydata);
				if (ydata.Code != "")
				{
					_htCodeIndex.Add(ydata.Code,list.Count - 1);
				}
				if (ydata.HOTcode != "")
				{
					_htYJCodeIndex.Add(ydata.HOTcode,list.Count - 1);
				}
			}
		}

		/// <summary>
		/// マスタの名称を.datの1項目にします。カンマか"を含む名称は"で囲み、読み込み（TextFieldParser）で1項目に戻るようにします。
		/// </summary>
		public static string CsvName(string sName)
		{
			// Example: a name with no comma and no quote is returned unchanged. A,B comes back
			// wrapped in quotes, and a name holding a quote has each quote doubled and is then
			// wrapped.
			if (sName.IndexOf(',') < 0 && sName.IndexOf('"') < 0)
			{
				return sName;
			}
			return "\"" + sName.Replace("\"", "\"\"") + "\"";
		}

		/// <summary>
		/// 上書きで行（index）のコードが sOld から sNew に変わるとき、インデックスも付け替えます。
		/// sOld はこの行を指すときだけ外し、sNew は他の行が持っていないときだけ加えます。
		/// </summary>
		public static void MoveIndexKey(Hashtable ht, string sOld, string sNew, int index)
		{
			// object.Equals compares the boxed int values, and a missing sOld gives null, which
			// never matches. Example: if row 2 moves from X to Y while Y is held by row 5, X is
			// dropped and Y keeps pointing at row 5.
			if (Equals(ht[sOld], index)) ht.Remove(sOld);
			if (!ht.ContainsKey(sNew)) ht.Add(sNew, index);
		}

		/// <summary>
		/// 医薬品マスタを登録します。
		/// </summary>
		private void AddMaster(YakuzaiData ydata,bool bCodeCheck,bool bYJCheck)
		{
			// With both flags set, a row updates an existing one only when Code and HOTcode point
			// at the same row; otherwise it goes to the plain add. With only the code flag set,
			// control falls through to the Code match below.
			if (bCodeCheck)
			{
				if (bYJCheck)
				{
					if (_htCodeIndex.ContainsKey(ydata.Code) && _htYJCodeIndex.ContainsKey(ydata.HOTcode))
					{
						int ciCode = (int)_htCodeIndex[ydata.Code];
						int ciHOTCode = (int)_htYJCodeIndex[ydata.HOTcode];

						if (ciCode == ciHOTCode)
						{
							YakuzaiData cydata = (YakuzaiData)list[ciCode];
							// RemoveAt followed by Insert at the same index puts the row back in
							// the same place, so every stored index stays valid.
							list.RemoveAt(ciCode);
							// Only non-empty incoming values overwrite stored ones. Both keys
							// equal the lookup keys, so neither index changes.
							if (ydata.Name != "")
							{
								cydata.Name = ydata.Name;
							}
							if (ydata.HOTcode != "")
							{
								cydata.HOTcode = ydata.HOTcode;
							}
							if (ydata.Code != "")
							{
								cydata.Code = ydata.Code;
							}
							list.Insert(ciCode,cydata);
							return;
						}
						else
						{
							AddMaster(ydata);
							return;
						}
					}
					else
					{
						AddMaster(ydata);
						return;
					}
				}
			}
			// Code matching takes precedence over HOT code matching. The Code the row was found by
			// stays the same, so only the HOTcode index entry may need moving.
			if (bCodeCheck)
			{
				if (_htCodeIndex.ContainsKey(ydata.Code))
				{
					int ciCode = (int)_htCodeIndex[ydata.Code];
					YakuzaiData cydata = (YakuzaiData)list[ciCode];
					list.RemoveAt(ciCode);
					if (ydata.Name != "")
					{
						cydata.Name = ydata.Name;
					}
					if (ydata.HOTcode != "")
					{
						MoveIndexKey(_htYJCodeIndex, cydata.HOTcode, ydata.HOTcode, ciCode);
						cydata.HOTcode = ydata.HOTcode;
					}
					if (ydata.Code != "")
					{
						cydata.Code = ydata.Code;
					}
					list.Insert(ciCode,cydata);
				}
				else
				{
					AddMaster(ydata);
				}
			}
			else if (bYJCheck)
			{
				// Reached only with the code flag off. The row is found by HOTcode, and its Code
				// index entry is moved if the Code changes.
				if (_htYJCodeIndex.ContainsKey(ydata.HOTcode))
				{
					int ciHOTCode = (int)_htYJCodeIndex[ydata.HOTcode];
					YakuzaiData cydata = (YakuzaiData)list[ciHOTCode];
					list.RemoveAt(ciHOTCode);
					if (ydata.Name != "")
					{
						cydata.Name = ydata.Name;
					}
					if (ydata.HOTcode != "")
					{
						cydata.HOTcode = ydata.HOTcode;
					}
					if (ydata.Code != "")
					{
						MoveIndexKey(_htCodeIndex, cydata.Code, ydata.Code, ciHOTCode);
						cydata.Code = ydata.Code;
					}
					list.Insert(ciHOTCode,cydata);
				}
				else
				{
					AddMaster(ydata);
				}
			}
			else
			{
				// With neither flag set, rows are only ever added, never merged.
				AddMaster(ydata);
			}
		}

		/// <summary>
		/// YJコードから薬剤名称を取得します
		/// </summary>
		public string getName(string sCode)
		{
			// Returns an empty string when the code is unknown, its position lies outside list, or
			// the slot is null.
			if (_htCodeIndex.ContainsKey(sCode))
			{
				int i = (int)_htCodeIndex[sCode];
				if (list.Count > i && i >= 0)
				{
					YakuzaiData ydata = (YakuzaiData)list[i];
					if (ydata != null)
					{
						return ydata.Name;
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
		/// YJコードからHOTコードを取得します
		/// </summary>
		public string getHOTCode(string sCode)
		{
			// Same lookup by Code as getName, but returns the row's HOTcode.
			if (_htCodeIndex.ContainsKey(sCode))
			{
				int i = (int)_htCodeIndex[sCode];
				if (list.Count > i && i >= 0)
				{
					YakuzaiData ydata = (YakuzaiData)list[i];
					if (ydata != null)
					{
						return ydata.HOTcode;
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
		/// HOTコードからYJコードを取得します
		/// </summary>
		public string getCode(string sYJCode)
		{
			// sYJCode is looked up in the HOTcode index, and the Code of the matching row is
			// returned.
			if (_htYJCodeIndex.ContainsKey(sYJCode))
			{
				int i = (int)_htYJCodeIndex[sYJCode];
				if (list.Count > i && i >= 0)
				{
					YakuzaiData ydata = (YakuzaiData)list[i];
					if (ydata != null)
					{
						return ydata.Code;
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
		/// The two indexes hold positions into this list. AddMaster only ever puts a row back at
		/// the same position after RemoveAt, so those positions stay valid.
		/// </summary>
		public ArrayList list;
	}

	public class YakuzaiData
	{
		private string _Name;
		private string _Code;
		private string _HOTcode;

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

		public string HOTcode
		{
			get{ return _HOTcode;}
			set{ _HOTcode = value;}
		}

		/// <summary>
		/// Fields start as empty strings, so unimported columns are written out as empty and are
		/// never indexed.
		/// </summary>
		public YakuzaiData()
		{
			_Name = "";
			_Code = "";
			_HOTcode = "";
		}
	}
}
