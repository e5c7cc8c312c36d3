/*
 * Holds the state of one order at settlement as properties backed by private fields: two payment
 * slots with change and wipe-zero, order numbers and status codes, rule switches, member, table
 * and coupon details, two discount factors, the products and the tips. Every scalar property is
 * written only through the inherited Set. No property reads or updates another, so receivable,
 * paid, change and the coupon amounts are stored as given by the code that fills the order rather
 * than computed here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace Selvania.Model
{
    /// <summary>
    /// Every setter below calls the base Set with the backing field by ref, the new value and a
    /// lambda selecting the property itself. The ref is what lets the base assign the field, so
    /// when a property is added or copied, both the field and the lambda must be changed to match
    /// the new property.
    /// </summary>
    public class SettleOfOrder : PropertyChangedBase
    {
        #region 结账流水金额汇总信息 值
        private long orderId;
        public long OrderId
        {
            get { return orderId; }
            set { this.Set(ref orderId, value, q => q.OrderId); }
        }

        /// <summary>
        /// Slot A pairs a payment type name with its amount, and slot B repeats that shape; these
        /// fields hold at most two tenders per order, so a third would need new members.
        /// </summary>
        private string paymentTypeA;
        public string PaymentTypeA
        {
            get { return paymentTypeA; }
            set { this.Set(ref paymentTypeA, value, q => q.PaymentTypeA); }
        }

        private decimal paymentMoneyA;
        public decimal PaymentMoneyA
        {
            get { return paymentMoneyA; }
            set { this.Set(ref paymentMoneyA, value, q => q.PaymentMoneyA); }
        }

        private string paymentTypeB;
        public string PaymentTypeB
        {
            get { return paymentTypeB; }
            set { this.Set(ref paymentTypeB, value, q => q.PaymentTypeB); }
        }

        private decimal paymentMoneyB;
        public decimal PaymentMoneyB
        {
            get { return paymentMoneyB; }
            set { this.Set(ref paymentMoneyB, value, q => q.PaymentMoneyB); }
        }

        /// <summary>
        /// Change is not derived from the two payment amounts and the receivable here, so code that
        /// alters PaymentMoneyA, PaymentMoneyB or AmountOfReceivable must also set Change if the
        /// values are to stay consistent.
        /// </summary>
        private decimal change;
        public decimal Change
        {
            get { return change; }
            set { this.Set(ref change, value, q => q.Change); }
        }

        /// <summary>
        /// WipeZero is likewise a stored decimal starting at 0, and nothing in this class subtracts
        /// it from any total.
        /// </summary>
        private decimal wipeZero;
        public decimal WipeZero
        {
            get { return wipeZero; }
            set { this.Set(ref wipeZero, value, q => q.WipeZero); }
        }
        #endregion

        #region 结账订单信息 值
        private string authcode;
        public string Authcode
        {
            get { return authcode; }
            set { this.Set(ref authcode, value, q => q.Authcode); }
        }

        private long withoutListId;
        public long WithoutListId
        {
            get { return withoutListId; }
            set { this.Set(ref withoutListId, value, q => q.WithoutListId); }
        }

        /// <summary>
        /// This and the other status fields below are bare ints starting at 0. The class declares
        /// no enum and checks no range, so the meaning of each number lives only in the code that
        /// assigns and tests it.
        /// </summary>
        private int statusOfWithoutList;
        public int StatusOfWithoutList
        {
            get { return statusOfWithoutList; }
            set { this.Set(ref statusOfWithoutList, value, q => q.StatusOfWithoutList); }
        }


        private int paymentType;
        public int PaymentType
        {
            get { return paymentType; }
            set { this.Set(ref paymentType, value, q => q.PaymentType); }
        }

        private int statusOfAccept;
        public int StatusOfAccept
        {
            get { return statusOfAccept; }
            set { this.Set(ref statusOfAccept, value, q => q.StatusOfAccept); }
        }

        private int statusOfPayment;
        public int StatusOfPayment
        {
            get { return statusOfPayment; }
            set { this.Set(ref statusOfPayment, value, q => q.StatusOfPayment); }
        }

        private int statusOfDelivery;
        public int StatusOfDelivery
        {
            get { return statusOfDelivery; }
            set { this.Set(ref statusOfDelivery, value, q => q.StatusOfDelivery); }
        }

        private int statusOfPrint;
        public int StatusOfPrint
        {
            get { return statusOfPrint; }
            set { this.Set(ref statusOfPrint, value, q => q.StatusOfPrint); }
        }

        /// <summary>
        /// A string kept beside the Products collection; neither is built from the other in this
        /// class, so updating one leaves the other unchanged until the filling code rewrites it.
        /// </summary>
        private string productsJson;
        public string ProductsJson
        {
            get { return productsJson; }
            set { this.Set(ref productsJson, value, q => q.ProductsJson); }
        }

       

        private string userId;
        public string UserId
        {
            get { return userId; }
            set { this.Set(ref userId, value, q => q.UserId); }
        }

        private string creator;
        public string Creator
        {
            get { return creator; }
            set { this.Set(ref creator, value, q => q.Creator); }
        }

        private DateTime? orderTime;
        public DateTime? OrderTime
        {
            get { return orderTime; }
            set { this.Set(ref orderTime, value, q => q.OrderTime); }
        }

        /// <summary>
        /// Unlike OrderTime and TableOpenTime, which are nullable, SettleTime is a plain DateTime,
        /// so an order that was never given one reads DateTime.MinValue instead of null; test
        /// against that value, not null.
        /// </summary>
        private DateTime settleTime;
        public DateTime SettleTime
        {
            get { return settleTime; }
            set { this.Set(ref settleTime, value, q => q.SettleTime); }
        }

        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { this.Set(ref remarks, value, q => q.Remarks); }
        }

        private string systemNo;
        public string SystemNo
        {
            get { return systemNo; }
            set { this.Set(ref systemNo, value, q => q.SystemNo); }
        }

        private int orderSource;
        public int OrderSource
        {
            get { return orderSource; }
            set { this.Set(ref orderSource, value, q => q.OrderSource); }
        }

        private bool isAddNew;
        public bool IsAddNew
        {
            get { return isAddNew; }
            set { this.Set(ref isAddNew, value, q => q.IsAddNew); }
        }

        private decimal amountOfReceivable;
        public decimal AmountOfReceivable
        {
            get { return amountOfReceivable; }
            set { this.Set(ref amountOfReceivable, value, q => q.AmountOfReceivable); }
        }

        private decimal amountOfPaid;
        public decimal AmountOfPaid
        {
            get { return amountOfPaid; }
            set { this.Set(ref amountOfPaid, value, q => q.AmountOfPaid); }
        }

        /// <summary>
        /// 订单优惠金额
        /// </summary>
        private decimal couponOfOrder;
        public decimal CouponOfOrder
        {
            get { return couponOfOrder; }
            set { this.Set(ref couponOfOrder, value, q => q.CouponOfOrder); }
        }

        private string shopName;
        public string ShopName
        {
            get { return shopName; }
            set { this.Set(ref shopName, value, q => q.ShopName); }
        }

        /// <summary>
        /// IntegralOfDeduction and Integral below are ints, so assigning either from a decimal
        /// needs an explicit cast, which drops any fractional part toward zero.
        /// </summary>
        private int integralOfDeduction;
        public int IntegralOfDeduction
        {
            get { return integralOfDeduction; }
            set { this.Set(ref integralOfDeduction, value, q => q.IntegralOfDeduction); }
        }

        /// <summary>
        /// 销售编号
        /// </summary>
        private string serialNo;
        public string SerialNo
        {
            get { return serialNo; }
            set { this.Set(ref serialNo, value, q => q.SerialNo); }
        }

        /// <summary>
        /// 单日销售编号
        /// </summary>
        private string serialNoDaily;
        public string SerialNoDaily
        {
            get { return serialNoDaily; }
            set { this.Set(ref serialNoDaily, value, q => q.SerialNoDaily); }
        }

        private int integral;
        public int Integral
        {
            get { return integral; }
            set { this.Set(ref integral, value, q => q.Integral); }
        }
        #endregion

        #region 结账订单规则集合信息 值
        /// <summary>
        /// These flags are only stored; no member of this class reads them, so setting one has no
        /// effect until the settlement code that consults it runs.
        /// </summary>
        private bool isAntiSettlement;
        public bool IsAntiSettlement
        {
            get { return isAntiSettlement; }
            set { this.Set(ref isAntiSettlement, value, q => q.IsAntiSettlement); }
        }

        private bool switchOfMemberGroup;
        public bool SwitchOfMemberGroup
        {
            get { return switchOfMemberGroup; }
            set { this.Set(ref switchOfMemberGroup, value, q => q.SwitchOfMemberGroup); }
        }

        private bool switchOfRankDemotion;
        public bool SwitchOfRankDemotion
        {
            get { return switchOfRankDemotion; }
            set { this.Set(ref switchOfRankDemotion, value, q => q.SwitchOfRankDemotion); }
        }

        private bool switchOfRankPromotion;
        public bool SwitchOfRankPromotion
        {
            get { return switchOfRankPromotion; }
            set { this.Set(ref switchOfRankPromotion, value, q => q.SwitchOfRankPromotion); }
        }

        private bool switchOfAvailableIntegral;
        public bool SwitchOfAvailableIntegral
        {
            get { return switchOfAvailableIntegral; }
            set { this.Set(ref switchOfAvailableIntegral, value, q => q.SwitchOfAvailableIntegral); }
        }
        #endregion

        #region 结账会员信息 值
        private string deliveryMethod;
        public string DeliveryMethod
        {
            get { return deliveryMethod; }
            set { this.Set(ref deliveryMethod, value, q => q.DeliveryMethod); }
        }

        private int givingType;
        public int GivingType
        {
            get { return givingType; }
            set { this.Set(ref givingType, value, q => q.GivingType); }
        }

        private int deserved;
        public int Deserved
        {
            get { return deserved; }
            set { this.Set(ref deserved, value, q => q.Deserved); }
        }

        private long memberId;
        public long MemberId
        {
            get { return memberId; }
            set { this.Set(ref memberId, value, q => q.MemberId); }
        }

        private string memberName;
        public string MemberName
        {
            get { return memberName; }
            set { this.Set(ref memberName, value, q => q.MemberName); }
        }

        private string memberCardNo;
        public string MemberCardNo
        {
            get { return memberCardNo; }
            set { this.Set(ref memberCardNo, value, q => q.MemberCardNo); }
        }

        private string memberPhone;
        public string MemberPhone
        {
            get { return memberPhone; }
            set { this.Set(ref memberPhone, value, q => q.MemberPhone); }
        }

        private string memberAddress;
        public string MemberAddress
        {
            get { return memberAddress; }
            set { this.Set(ref memberAddress, value, q => q.MemberAddress); }
        }
        #endregion

        #region 结账桌台信息 值
        private long tableId;
        public long TableId
        {
            get { return tableId; }
            set { this.Set(ref tableId, value, q => q.TableId); }
        }

        private string tableName;
        public string TableName
        {
            get { return tableName; }
            set { this.Set(ref tableName, value, q => q.TableName); }
        }

        private int numberOfPeople;
        public int NumberOfPeople
        {
            get { return numberOfPeople; }
            set { this.Set(ref numberOfPeople, value, q => q.NumberOfPeople); }
        }

        private DateTime? tableOpenTime;
        public DateTime? TableOpenTime
        {
            get { return tableOpenTime; }
            set { this.Set(ref tableOpenTime, value, q => q.TableOpenTime); }
        }

        private bool notClearTable;
        public bool NotClearTable
        {
            get { return notClearTable; }
            set { this.Set(ref notClearTable, value, q => q.NotClearTable); }
        }
        #endregion

        #region 结账优惠券信息 值
        /// <summary>
        /// CouponId is an int while OrderId, TableId, MemberId and WithoutListId are longs, so a
        /// long identifier cannot be stored here without an explicit narrowing cast.
        /// </summary>
        private int couponId;
        public int CouponId
        {
            get { return couponId; }
            set { this.Set(ref couponId, value, q => q.CouponId); }
        }

        private decimal amountOfCoupon;
        public decimal AmountOfCoupon
        {
            get { return amountOfCoupon; }
            set { this.Set(ref amountOfCoupon, value, q => q.AmountOfCoupon); }
        }

        /// <summary>
        /// DiscountOfCoupon, AmountOfCoupon and the order-level CouponOfOrder are three independent
        /// stored decimals; nothing here derives one from another or applies any of them to
        /// AmountOfReceivable.
        /// </summary>
        private decimal discountOfCoupon;
        public decimal DiscountOfCoupon
        {
            get { return discountOfCoupon; }
            set { this.Set(ref discountOfCoupon, value, q => q.DiscountOfCoupon); }
        }
        #endregion

        #region 扩展属性
        /// <summary>
        /// Starts at 1.0M instead of the decimal default of 0, unlike every other decimal in this
        /// class; without this initializer a new order would carry a factor of 0. DiscountOfMember
        /// below starts at 1.0M the same way.
        /// </summary>
        private decimal discount = 1.0M;
        /// <summary>
        /// 手动折扣
        /// </summary>
        public decimal Discount
        {
            get { return discount; }
            set { this.Set(ref discount, value, q => q.Discount); }
        }

        /// <summary>
        /// 会员折扣
        /// </summary>
        private decimal discountOfMember = 1.0M;
        /// <summary>
        /// Nothing in this class multiplies Discount by DiscountOfMember or applies either one to
        /// an amount; each is just a stored factor starting at 1.0M.
        /// </summary>
        public decimal DiscountOfMember
        {
            get { return discountOfMember; }
            set { this.Set(ref discountOfMember, value, q => q.DiscountOfMember); }
        }

        /// <summary>
        /// 订单菜品
        /// </summary>
        public ObservableCollection<SettleOfProduct> Products { get; } = new ObservableCollection<SettleOfProduct>();

        /// <summary>
        /// Products above is get-only and keeps one ObservableCollection for the object's life, so
        /// its changes are seen through CollectionChanged. Tips is instead a plain List whose
        /// reference can be swapped through Set, while Add or Remove on the existing list bypasses
        /// Set and raises nothing from the list itself.
        /// </summary>
        private List<string> tips = new List<string>();
        public List<string> Tips
        {
            get { return tips; }
            set { this.Set(ref tips, value, q => q.Tips); }
        }
        #endregion
    }
}
