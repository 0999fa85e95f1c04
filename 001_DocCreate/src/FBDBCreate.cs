/*
 * Brings an existing Firebird database up to the schema the program expects, one step at a time.
 * SetDBFormat runs the steps in a fixed order, and each step opens its own connection. A step
 * first runs a probe SELECT against a table or column. Only when that probe throws does the step
 * issue CREATE TABLE, ALTER TABLE, INSERT or UPDATE statements, so a database that already passes
 * every probe is left unchanged. No exception leaves a step: a failed statement writes a negative
 * code into the shared rtn field, built from a per-area base constant minus a step counter.
 */
using System;
using System.Text;
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// Holds no state besides the connection string and the rtn result field, so one instance can
    /// run SetDBFormat or any single step directly. Every public or private step builds its own
    /// FbConnection from _connectionString, and rtn is the only value the steps share.
    /// </summary>
    class FBDBCreate
    {
        /// <summary>
        /// Base error codes, one per schema area, each a multiple of -100. A step copies its base
        /// into eIndex and subtracts 1 before each statement, so a failure code names both the area
        /// and the statement. For example, -402 is the second statement tried by AddHknItem. A code
        /// equal to the base itself means the connection could not be opened.
        /// </summary>
        const int ERR_CHANGE_MASTER = -100;
        const int ERR_CHANGE_KENSA = -200;
        const int ERR_CHANGE_DESTINATION = -300;
        const int ERR_CHANGE_HOKEN = -400;
        const int ERR_CHANGE_EXAMINATION = -500;
        const int ERR_CHANGE_AFKF = -600;
        const int ERR_CHANGE_PATIENT = -700;
        const int ERR_CHANGE_VERSION = -800;
        const int ERR_CHANGE_DOCUMENT = -900;
        const int ERR_CHANGE_DOCUMENT_TITLE = -1000;
        const int ERR_CHANGE_USERS = -1100;
        const int ERR_CHANGE_LABELSETTING = -1200;
        const int ERR_CHANGE_LABELPRINT = -1300;
        const int ERR_CHANGE_FIXED = -1400;
        const int ERR_CHANGE_KINKIYAKUZAI = -1500;
        const int ERR_CHANGE_DISEASE = -1600;
        const int ERR_CHANGE_COOP = -1700;
        const int ERR_CHANGE_VIEWSET = -1800;
        const int ERR_CHANGE_SEARCHBYOMEI = -1900;
        const int ERR_CHANGE_COOPID = -2000;
        const int ERR_CHANGE_HONKZKKBN = -2100;
        const int ERR_CHANGE_DOCPATH = -2200;

        /// <summary>
        /// Instance field initializers run after static ones, so _db_path already holds
        /// Program.sConnectDB when this string is built. The path is read once, when the type is
        /// initialized. Later changes to Program.sConnectDB do not reach instances created
        /// afterwards.
        /// </summary>
        private string _connectionString = "DataSource=localhost;Database=" + _db_path + @";User=SYSDBA;Password=masterkey;Dialect=3;Character Set=UTF8";
        private static string _db_path = Program.sConnectDB;
        /// <summary>
        /// Stays 0 unless something fails, and is never reset. Each failing statement overwrites
        /// it, so after SetDBFormat it holds only the code of the last failure, not a list of
        /// failures. DropKensa and DropHead write their own fixed values, -1 and -2.
        /// </summary>
        public int rtn;

        /// <summary>
        /// Runs every upgrade step in sequence and returns nothing; callers read rtn afterwards.
        /// The steps swallow their own exceptions, so a failing step never stops the ones after it.
        /// The order matters in one place: AddLabelSetting must run before AddLabelSettingEtc. Its
        /// positional INSERT supplies exactly the 18 columns of the freshly created LABEL_SETTING,
        /// before IS_CHECK and IMAGE_ADJUST are appended.
        /// </summary>
        public void SetDBFormat()
        {
            InitCreateMaster();
            InitCreateVersion();
            AddSelCount();
            AddHknItem();
            AddAFKF();
            AddTypeB();
            AddDocSubTitle();
            InitCreateDocTitle();
            AddDeathKbn();
            AddDocDate();
            AddUsersEtc();
            AddLabelSetting();
            AddLabelPrint();
            AddFixedEtc();
            AddKinkiYakuzai();
            AddClass();
            AddZaiten();
            InitCreateViewSet();
            AddLabelSettingEtc();
            AddHonKzkKbn();
            InitCreateCoopID();
            AddDocPath();
        }

        /// <summary>
        /// Creates the five code/name master tables when M_BYOMEI is missing. Only M_BYOMEI is
        /// probed, so if it exists none of the other four are checked or created.
        /// </summary>
        public void InitCreateMaster()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_MASTER;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                // The probe's result is discarded; only whether it throws matters. A missing table
                // raises an error and sends control to the creation branch. Any other exception
                // from this SELECT also leads there.
                try
                {
                    strSQL = "SELECT CD FROM M_BYOMEI ROWS 1";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    // All five CREATE statements share one try. The first one to fail stops the
                    // rest: if M_KIZAI fails, rtn becomes -103 and M_SINRYO and M_SYUSYOKU are not
                    // attempted.
                    try
                    {
                        // Decremented before each statement, so at the catch eIndex identifies the
                        // statement that failed: -101 for M_BYOMEI through -105 for M_SYUSYOKU.
                        eIndex -= 1;
                        strSQL = "CREATE TABLE M_BYOMEI(" +
                            "CD Varchar(50) NOT NULL, NAME Varchar(1000), " +
                            "ICD10_1 Varchar(50) NOT NULL, ICD10_2 Varchar(50) NOT NULL, " +
                            "PRIMARY KEY (CD));";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();

                        eIndex -= 1;
                        strSQL = "CREATE TABLE M_IYAKUHIN(" +
                            "CD Varchar(50) NOT NULL, NAME Varchar(1000), " +
                            "UNIT Varchar(100), " +
                            "PRIMARY KEY (CD));";
                        Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();

                        eIndex -= 1;
                        strSQL = "CREATE TABLE M_KIZAI(" +
                            "CD Varchar(50) NOT NULL, NAME Varchar(1000), " +
                            "UNIT Varchar(100), " +
                            "PRIMARY KEY (CD));";
                        Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();

                        eIndex -= 1;
                        strSQL = "CREATE TABLE M_SINRYO(" +
                            "CD Varchar(50) NOT NULL, NAME Varchar(1000), " +
                            "PRIMARY KEY (CD));";
                        Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();

                        eIndex -= 1;
                        strSQL = "CREATE TABLE M_SYUSYOKU(" +
                            "CD Varchar(50) NOT NULL, NAME Varchar(1000), " +
                            "PRIMARY KEY (CD));";
                        Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch (System.Exception ex)
            {
                string strErr = ex.Message;
                // Reached when the connection cannot be opened, or when the probe or inner catch
                // rethrows. eIndex is then still -100, or whatever value the inner steps had
                // reached.
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Creates the single-column VER table when it is missing; a failed CREATE sets rtn to
        /// -801. Nothing is inserted, so a freshly created table starts empty.
        /// </summary>
        public void InitCreateVersion()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_VERSION;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT VER FROM VER ROWS 1";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "CREATE TABLE VER(" +
                            "VER Varchar(100) NOT NULL, " +
                            "PRIMARY KEY (VER));";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Rebuilds the KF_ and AF_ header/detail table pairs when RULE2 cannot be read from their
        /// detail tables. A pair whose detail table lacks RULE2 or is missing is dropped and
        /// recreated, which discards any rows it held. The check and the rebuild for KF_ run first,
        /// then those for AF_, on one eIndex counter.
        /// </summary>
        public void AddAFKF()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_AFKF;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT RULE2 FROM KF_SUB";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    // DropKensa opens a second connection and drops KF_HEAD and KF_SUB, ignoring
                    // errors. This lets the CREATE statements below succeed whether or not older
                    // versions of the tables existed.
                    DropKensa();
                    // Each CREATE has its own try, so KF_SUB is still attempted when KF_HEAD
                    // fails. Failures give -601 for KF_HEAD and -602 for KF_SUB.
                    try
                    {
                        eIndex -= 1;
                        strSQL = "CREATE TABLE KF_HEAD(" +
                            "FORMAT_ID Integer NOT NULL, " +
                            "TITLE Varchar(200) NOT NULL, " +
                            "ISHEADER Integer, " +
                            " PRIMARY KEY (FORMAT_ID));";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "CREATE TABLE KF_SUB(" +
                            "FORMAT_ID Integer NOT NULL, " +
                            "ITEM_NUM Integer NOT NULL, " +
                            "ITEM_TYPE Integer NOT NULL, " +
                            "ITEM_NAME Varchar(200), " +
                            "ALLOC1 Varchar(200), " +
                            "AIDX1 Integer, " +
                            "AFREE1 SmallInt, " +
                            "ALLOC2 Varchar(200), " +
                            "AIDX2 Integer, " +
                            "AFREE2 SmallInt, " +
                            "ALLOC3 Varchar(200), " +
                            "AIDX3 Integer, " +
                            "AFREE3 SmallInt, " +
                            "RULE1 Integer, " +
                            "RULE2 Integer, " +
                            "PRIMARY KEY (FORMAT_ID, ITEM_NUM));";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }

                // This probe runs whatever happened with KF_SUB, and eIndex carries on from where
                // the KF_ block left it. If the KF_ tables were rebuilt, AF_HEAD and AF_SUB
                // failures give -603 and -604. If the KF_ probe succeeded, they give -601 and -602
                // instead.
                try
                {
                    strSQL = "SELECT RULE2 FROM AF_SUB";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    // Drops AF_HEAD and AF_SUB, together with their rows, before recreating them
                    // with the current column set below.
                    DropHead();
                    try
                    {
                        eIndex -= 1;
                        strSQL = "CREATE TABLE AF_HEAD(" +
                            "FORMAT_ID Integer NOT NULL, " +
                            "TITLE Varchar(200) NOT NULL, " +
                            "ISHEADER Integer, " +
                            " PRIMARY KEY (FORMAT_ID));";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "CREATE TABLE AF_SUB(" +
                            "FORMAT_ID Integer NOT NULL, " +
                            "ITEM_NUM Integer NOT NULL, " +
                            "ITEM_TYPE Integer NOT NULL, " +
                            "ITEM_NAME Varchar(200), " +
                            "ALLOC1 Varchar(200), " +
                            "AIDX1 Integer, " +
                            "AFREE1 SmallInt, " +
                            "ALLOC2 Varchar(200), " +
                            "AIDX2 Integer, " +
                            "AFREE2 SmallInt, " +
                            "ALLOC3 Varchar(200), " +
                            "AIDX3 Integer, " +
                            "AFREE3 SmallInt, " +
                            "RULE1 Integer, " +
                            "RULE2 Integer, " +
                            "PRIMARY KEY (FORMAT_ID, ITEM_NUM));";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Creates DOCUMENT_TITLE and its DOCUMENT_TITLE_SEQ generator when the table cannot be
        /// queried. TYPE is written in double quotes as a delimited identifier so Firebird does not
        /// read it as a keyword.
        /// </summary>
        private void InitCreateDocTitle()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_DOCUMENT_TITLE;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT ID FROM DOCUMENT_TITLE ROWS 1";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "CREATE TABLE DOCUMENT_TITLE(" +
                            "ID Integer NOT NULL, " +
                            "\"TYPE\" Integer, " +
                            "TITLE Varchar(500), " +
                            "UPDATETIME TimeStamp, " +
                            "PRIMARY KEY (ID));";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }

                    // Tried even when the table CREATE above failed. A failure here gives -1002.
                    // It can also fail when the generator already exists although the table did
                    // not.
                    try
                    {
                        eIndex -= 1;
                        strSQL = "CREATE GENERATOR DOCUMENT_TITLE_SEQ;";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }

                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Drops KF_HEAD and KF_SUB on its own connection. Each DROP ignores its own error, so a
        /// missing table is not reported. rtn becomes -1 only when the connection cannot be opened.
        /// </summary>
        public void DropKensa()
        {
            FbConnection ConN = new FbConnection();
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();
                try
                {
                    string strSQL = "DROP TABLE KF_HEAD";
                    FbCommand Cmd = new FbCommand(strSQL, ConN);
                    Cmd.ExecuteNonQuery();
                }
                catch { }
                try
                {
                    string strSQL = "DROP TABLE KF_SUB";
                    FbCommand Cmd = new FbCommand(strSQL, ConN);
                    Cmd.ExecuteNonQuery();
                }
                catch { }
            }
            catch
            {
                rtn = -1;
            }
            ConN.Close();
        }

        /// <summary>
        /// Does the same for AF_HEAD and AF_SUB. A connection failure sets rtn to -2.
        /// </summary>
        public void DropHead()
        {
            FbConnection ConN = new FbConnection();
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                try
                {
                    string strSQL = "DROP TABLE AF_HEAD";
                    FbCommand Cmd = new FbCommand(strSQL, ConN);
                    Cmd.ExecuteNonQuery();
                }
                catch { }
                try
                {
                    string strSQL = "DROP TABLE AF_SUB";
                    FbCommand Cmd = new FbCommand(strSQL, ConN);
                    Cmd.ExecuteNonQuery();
                }
                catch { }
            }
            catch
            {
                rtn = -2;
            }
            ConN.Close();
        }

        /// <summary>
        /// Adds the SEL_COUNT column to DESTINATION when the probe cannot select it. The WHERE
        /// SEL_COUNT &lt; 0 filter keeps the probe's result small, since only success or failure is
        /// used. A failed ALTER gives -301.
        /// </summary>
        public void AddSelCount()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_DESTINATION;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT SEL_COUNT FROM DESTINATION WHERE SEL_COUNT < 0";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE DESTINATION ADD SEL_COUNT BigInt;";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Adds start, end and deletion-flag columns to both INSURANCE and KOUHI, but only
        /// INSURANCE.DEL_FLG is probed. If INSURANCE.DEL_FLG is missing, all six ALTERs are tried
        /// even when some of the columns already exist.
        /// </summary>
        public void AddHknItem()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_HOKEN;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT DEL_FLG FROM INSURANCE WHERE DEL_FLG = '1'";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    // Every ALTER has its own try, so one failure does not stop the rest. Codes
                    // run -401 to -403 for the INSURANCE columns START_STR, END_STR and DEL_FLG.
                    // They run -404 to -406 for the same columns on KOUHI. Because rtn is
                    // overwritten, only the last failing column's code survives.
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE INSURANCE ADD START_STR VarChar(10);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE INSURANCE ADD END_STR VarChar(10);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE INSURANCE ADD DEL_FLG VarChar(1);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE KOUHI ADD START_STR VarChar(10);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE KOUHI ADD END_STR VarChar(10);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE KOUHI ADD DEL_FLG VarChar(1);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Adds EXAMINATION.INGAI when the probe cannot select it; a failed ALTER sets rtn to -501.
        /// </summary>
        public void AddIngai()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_EXAMINATION;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT INGAI FROM EXAMINATION WHERE INGAI != ''";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE EXAMINATION ADD INGAI Varchar(20);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Adds CLASS and KENSA1 to KENSA5 to DESTINATION when CLASS cannot be selected. The base
        /// is offset by 50 from ERR_CHANGE_DESTINATION to keep these codes apart from
        /// AddSelCount's. CLASS fails as -351, and KENSA1 to KENSA5 fail as -352 to -356, each in
        /// its own try.
        /// </summary>
        private void AddTypeB()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_DESTINATION - 50;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT CLASS FROM DESTINATION WHERE CLASS != ''";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE DESTINATION ADD CLASS Varchar(50);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE DESTINATION ADD KENSA1 Varchar(255);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE DESTINATION ADD KENSA2 Varchar(255);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE DESTINATION ADD KENSA3 Varchar(255);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE DESTINATION ADD KENSA4 Varchar(255);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE DESTINATION ADD KENSA5 Varchar(255);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Adds DOCUMENT.SUB_TITLE. The WHERE ID = 0 probe is only a column-existence check. Its
        /// base is ERR_CHANGE_DOCUMENT_TITLE minus 50, so a failed ALTER reports -1051.
        /// </summary>
        private void AddDocSubTitle()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_DOCUMENT_TITLE - 50;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT SUB_TITLE FROM DOCUMENT WHERE ID = 0";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE DOCUMENT ADD SUB_TITLE Varchar(500);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Adds the DOCUMENT.UPDATE_YMD date column when it cannot be selected; a failed ALTER
        /// reports -901.
        /// </summary>
        public void AddDocDate()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_DOCUMENT;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT UPDATE_YMD FROM DOCUMENT WHERE ID = 0";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE DOCUMENT ADD UPDATE_YMD Date;";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Adds DEATH_KBN to PATIENT_SUB2 when the probe fails. If PATIENT_SUB2 itself is missing,
        /// the ALTER also fails and rtn becomes -701.
        /// </summary>
        public void AddDeathKbn()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_PATIENT;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT DEATH_KBN FROM PATIENT_SUB2 WHERE DEATH_KBN = '1'";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE PATIENT_SUB2 ADD DEATH_KBN Varchar(1);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Adds SUB3 to SUB6 to USERS. The probe selects SUB6 but filters on SUB3, so it throws if
        /// either column is missing. In that case all four ALTERs are attempted, and any that
        /// already exist fail with their own code, from -1101 for SUB3 through -1104 for SUB6.
        /// </summary>
        public void AddUsersEtc()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_USERS;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT SUB6 FROM USERS WHERE SUB3 >= 0";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE USERS ADD SUB3 Integer;";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE USERS ADD SUB4 Integer;";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE USERS ADD SUB5 Varchar(512);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE USERS ADD SUB6 Varchar(512);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Creates LABEL_SETTING and seeds it with one row whose ID is 1. ROW is double-quoted as a
        /// delimited identifier so it is not read as a keyword.
        /// </summary>
        private void AddLabelSetting()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_LABELSETTING;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT ID FROM LABEL_SETTING ROWS 1";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "CREATE TABLE LABEL_SETTING(" +
                            "ID Integer NOT NULL, " +
                            "TITLE Varchar(500), " +
                            "PAPER Integer, " +
                            "COL Integer, " +
                            "\"ROW\" Integer, " +
                            "MARGIN_T Float, " +
                            "MARGIN_L Float, " +
                            "SIZE_W Float, " +
                            "SIZE_H Float, " +
                            "INT_W Float, " +
                            "INT_H Float, " +
                            "START_T Float, " +
                            "START_L Float, " +
                            "FONT Varchar(500), " +
                            "FONT_SIZE Integer, " +
                            "PRINTER Varchar(500), " +
                            "HYOJI Integer, " +
                            "UPDATETIME TimeStamp, " +
                            "PRIMARY KEY (ID));";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }

                    // Runs even when the CREATE failed, in which case this INSERT usually fails
                    // too and rtn ends as -1202. The VALUES list has no column names and relies on
                    // the table holding exactly the 18 columns created above, in that order. For
                    // example, 2 and 6 land in COL and ROW, and 84.0 and 42.0 land in SIZE_W and
                    // SIZE_H.
                    try
                    {
                        eIndex -= 1;
                        strSQL = "INSERT INTO LABEL_SETTING VALUES (" +
                            "1, " +
                            "'デフォルト', " +
                            "0, " +
                            "2, " +
                            "6, " +
                            "22.0, " +
                            "20.0, " +
                            "84.0, " +
                            "42.0, " +
                            "2.0, " +
                            "0.0, " +
                            "0.0, " +
                            "0.0, " +
                            "'ＭＳ ゴシック', " +
                            "9, " +
                            "'', " +
                            "0, " +
                            "CURRENT_TIMESTAMP);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Creates LABEL_PRINT with a composite key on COL and the quoted ROW column when the probe
        /// cannot read COL. A failed CREATE reports -1301.
        /// </summary>
        private void AddLabelPrint()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_LABELPRINT;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT COL FROM LABEL_PRINT ROWS 1";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "CREATE TABLE LABEL_PRINT(" +
                            "COL Integer NOT NULL, " +
                            " \"ROW\" Integer NOT NULL, " +
                            " PRINT_COL Integer, " +
                            "PRINT_ROW Integer, " +
                            "UPDATETIME TimeStamp, " +
                            "PRIMARY KEY (COL, \"ROW\"));";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Appends IS_CHECK and IMAGE_ADJUST to LABEL_SETTING. Each has its own probe, so either
        /// column can be added without the other. It shares the -1200 base with AddLabelSetting, so
        /// -1201 can come from either method.
        /// </summary>
        public void AddLabelSettingEtc()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_LABELSETTING;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT IS_CHECK FROM LABEL_SETTING";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE LABEL_SETTING ADD IS_CHECK Integer;";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
                try
                {
                    // Moves eIndex down by 10 before the second probe, keeping IMAGE_ADJUST codes
                    // away from IS_CHECK's. If IS_CHECK was just added, eIndex is -1211 here and a
                    // failed IMAGE_ADJUST ALTER gives -1212. If IS_CHECK already existed, eIndex
                    // is -1210 and the failure gives -1211.
                    eIndex -= 10;
                    strSQL = "SELECT IMAGE_ADJUST FROM LABEL_SETTING";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE LABEL_SETTING ADD IMAGE_ADJUST Varchar(2);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Adds HYOJI, IS_ORCA, SUB1 and SUB2 to FIXED when IS_ORCA cannot be selected. If HYOJI
        /// already exists, its ALTER fails with -1401 and the other three still run. They report
        /// -1402, -1403 and -1404 if they fail.
        /// </summary>
        public void AddFixedEtc()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_FIXED;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT IS_ORCA FROM FIXED";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE FIXED ADD HYOJI Integer;";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE FIXED ADD IS_ORCA Integer;";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE FIXED ADD SUB1 Varchar(512);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE FIXED ADD SUB2 Varchar(512);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Creates KINKI_YAKUZAI, keyed on patient ID and SRYCD, when the table cannot be queried.
        /// Its date-like columns are stored as Varchar(15) rather than as date types. A failed
        /// CREATE reports -1501.
        /// </summary>
        private void AddKinkiYakuzai()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_KINKIYAKUZAI;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT PTID FROM KINKI_YAKUZAI ROWS 1";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "CREATE TABLE KINKI_YAKUZAI(" +
                            "PTID Varchar(50) NOT NULL, " +
                            "SRYCD Varchar(20) NOT NULL, " +
                            "SRYNAME Varchar(200), " +
                            "YUKOEDYMD Varchar(15), " +
                            "KINKISTYMD Varchar(15), " +
                            "TOUYOYMD Varchar(15), " +
                            "CREYMD Varchar(15), " +
                            "UPYMD Varchar(15), " +
                            "PRIMARY KEY (PTID, SRYCD));";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Adds CLASS1 and CLASS2 to DISEASE when CLASS1 cannot be selected. Each ALTER has its own
        /// try, with codes -1601 and -1602.
        /// </summary>
        public void AddClass()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_DISEASE;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT CLASS1 FROM DISEASE WHERE CLASS1 != ''";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE DISEASE ADD CLASS1 Varchar(50);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE DISEASE ADD CLASS2 Varchar(50);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Adds EXAMINATION.ZAITEN when the probe cannot select it. It uses the same base as
        /// AddIngai, so a failed ALTER here also reports -501.
        /// </summary>
        public void AddZaiten()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_EXAMINATION;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT ZAITEN FROM EXAMINATION WHERE ZAITEN != ''";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE EXAMINATION ADD ZAITEN Varchar(10);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Creates the COOP key/value table, keyed on APP and KIND, when the probe cannot query it.
        /// A failed CREATE reports -1701.
        /// </summary>
        private void InitCreateCoop()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_COOP;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT APP FROM COOP ROWS 1";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "CREATE TABLE COOP(" +
                            "APP Varchar(500) NOT NULL, " +
                            "KIND Varchar(500) NOT NULL, " +
                            "VALUE Varchar(2000), " +
                            "PRIMARY KEY (APP, KIND));";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Creates the VS_HEAD and VS_SUB pair when VS_HEAD cannot be queried; VS_SUB is not probed
        /// separately. Each CREATE has its own try, with codes -1801 and -1802.
        /// </summary>
        public void InitCreateViewSet()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_VIEWSET;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT ID FROM VS_HEAD ROWS 1";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "CREATE TABLE VS_HEAD(" +
                            "ID Integer NOT NULL, " +
                            "TITLE Varchar(200), " +
                            "VIEW_ORDER Integer, " +
                            "PRIMARY KEY (ID));";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        strSQL = "CREATE TABLE VS_SUB(" +
                            "ID Integer NOT NULL, " +
                            "CODE Varchar(50) NOT NULL, " +
                            "NAME Varchar(300), " +
                            "CENTER Varchar(100), " +
                            "PRIMARY KEY (ID, CODE));";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Adds DISEASE.SEARCH_BYOMEI and then backfills it from BYOMEI for every existing row. The
        /// backfill runs even if the ALTER failed with -1901. In that case the UPDATE below throws
        /// on the first row and rtn becomes -1902.
        /// </summary>
        public void AddSearchByomei()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_SEARCHBYOMEI;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT SEARCH_BYOMEI FROM DISEASE WHERE SEARCH_BYOMEI != ''";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE DISEASE ADD SEARCH_BYOMEI Varchar(2000);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                    try
                    {
                        eIndex -= 1;
                        // Loads PTID, RENNUM and BYOMEI for all DISEASE rows into the DataSet
                        // before any update. An empty DISEASE table gives zero iterations, and rtn
                        // stays untouched.
                        strSQL = "SELECT PTID, RENNUM, BYOMEI FROM DISEASE;";
                        FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                        Da.Fill(ds);
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            string ptid = ds.Tables[0].Rows[i][0].ToString();
                            string rennum = ds.Tables[0].Rows[i][1].ToString();
                            // BYOMEI is cast directly to byte[] and decoded as UTF-8. A row whose
                            // BYOMEI is NULL comes back as DBNull and makes this cast throw. That
                            // ends the loop with rtn = -1902 and leaves the remaining rows without
                            // a value.
                            byte[] byomei_b = (byte[])ds.Tables[0].Rows[i][2];
                            string byomei = Encoding.UTF8.GetString(byomei_b);
                            // Uses named parameters, so the decoded text and the key values are
                            // passed separately from the SQL. Each row gets its own command,
                            // matched on the PTID and RENNUM pair.
                            strSQL = "UPDATE DISEASE SET SEARCH_BYOMEI = @byomei WHERE PTID = @ptid AND RENNUM = @rennum;";
                            FbCommand Cmd = new FbCommand(strSQL, ConN);
                            Cmd.Parameters.AddWithValue("@byomei", byomei);
                            Cmd.Parameters.AddWithValue("@ptid", ptid);
                            Cmd.Parameters.AddWithValue("@rennum", rennum);
                            Cmd.ExecuteNonQuery();
                        }
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Creates PATIENT_SUB3, keyed on PTID and ID_NUM, when the probe cannot query it. A failed
        /// CREATE reports -2001.
        /// </summary>
        public void InitCreateCoopID()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_COOPID;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT PTID FROM PATIENT_SUB3 ROWS 1";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "CREATE TABLE PATIENT_SUB3(" +
                            "PTID Varchar(50) NOT NULL, " +
                            "ID_NUM Integer NOT NULL, " +
                            "ID_KEY Varchar(200), " +
                            "ID_VALUE Varchar(100), " +
                            "BIKO Varchar(400), " +
                            "RES1 Varchar(20), " +
                            "RES2 Varchar(100), " +
                            "RES3 Varchar(200), " +
                            "PRIMARY KEY (PTID, ID_NUM));";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }
        /// <summary>
        /// Adds the two-character HONKZK_KBN column to INSURANCE when the probe cannot select it. A
        /// failed ALTER reports -2101.
        /// </summary>
        public void AddHonKzkKbn()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_HONKZKKBN;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT HONKZK_KBN FROM INSURANCE WHERE HONKZK_KBN != ''";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        strSQL = "ALTER TABLE INSURANCE ADD HONKZK_KBN varchar(2);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }

        /// <summary>
        /// Adds DOCUMENT.DOC_PATH when it cannot be selected. eIndex starts from
        /// ERR_CHANGE_HONKZKKBN here, so a failed ALTER sets rtn to -2101, the same value
        /// AddHonKzkKbn reports.
        /// </summary>
        public void AddDocPath()
        {
            FbConnection ConN = new FbConnection();
            int eIndex = ERR_CHANGE_HONKZKKBN;
            try
            {
                ConN.ConnectionString = _connectionString;
                ConN.Open();

                DataSet ds = new DataSet();
                String strSQL;

                try
                {
                    strSQL = "SELECT DOC_PATH FROM DOCUMENT WHERE DOC_PATH != ''";
                    FbDataAdapter Da = new FbDataAdapter(strSQL, ConN);
                    Da.Fill(ds);
                }
                catch
                {
                    try
                    {
                        eIndex -= 1;
                        //文書
                        strSQL = "ALTER TABLE DOCUMENT ADD DOC_PATH varchar(1000);";
                        FbCommand Cmd = new FbCommand(strSQL, ConN);
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        rtn = eIndex;
                    }
                }
            }
            catch
            {
                rtn = eIndex;
            }
            ConN.Close();
        }


    }
}
