using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Selvania.Model;

namespace Selvania.Common
{
    /// <summary>
    /// 本地表的读写：类名即表名，简单类型的属性即列，OfflineId 为自增主键
    /// </summary>
    public class DataBase : IDisposable
    {
        private readonly SQLiteConnection connection = SQLiteHelper.Open();

        private static PropertyInfo[] Columns(Type type)
        {
            return type.GetProperties().Where(p => p.CanRead && p.CanWrite && IsSimple(p.PropertyType)).ToArray();
        }

        /// <summary>
        /// 除主键 OfflineId 外的列
        /// </summary>
        private static PropertyInfo[] ValueColumns(Type type)
        {
            return Columns(type).Where(p => p.Name != nameof(IDBModelBase.OfflineId)).ToArray();
        }

        private static IEnumerable<SQLiteParameter> Parameters(IEnumerable<PropertyInfo> columns, object model)
        {
            return columns.Select(p => new SQLiteParameter("@" + p.Name, ToDb(p.GetValue(model))));
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(byte[]);
        }

        private static object ToDb(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime time) return time.ToString("o", CultureInfo.InvariantCulture);
            if (value is decimal number) return number.ToString(CultureInfo.InvariantCulture);
            if (value is Enum) return Convert.ToInt64(value);
            return value;
        }

        private static object FromDb(object value, Type type)
        {
            if (value == null || value is DBNull) return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(DateTime))
                return value is DateTime ? value : DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt64(value));
            if (type == typeof(byte[]) || type.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private int Execute(string sql, IEnumerable<SQLiteParameter> parameters)
        {
            using (var command = SQLiteHelper.CreateCommand(connection, sql, parameters.ToArray()))
                return command.ExecuteNonQuery();
        }

        public List<T> Set<T>() where T : class, IDBModelBase, new()
        {
            var columns = Columns(typeof(T)).ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
            var list = new List<T>();
            using (var command = SQLiteHelper.CreateCommand(connection, "SELECT * FROM [" + typeof(T).Name + "]", null))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var model = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        PropertyInfo property;
                        if (columns.TryGetValue(reader.GetName(i), out property))
                            property.SetValue(model, FromDb(reader.GetValue(i), property.PropertyType));
                    }
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// 新增一行，并把生成的 OfflineId 写回模型
        /// </summary>
        public int Add<T>(T model) where T : class, IDBModelBase
        {
            var columns = ValueColumns(typeof(T));
            string sql = string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", typeof(T).Name,
                string.Join(",", columns.Select(p => "[" + p.Name + "]")), string.Join(",", columns.Select(p => "@" + p.Name)));
            int count = Execute(sql, Parameters(columns, model));
            model.OfflineId = connection.LastInsertRowId;
            return count;
        }

        public int Update<T>(T model) where T : class, IDBModelBase
        {
            var columns = ValueColumns(typeof(T));
            string sql = string.Format("UPDATE [{0}] SET {1} WHERE OfflineId=@OfflineId", typeof(T).Name,
                string.Join(",", columns.Select(p => "[" + p.Name + "]=@" + p.Name)));
            return Execute(sql, Parameters(columns, model).Concat(new[] { new SQLiteParameter("@OfflineId", model.OfflineId) }));
        }

        public int Delete<T>(T model) where T : class, IDBModelBase
        {
            return Execute("DELETE FROM [" + typeof(T).Name + "] WHERE OfflineId=@OfflineId",
                new[] { new SQLiteParameter("@OfflineId", model.OfflineId) });
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
