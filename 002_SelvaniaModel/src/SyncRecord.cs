using System;

namespace Selvania.Model
{
    /// <summary>
    ///     同步实体
    /// </summary>
    public sealed class SyncRecord : PropertyChangedBase, IDBModelBase
    {
        /// <summary>
        /// Remarks and Status are the only properties here with backing fields, so they are the
        /// only ones that notify bound screens.
        /// </summary>
        private string remarks;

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
        public string Remarks
        {
            get { return remarks; }
            set { this.Set(ref remarks, value, q => q.Remarks, true); }
        }

        /// <summary>
        ///     表名称
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        ///     执行时间
        /// </summary>
        public double Millisecond { get; set; }

        #endregion

        #region 同步标识

        /// <summary>
        ///     状态，1:同步完成，2:需要更新，3:需要新增
        /// </summary>
        public int Status
        {
            get { return status; }
            // Set raises the notice, so a sync screen can show each table moving between done,
            // needs update and needs insert.
            set { this.Set(ref status, value, q => q.Status, true); }
        }

        /// <summary>
        /// 1 离线同步表 2 登录相关 3 支付相关
        /// </summary>
        public int Mode { get; set; }

        /// <summary>
        /// 排列先后
        /// </summary>
        public int Sort { get; set; }
        /// <summary>
        /// Declared after the property that uses it; field order in the class does not matter to
        /// C#.
        /// </summary>
        private int status;
        #endregion
    }
}
