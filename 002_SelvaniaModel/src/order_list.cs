using System;
using System.Collections.Generic;

namespace Selvania.Model
{
    /// <summary>
    /// 结算订单
    /// </summary>
    public class order_list
    {
        public long order_id { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string order_running_id { get; set; }

        public long sv_without_list_id { get; set; }

        /// <summary>
        /// 付款码，有值时走支付接口结算
        /// </summary>
        public string authcode { get; set; }

        public string order_payment { get; set; }

        /// <summary>
        /// 实收
        /// </summary>
        public decimal order_money { get; set; }

        /// <summary>
        /// 应收
        /// </summary>
        public decimal order_receivable { get; set; }

        public string order_operator { get; set; }

        public long member_id { get; set; }

        public long sv_table_id { get; set; }

        public DateTime order_datetime { get; set; }

        public List<SettleOfProduct> prlist { get; set; } = new List<SettleOfProduct>();

        public SettleOfOrder ToSettleOfOrder()
        {
            var order = new SettleOfOrder
            {
                OrderId = order_id,
                SerialNo = order_running_id,
                WithoutListId = sv_without_list_id,
                Authcode = authcode,
                PaymentTypeA = order_payment,
                PaymentMoneyA = order_money,
                AmountOfPaid = order_money,
                AmountOfReceivable = order_receivable,
                Creator = order_operator,
                MemberId = member_id,
                TableId = sv_table_id,
                SettleTime = order_datetime,
            };
            if (prlist != null) prlist.ForEach(order.Products.Add);
            return order;
        }
    }
}
