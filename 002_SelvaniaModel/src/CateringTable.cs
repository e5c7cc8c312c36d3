/*
 * Models a dining table as a bindable record: every property except OfflineId and OnlineId stores
 * its value through the inherited Set helper, passing the backing field by reference, a lambda
 * selecting the property, and true. A table carries identity and audit columns, seating limits, a
 * numeric status, begin and open times, and the id of its unsettled order. Its service fees are
 * kept both as a JSON string and as a ServiceFee list. CateringTableServerModel is a separate
 * shape with lowercase names and a nullable unit.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Selvania.Model
{
    public class CateringTable : PropertyChangedBase, IDBModelBase
    {
        /// <summary>
        /// Starts as an empty list, so Fees is non-null on a new table until a caller assigns null;
        /// nothing in this class fills it from ServiceFeeJson or writes it back.
        /// </summary>
        private List<ServiceFee> fees = new List<ServiceFee>();

        private decimal amount;

        private string creator;
        private DateTime createdDate;

        private int countOfWaitingOrder;

        /// <summary>
        /// Nullable, so null means no begin time has been recorded, whereas the non-nullable date
        /// fields default to DateTime.MinValue.
        /// </summary>
        private DateTime? beginTime;

        private bool isDeleted;

        private bool isEnabled;

        private int maximumNumberOfPeople;

        private string modifier;
        private DateTime modifyDate;

        private string name;

        private int numberOfPeople;

        private long withoutListId;

        private SettleOfOrder order;

        private DateTime? openTime;

        private long regionId;

        private string remarks;

        private string serviceFeeJson;

        private int sort;

        private string userId;

        #region Properties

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
        public string UserId
        {
            get { return userId; }
            // Set receives the field by ref so it can assign it; the final true argument is the
            // same in every setter of this class.
            set { this.Set(ref userId, value, q => q.UserId, true); }
        }

        /// <summary>
        ///     创建人id
        /// </summary>
        public string Creator
        {
            get { return creator; }
            set { this.Set(ref creator, value, q => q.Creator, true); }
        }

        /// <summary>
        ///     创建时间
        /// </summary>
        public DateTime CreatedDate
        {
            get { return createdDate; }
            set { this.Set(ref createdDate, value, q => q.CreatedDate, true); }
        }

        /// <summary>
        ///     修改人Id
        /// </summary>
        public string Modifier
        {
            get { return modifier; }
            set { this.Set(ref modifier, value, q => q.Modifier, true); }
        }

        /// <summary>
        ///     修改时间
        /// </summary>
        public DateTime ModifyDate
        {
            get { return modifyDate; }
            set { this.Set(ref modifyDate, value, q => q.ModifyDate, true); }
        }

        /// <summary>
        ///     是否已经被删除
        /// </summary>
        public bool IsDeleted
        {
            get { return isDeleted; }
            set { this.Set(ref isDeleted, value, q => q.IsDeleted, true); }
        }

        /// <summary>
        ///     是否可用
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { this.Set(ref isEnabled, value, q => q.IsEnabled, true); }
        }

        /// <summary>
        ///     备注
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { this.Set(ref remarks, value, q => q.Remarks, true); }
        }

        /// <summary>
        ///     名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { this.Set(ref name, value, q => q.Name, true); }
        }

        /// <summary>
        ///     消费金额
        /// </summary>
        public decimal Amount
        {
            get { return amount; }
            set { this.Set(ref amount, value, q => q.Amount, true); }
        }

        /// <summary>
        ///     最大就餐人数
        /// </summary>
        public int MaximumNumberOfPeople
        {
            get { return maximumNumberOfPeople; }
            // Nothing here checks that NumberOfPeople stays within MaximumNumberOfPeople; both are
            // plain ints with no range limit.
            set { this.Set(ref maximumNumberOfPeople, value, q => q.MaximumNumberOfPeople, true); }
        }

        /// <summary>
        ///     就餐人数
        /// </summary>
        public int NumberOfPeople
        {
            get { return numberOfPeople; }
            set { this.Set(ref numberOfPeople, value, q => q.NumberOfPeople, true); }
        }

        /// <summary>
        ///     等待订单计数
        /// </summary>
        public int CountOfWaitingOrder
        {
            get { return countOfWaitingOrder; }
            set { this.Set(ref countOfWaitingOrder, value, q => q.CountOfWaitingOrder, true); }
        }
        /// <summary>
        ///     排序键值
        /// </summary>
        public int Sort
        {
            get { return sort; }
            set { this.Set(ref sort, value, q => q.Sort, true); }
        }

        /// <summary>
        /// 餐桌区域
        /// </summary>
        public long RegionId
        {
            get { return regionId; }
            set { this.Set(ref regionId, value, q => q.RegionId, true); }
        }

        /// <summary>
        ///     状态，0 空闲，1 点餐中，2 使用中，该状态用来取未结算的订单
        /// </summary>
        public int Status
        {
            // Reads the status field declared at the end of the class; field position does not
            // matter in C#. Per the summary, 0 is free, 1 ordering and 2 in use.
            get { return status; }
            set { this.Set(ref status, value, q => q.Status, true); }
        }

        /// <summary>
        ///     开台时间
        /// </summary>
        public DateTime? BeginTime
        {
            get { return beginTime; }
            set { this.Set(ref beginTime, value, q => q.BeginTime, true); }
        }

        /// <summary>
        ///     打开饭台的时间
        /// </summary>
        public DateTime? OpenTime
        {
            get { return openTime; }
            // BeginTime and OpenTime are independent nullable values, and neither setter touches
            // the other.
            set { this.Set(ref openTime, value, q => q.OpenTime, true); }
        }

        /// <summary>
        ///     未结算的订单Id
        /// </summary>
        public long WithoutListId
        {
            get { return withoutListId; }
            // Links the table to its unsettled order; being a long, it is 0 until an order id is
            // assigned.
            set { this.Set(ref withoutListId, value, q => q.WithoutListId, true); }
        }

        /// <summary>
        /// 按用餐人数收取费用的json 
        /// </summary>
        public string ServiceFeeJson
        {
            // Kept apart from Fees: setting this string does not rebuild the list, and editing
            // Fees does not update it, so whoever loads or saves the table must convert between
            // them.
            get { return serviceFeeJson; }
            set { this.Set(ref serviceFeeJson, value, q => q.ServiceFeeJson, true); }
        }

        /// <summary>
        /// 服务费用类型
        /// </summary>
        public List<ServiceFee> Fees
        {
            get { return fees; }
            // Replacing the whole list goes through Set, but adding or removing items on the
            // existing list bypasses this setter entirely.
            set { this.Set(ref fees, value, q => q.Fees, true); }
        }

        /// <summary>
        ///     指定台面对应的返回的已结帐订单信息
        /// </summary>
        public SettleOfOrder Order
        {
            get { return order; }
            set { this.Set(ref order, value, q => q.Order, true); }
        }

        /// <summary>
        /// Backing field for Status; although it is declared after the properties, it starts at 0
        /// like the other int fields.
        /// </summary>
        private int status;

        #endregion
    }

    /// <summary>
    /// The lowercase properties parallel ServiceFee's Name, Type, Price and Unit, but unit is a
    /// nullable double while ServiceFee.Unit is a non-null decimal, so any conversion must handle
    /// null and the change from double to decimal.
    /// </summary>
    public class CateringTableServerModel
    {
        public string name { get; set; }

        public int type { get; set; }

        public decimal price { get; set; }

        public double? unit { get; set; }
    }
}
