/*
 * Gathers the values a receipt needs into one flat object with no logic: shop and order headings,
 * a goods list, money totals, payment details, member data, contact and delivery text, an order
 * status, tips and the target printer. Both lists start empty, so they can be iterated on a fresh
 * instance. OrderTime and SettleTime are nullable, so either may be absent.
 */
using System;
using System.Collections.Generic;

namespace Selvania.Model
{
   public class PrinterTemplateData
   {
        public string ShopName { get; set; }
        public string Title { get; set; }
        public string TableNo { get; set; }
        public string OrderNo { get; set; }
        public string SerialNo { get; set; }
        public DateTime? OrderTime { get; set; }
        public string Cashier { get; set; }
        public int PersonNum { get; set; }
        public List<GoodsInfo> GoodsList { get; set; } = new List<GoodsInfo>();
        /// <summary>
        /// GoodsTatolCount is a decimal rather than an int, so a total of fractional quantities
        /// fits without rounding.
        /// </summary>
        public decimal GoodsTatolCount { get; set; }
        public decimal GoodsTatol { get; set; }
        public decimal OriginalPrice { get; set; }
        public decimal Coupon { get; set; }
        public decimal WipeZero { get; set; }
        public decimal Freight { get; set; }
        public String PaymentMethod { get; set; }
        public string PaymentStatus { get; set; }
        public decimal PaidIn { get; set; }
        public decimal Change { get; set; }
        public DateTime? SettleTime { get; set; }
        public string Note { get; set; }
        public string MemberName { get; set; }
        public string MemberCardNo { get; set; }
        public Decimal AvailableAmount { get; set; }
        public Decimal MemberConsumption { get; set; }
        /// <summary>
        /// Integral and IntegralSum are decimals here, while SettleOfOrder keeps Integral as an
        /// int; an int copies in implicitly.
        /// </summary>
        public Decimal Integral { get; set; }
        public Decimal IntegralSum { get; set; }
        public string PhoneOfMember { get; set; }
        public string AddressOfMember { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string DeliveryMethod { get; set; }
        public string DiscountType { get; set; }
        /// <summary>
        /// 小票上的订单状态。
        /// </summary>
        public string OrderStatus { get; set; }
        public List<string> Tips { get; set; } = new List<string>();
        public string NumberOfDishes { get; set; }
        public long PrinterId { get; set; }
        public string PrinterIp { get; set; }
        /// <summary>
        /// The port is a string here but an int in PrintRecord.PrinterPort, so moving a value
        /// between them needs a parse or ToString.
        /// </summary>
        public string PrinterPort { get; set; }
    }
}
