namespace Selvania.Model
{
    /// <summary>
    /// 优惠券
    /// </summary>
    public class CouponModel
    {
        public long sv_coupon_id { get; set; }

        public string sv_coupon_code { get; set; }

        public decimal sv_coupon_money { get; set; }
    }
}
