using System;

namespace Selvania.Model
{
    /// <summary>
    ///     文件缓存模型
    /// </summary>
    public class FileCache : IDBModelBase
    {
        /// <summary>
        ///     主键,关键词自增长，与本地进行同步
        /// </summary>
        public long OfflineId { get; set; }

        /// <summary>
        ///     同步Id
        /// </summary>
        public long OnlineId { get; set; }

        /// <summary>
        ///     数据所属用户Id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        ///     创建人id
        /// </summary>
        public string Creator { get; set; }

        /// <summary>
        ///     创建时间
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        ///     修改人Id
        /// </summary>
        public string Modifier { get; set; }

        /// <summary>
        ///     修改时间
        /// </summary>
        public DateTime ModifyDate { get; set; }

        /// <summary>
        ///     是否已经被删除
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        ///     是否可用
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        ///     备注
        /// </summary>
        public string Remarks { get; set; }

        /// <summary>
        ///     标识
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        ///     缓存文件
        /// </summary>
        public byte[] Bytes { get; set; }

        /// <summary>
        ///     过期时间
        /// </summary>
        public DateTime ExpireDate { get; set; }

        /// <summary>
        /// 缓存文本
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 1 bytes文件 2 text文本
        /// </summary>
        public int DataType { get; set; }
    }
}
