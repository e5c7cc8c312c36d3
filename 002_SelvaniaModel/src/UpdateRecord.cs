using System;
using System.Collections.Generic;

namespace Selvania.Model
{
    /// <summary>
    /// One offered update; Version is a string here while UpdateLogs.Version is System.Version, so
    /// it must be parsed to compare.
    /// </summary>
    public class UpdateRecord : IDBModelBase
    {
        #region 表信息及数据信息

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

        #endregion



        /// <summary>
        /// 更新版本
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 更新日志
        /// </summary>
        public string LogsJson { get; set; }

        /// <summary>
        /// 忽略本次更新
        /// </summary>
        public bool IsIgnore { get; set; }

        /// <summary>
        /// 更新日志对象
        /// </summary>
        public List<UpdateLogs> Logs { get; set; }
    }
}
