namespace Selvania.Model
{
    /// <summary>
    /// 通用查询模型
    /// </summary>
    public class CommonQueryModel
    {
        /// <summary>
        /// Shared paging, search and date filters that the order query models below extend.
        /// </summary>
        public string userId { get; set; }
        /// <summary>
        /// 页码
        /// </summary>
        public int pageIndex { get; set; }
        /// <summary>
        /// 单页记录数
        /// </summary>
        public int pageSize { get; set; }
        /// <summary>
        /// 搜索内容
        /// </summary>
        public string seachStr { get; set; }

        /// <summary>
        /// 查询时间类型
        /// </summary>
        public EnumQueryDayTypeModel queryDayType { get; set; }

        /// <summary>
        /// Dates are passed as strings, so their format is fixed by whoever reads the query.
        /// </summary>
        public string beginDate { get; set; }

        public string endDate { get; set; }

        /// <summary>
        /// Flag for whether a paged list is being queried.
        /// </summary>
        public bool IsQueryPageList { get; set; }
    }

    /// <summary>
    /// 堂食外卖 外卖查询
    /// </summary>
    public class CateringOnlineQueryModel: CommonQueryModel
    {
        /// <summary>
        /// 配送状态
        /// 0等待商家接单，1呼叫配送中 2配送中 3配送取件 4配送完成 -1已完成 -2已取消 -3关闭订单 -4支付错误
        /// </summary>
        public EnumDistributionStatus DistributionStatus { get; set; }
        /// <summary>
        /// 配送类型 0商家自配送，1达达配送
        /// </summary>
        public EnumDistributionType DistributionType { get; set; }
        /// <summary>
        /// 下单时选择的支付类型 0线下支付 1余额支付
        /// </summary>
        public EnumOnlinePayType OnlinePayType { get; set; }
        /// <summary>
        /// 外卖订单支付状态
        /// 0未支付 1已支付 2支付处理中
        /// </summary>
        public EnumOnlinePaymentStatus OnlinePaymentStatus { get; set; }
    }

    /// <summary>
    /// 美团接口的订单查询条件模型
    /// </summary>
    public class QueryTakeOutFoodInfoModel : CommonQueryModel
    {
        /// <summary>
        /// 美团平台类型
        /// </summary>
        public EnumTakeOutFoodType TakeOutFoodType { get; set; }
        /// <summary>
        /// 美团订单状态
        /// </summary>
        public EnumMeiTuanStatus MeiTuanStatus { get; set; }
        /// <summary>
        /// 订单通知类型
        /// 0 总体通知 1 状态通知 2 支付通知 3 催单通知 4 订单退款通知 
        /// 5 美团配送状态通知 6 配送的不配送指令通知 7 配送员取货通知 8 配送员送达通知 
        /// 9 下单状态变化消息(下单成功10/下单失败11/用户催单12/商家已确认13/商家催单14/骑手接单15) 
        /// </summary>
        public EnumNotifyType NotifyType { get; set; }
        /// <summary>
        /// 接口订单状态
        /// </summary>
        public EnumAPIOrderStatus APIOrderStatus { get; set; }
    }

    /// <summary>
    /// 饿了么订单查询条件
    /// </summary>
    public class QueryTakeOutFoodOrderModel: CommonQueryModel
    {
        /// <summary>
        /// 筛选的订单数
        /// </summary>
        public int OrderTotal { get; set; }
        /// <summary>
        /// 订单类型
        /// </summary>
        public EnumTakeOutFoodType TakeOutFoodType { get; set; }
    }
}
