using System.IO;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;

namespace Suite.Tests
{
    /// <summary>
    /// テスト用 DB: tests/QUARIVO_DATA/db/DCRDB.FDB（DORLENIA が StartupPath\..\QUARIVO_DATA から開くのと同じ場所）を
    /// DocCreate の同梱スクリプト DCRDB.sql から作り直す。
    /// </summary>
    public static class TestDb
    {
        public static readonly string DataDir = Path.GetFullPath(Path.Combine(Application.StartupPath, "..", "QUARIVO_DATA")) + Path.DirectorySeparatorChar;
        public static readonly string FdbPath = Path.Combine(DataDir, "db", "DCRDB.FDB");
        public static string ConnectionString
        {
            get { return "DataSource=localhost;Database=" + FdbPath + ";User=SYSDBA;Password=masterkey;Dialect=3;Character Set=UTF8;Pooling=false"; }
        }

        /// <summary>空の DB を作り直し、基本スキーマを流す</summary>
        public static void Create()
        {
            Directory.CreateDirectory(Path.Combine(DataDir, "db"));
            Directory.CreateDirectory(Path.Combine(DataDir, "log"));
            Directory.CreateDirectory(Path.Combine(DataDir, "image"));
            if (File.Exists(FdbPath)) FbConnection.DropDatabase(ConnectionString);
            FbConnection.CreateDatabase(ConnectionString, 16384, true, false);
            FbScript script = new FbScript(File.ReadAllText(Path.Combine(Application.StartupPath, "DCRDB.sql")));
            script.Parse();
            using (FbConnection conn = new FbConnection(ConnectionString))
            {
                conn.Open();
                FbBatchExecution batch = new FbBatchExecution(conn);
                batch.AppendSqlStatements(script);
                batch.Execute();
            }
        }

        public static object Scalar(string sql)
        {
            using (FbConnection conn = new FbConnection(ConnectionString))
            {
                conn.Open();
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
