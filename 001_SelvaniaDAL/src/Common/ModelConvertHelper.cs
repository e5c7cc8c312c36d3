using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Selvania.Common
{
    /// <summary>
    /// JSON 与模型之间的转换
    /// </summary>
    public static class ModelConvertHelper
    {
        /// <summary>
        /// 数组转为列表；数组为 null 时得到空列表
        /// </summary>
        public static List<T> ParseJson<T>(this JArray array)
        {
            return array == null ? new List<T>() : array.ToObject<List<T>>();
        }

        /// <summary>
        /// 对象转为模型；对象为 null 时得到 default
        /// </summary>
        public static T ParseJson<T>(this JObject obj)
        {
            return obj == null ? default(T) : obj.ToObject<T>();
        }

        public static string SerializeObject<T>(T model)
        {
            return JsonConvert.SerializeObject(model);
        }
    }
}
