/*
 * Payment settings: one flag per built-in payment method, each starting true so a new instance
 * enables them all. A list holds custom methods, each with a type, name, icon and enable flag. A
 * separate record pairs a top-up payment with a count.
 */
using Model.Product;
using System.Collections.Generic;

namespace Model
{
    public class PaymentPattern
    {
        /// <summary>
        /// Has no initializer, so this list is null until assigned, unlike the flags below which
        /// start true.
        /// </summary>
        public List<c_custorm_payment> c_custorm_payment
        {
            get;
            set;
        }

        public bool p_cashpay { get; set; } = true;

        public bool p_cardpay { get; set; } = true;

        public bool p_scanpay { get; set; } = true;

        public bool p_alipay { get; set; } = true;

        public bool p_weChatpay { get; set; } = true;

        public bool p_bank { get; set; } = true;

        public bool p_coupon { get; set; } = true;

        public bool p_meituan { get; set; } = true;

        public bool p_koubei { get; set; } = true;

        public bool p_meituan55 { get; set; } = true;

        public bool p_shezhang { get; set; } = true;
    }

    public class c_custorm_payment
    {
        public string type
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string icon
        {
            get;
            set;
        }

        /// <summary>
        /// A per-entry switch that defaults to false, unlike the built-in flags.
        /// </summary>
        public bool enable
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Pairs a top-up payment name with an integer count.
    /// </summary>
    public class memberrechargerecordTimesCount
    {
        public string sv_topup_payment
        {
            get;
            set;
        }

        public int sv_topup_count
        {
            get;
            set;
        }
    }
}
