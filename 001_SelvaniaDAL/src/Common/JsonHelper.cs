using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Selvania.Common
{
    /// <summary>
    /// 按路径读取 JSON 的值（"list"、"[0]"、"tasteList.[*]"），以及简单值的类型转换
    /// </summary>
    public static class JsonHelper
    {
        private static IEnumerable<JToken> Select(JToken token, string path)
        {
            if (token == null) return Enumerable.Empty<JToken>();
            return token.SelectTokens(path.Replace(".[", "[")).Where(t => t.Type != JTokenType.Null);
        }

        public static string GetString(this JToken token, string path)
        {
            var t = Select(token, path).FirstOrDefault();
            return t == null ? null : t.ToString();
        }

        public static T GetValue<T>(this JToken token, string path)
        {
            return GetValues<T>(token, path).FirstOrDefault();
        }

        public static IEnumerable<T> GetValues<T>(this JToken token, string path)
        {
            return Select(token, path).Select(t => t is T direct ? direct : t.ToObject<T>()).ToList();
        }

        /// <summary>
        /// DataRow 单元格或文本转为 T；null、DBNull 和空文本得到 default
        /// </summary>
        public static T ToObject<T>(this object value)
        {
            if (value == null || value is DBNull || (value is string s && s.Length == 0 && typeof(T) != typeof(string)))
                return default(T);
            if (value is T same) return same;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type.IsEnum) return (T)Enum.Parse(type, value.ToString());
            return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
