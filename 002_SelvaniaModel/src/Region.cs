using System;

namespace Selvania.Model
{
    /// <summary>
    /// A dining area; tables point to it through CateringTable.RegionId, which holds one of these
    /// keys.
    /// </summary>
    public class Region : IDBModelBase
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
        /// 区域名称
        /// </summary>
        public string Name { get; set; }
    }
}
