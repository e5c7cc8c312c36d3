/*
 * Holds a pending (unsettled) order and turns it into a SettleOfOrder for settlement.
 * ToSettleOfOrder copies each field across under its new name and parses the text member id into a
 * number. It then adds every product line to the new order's Products in the same order. The
 * conversion reads only this object's own properties.
 */
using System;
using System.Collections.Generic;

namespace Selvania.Model
{
    /// <summary>
    /// 挂单（未结算的订单）
    /// </summary>
    public class without_list
    {
        public long sv_without_list_id { get; set; }

        /// <summary>
        /// 挂单号
        /// </summary>
        public string wt_nober { get; set; }

        /// <summary>
        /// Kept as text here, though the settle order needs a number; ToSettleOfOrder parses it.
        /// </summary>
        public string member_id { get; set; }

        public long sv_table_id { get; set; }

        public string sv_table_name { get; set; }

        public int sv_person_num { get; set; }

        public decimal sv_wt_money { get; set; }

        /// <summary>
        /// Nullable, and passed to OrderTime as it stands, null included.
        /// </summary>
        public DateTime? wt_datetime { get; set; }

        public string sv_remarks { get; set; }

        /// <summary>
        /// 是否反结账单
        /// </summary>
        public bool sv_isantisettlement { get; set; }

        /// <summary>
        /// 手机订单接单状态：0 待接单，1 已接单，2 已拒单
        /// </summary>
        public int sv_accept_status { get; set; }

        /// <summary>
        /// 店内线上订单的配送状态
        /// </summary>
        public int sv_distribution_status { get; set; }

        /// <summary>
        /// Starts empty, but the setter can still put null here, which ToSettleOfOrder checks for.
        /// </summary>
        public List<SettleOfProduct> prlist { get; set; } = new List<SettleOfProduct>();

        public SettleOfOrder ToSettleOfOrder()
        {
            long memberId;
            // A member id that is null, empty or not a whole number leaves memberId at 0. For
            // example "abc" maps to MemberId 0, while "1024" maps to 1024.
            long.TryParse(member_id, out memberId);
            var order = new SettleOfOrder
            {
                WithoutListId = sv_without_list_id,
                SerialNo = wt_nober,
                MemberId = memberId,
                TableId = sv_table_id,
                TableName = sv_table_name,
                NumberOfPeople = sv_person_num,
                AmountOfReceivable = sv_wt_money,
                OrderTime = wt_datetime,
                Remarks = sv_remarks,
                IsAntiSettlement = sv_isantisettlement,
                StatusOfAccept = sv_accept_status,
                StatusOfDelivery = sv_distribution_status,
            };
            // A null prlist is skipped rather than throwing. Otherwise each line is added, in list
            // order, through the new order's Products.Add.
            if (prlist != null) prlist.ForEach(order.Products.Add);
            return order;
        }
    }
}
