/*
 * Runs the queued SQL statements in list order inside one Firebird transaction on the connection
 * passed to the constructor, committing only after every statement has succeeded.
 */
using System.Collections.Generic;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// SQL文のまとめ実行（旧FirebirdClientの FbBatchExecution.SqlStatements の代わり）
    /// 溜めたSQL文を1つのトランザクションで順に実行する。失敗したらロールバックして例外を返す。
    /// </summary>
    public class FbSqlBatch
    {
        private FbConnection conn;

        /// <summary>実行するSQL文</summary>
        public List<string> SqlStatements = new List<string>();

        public FbSqlBatch(FbConnection connection)
        {
            conn = connection;
        }

        /// <summary>
        /// SQL文をすべて実行してコミットする（SqlStatements はそのまま残す）
        /// </summary>
        public void Execute()
        {
            // With an empty list no transaction is started, so nothing is committed or rolled
            // back.
            if (SqlStatements.Count == 0) return;

            FbTransaction tran = conn.BeginTransaction();
            try
            {
                foreach (string sql in SqlStatements)
                {
                    using (FbCommand cmd = new FbCommand(sql, conn, tran))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                tran.Commit();
            }
            catch
            {
                // Any failure also undoes the statements that already ran in this batch; `throw;`
                // then rethrows the original exception with its stack trace.
                tran.Rollback();
                throw;
            }
        }
    }
}
