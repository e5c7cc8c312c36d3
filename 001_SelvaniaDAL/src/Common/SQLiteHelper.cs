using System;
using System.Data;
using System.Data.SQLite;
using Selvania.Common.Global;

namespace Selvania.Common
{
    /// <summary>
    /// 本地 SQLite 数据库（文件见 Setting.DatabasePath）的执行入口
    /// </summary>
    public static class SQLiteHelper
    {
        internal static SQLiteConnection Open()
        {
            var connection = new SQLiteConnection("Data Source=" + Setting.DatabasePath);
            connection.Open();
            return connection;
        }

        internal static SQLiteCommand CreateCommand(SQLiteConnection connection, string sql, SQLiteParameter[] parameters)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            if (parameters != null) command.Parameters.AddRange(parameters);
            return command;
        }

        public static DataTable ExecuteDataTable(string sql, params SQLiteParameter[] parameters)
        {
            using (var connection = Open())
            using (var command = CreateCommand(connection, sql, parameters))
            using (var reader = command.ExecuteReader())
            {
                var table = new DataTable();
                table.Load(reader);
                return table;
            }
        }

        /// <summary>
        /// 执行语句，Data 为影响的行数；出错时 IsSucc 为 false
        /// </summary>
        public static ResultInfo<int> ExecuteNonQuery(string sql, params SQLiteParameter[] parameters)
        {
            var result = new ResultInfo<int>();
            try
            {
                using (var connection = Open())
                using (var command = CreateCommand(connection, sql, parameters))
                    result.Data = command.ExecuteNonQuery();
                result.IsSucc = true;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                result.Msg = "执行数据库语句失败：" + ex.Message;
            }
            return result;
        }
    }
}
