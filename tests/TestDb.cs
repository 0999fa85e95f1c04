/*
 * Points the tests at the same Firebird file that DocCreate uses, rebuilds it from scratch, and
 * runs single SQL statements against it. Create clears pools, makes the data folders, drops any
 * existing file, then runs CreateDB and SetDBFormat in that order.
 */
using System.IO;
using FirebirdSql.Data.FirebirdClient;

namespace Suite.Tests
{
    /// <summary>
    /// テスト用 DB: DocCreate と同じ場所（StartupPath\..\QUARIVO_DATA\db\DCRDB.FDB、テストでは tests/QUARIVO_DATA）。
    /// DORLENIA も同じファイルを開く。作り直しは DocCreate の起動と同じ手順（CreateDB → SetDBFormat）。
    /// </summary>
    public static class TestDb
    {
        public static readonly string DataDir = DocCreate.Program.sDataDir;
        public static readonly string FdbPath = DocCreate.Program.sConnectDB;
        public static string ConnectionString
        {
            // With pooling off, disposing a connection closes it outright, so Scalar and Exec
            // leave no open attachment.
            get { return "DataSource=localhost;Database=" + FdbPath + ";User=SYSDBA;Password=masterkey;Dialect=3;Character Set=UTF8;Pooling=false"; }
        }

        /// <summary>DB を作り直す（基本スキーマ + FBDBCreate の更新）</summary>
        public static void Create()
        {
            FbConnection.ClearAllPools();
            // DataDir is joined by plain concatenation, so it must already end with a path
            // separator.
            Directory.CreateDirectory(DataDir + "db");
            Directory.CreateDirectory(DataDir + "log");
            Directory.CreateDirectory(DataDir + "image");
            // Dropping only when the file exists keeps a first run from failing.
            if (File.Exists(FdbPath)) FbConnection.DropDatabase(ConnectionString);
            DocCreate.Program.CreateDB();
            DocCreate.FBDBCreate fbc = new DocCreate.FBDBCreate();
            fbc.SetDBFormat();
            // A nonzero rtn from SetDBFormat fails the test.
            Xunit.Assert.Equal(0, fbc.rtn);
        }

        public static object Scalar(string sql)
        {
            using (FbConnection conn = new FbConnection(ConnectionString))
            {
                conn.Open();
                // ExecuteScalar returns the first column of the first row.
                using (FbCommand cmd = new FbCommand(sql, conn)) return cmd.ExecuteScalar();
            }
        }

        public static void Exec(string sql)
        {
            using (FbConnection conn = new FbConnection(ConnectionString))
            {
                conn.Open();
                using (FbCommand cmd = new FbCommand(sql, conn)) cmd.ExecuteNonQuery();
            }
        }
    }
}
