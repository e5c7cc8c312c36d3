using System.Collections.Generic;

namespace Selvania.Model
{
    /// <summary>
    /// Generic reply wrapper; Total is the full record count, which can be larger than DataList
    /// when a single page comes back.
    /// </summary>
    public class CommonResultModel<T>
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// 消息内容
        /// </summary>
        public string Msg { get; set; }
        /// <summary>
        /// 总的记录数
        /// </summary>
        public int Total { get; set; }
        /// <summary>
        /// 数据集
        /// </summary>
        public List<T> DataList { get; set; }
    }
}
