/*
 * Exercises the back-office order service against seeded catering and takeout orders, using the
 * Token and OrderService inherited from the test base. Each test reads a page or an order's
 * detail, performs an action, then reads again to check the stored result. The fixed ids asserted
 * here depend on that seed data. Within a test the steps run in sequence, so later checks see the
 * state left by earlier actions.
 */
using System.Linq;
using Selvania.DAL;
using Selvania.Model;
using Xunit;

namespace Selvania.Tests
{
    public class TakeOutTests : BackOfficeTestBase
    {
        /// <summary>
        /// Calls the service on every use, so each assertion reads the order's current state rather
        /// than an earlier copy.
        /// </summary>
        private TakeOutFoodOrderInfoAPIModel Detail(long id) => OrderService.GetTakeOutFoodAPIInfoByOrderId(Token, id).Data;

        [Fact]
        public void OnlineOrdersFilterByDeliveryStatusAndStartDelivering()
        {
            var page = OrderService.GetCateringOnlineOrderPageListByUserId(Token, 0, 2, 1);
            Assert.True(page.IsSucc);
            // Item2 is 2 while Item1 holds a single row, so the total counts all matches, not just
            // the returned page.
            Assert.Equal(2, page.Data.Item2);
            Assert.Equal(482, page.Data.Item1.Single().WithoutListId);
            Assert.Equal("白切鸡", page.Data.Item1.Single().Products.Single().Name);

            // Once 481 is handed over for delivery, a query with other filter arguments is
            // expected to return it alone, with delivery status 2.
            Assert.True(OrderService.HandleCateringOrderDeliverGoodsByOrderId(Token, 481).IsSucc);
            var delivering = OrderService.GetCateringOnlineOrderPageListByUserId(Token, 2, 1, 10).Data;
            Assert.Equal(481, delivering.Item1.Single().WithoutListId);
            Assert.Equal(2, delivering.Item1.Single().StatusOfDelivery);
        }

        [Fact]
        public void TakeoutOrdersFilterByPlatformAndStatusWithDetail()
        {
            var page = OrderService.GetTakeOutFoodOrderPageListByUserId(Token, 3, -1, 1, 1);
            Assert.True(page.IsSucc);
            Assert.Equal(2, page.Data.Item2);
            Assert.Equal(801, page.Data.Item1.Single().id);
            Assert.Equal(804, OrderService.GetTakeOutFoodOrderPageListByUserId(Token, 3, 2, 1, 10).Data.Item1.Single().id);

            Assert.Equal(EnumTakeOutFoodType.EleMe, Detail(802).takeOutFoodType);
            // For a missing order the outcome is checked through Msg, since Data carries no
            // detail.
            Assert.Equal("外卖平台已经把该订单删除", OrderService.GetTakeOutFoodAPIInfoByOrderId(Token, 9).Msg);
        }

        [Fact]
        public void TakeoutActionsChangeTheOrder()
        {
            var meiTuan = EnumTakeOutFoodConfig.MeiTuan;
            var eleMe = EnumTakeOutFoodConfig.EleMe;
            Assert.True(OrderService.ConfirmOrderByOrderId(Token, meiTuan, "801").IsSucc);
            Assert.Equal(5, Detail(801).meiTuanStatus);
            // The second confirm fails because 801 now has status 5, so this check relies on the
            // confirm just above having succeeded.
            Assert.Equal("操作失败订单状态不允许此操作", OrderService.ConfirmOrderByOrderId(Token, meiTuan, "801").Msg);
            // Order 803 does not belong to the EleMe config, so the confirm is refused before any
            // status check.
            Assert.Equal("操作失败外卖平台不符", OrderService.ConfirmOrderByOrderId(Token, eleMe, "803").Msg);

            Assert.True(OrderService.CancelOrderByOrderId(Token, eleMe, "804", "1", "商品已售完").IsSucc);
            Assert.Equal(16, Detail(804).meiTuanStatus);
            Assert.Equal("商品已售完", Detail(804).reason);

            Assert.True(OrderService.UpdateZbDispatchTipByOrderId(Token, 803, 5).IsSucc);
            Assert.Equal(5m, Detail(803).tipAmount);

            Assert.True(OrderService.RejectRefundByOrderId(Token, eleMe, "802", "已出餐").IsSucc);
            Assert.Equal(5, Detail(802).meiTuanStatus);
            // After the refund for 802 was rejected, agreeing to the same refund is expected to
            // fail.
            Assert.False(OrderService.AgreeRefundByOrderId(Token, eleMe, "802", "同意").IsSucc);

            Assert.True(OrderService.EleMeCallDelivery(Token, "802", 6).IsSucc);
            Assert.Equal(EnumDistributionStatus.CallingDelivery, Detail(802).distributionStatus);
            Assert.Equal(6m, Detail(802).shippingFee);
            // The EleMe call is refused for 803, which is dispatched instead through the separate
            // prepare, dispatch and deliver steps below.
            Assert.False(OrderService.EleMeCallDelivery(Token, "803", 6).IsSucc);

            Assert.True(OrderService.PrepareZbDispatchByOrderId(Token, 803, 4, 2).IsSucc);
            // Preparing dispatch with 4 and 2 replaces the tip of 5 set earlier and stores 4 as
            // the shipping fee.
            Assert.Equal(new[] { 4m, 2m }, new[] { Detail(803).shippingFee, Detail(803).tipAmount });
            Assert.True(OrderService.DispatchShipByOrderId(Token, 803).IsSucc);
            Assert.Equal(EnumDistributionStatus.PickingUp, Detail(803).distributionStatus);
            Assert.True(OrderService.DeliveringOrderByOrderId(Token, "803", "陈师傅", "13500000000").IsSucc);
            Assert.Equal(6, Detail(803).meiTuanStatus);
            Assert.Equal("陈师傅", Detail(803).courierName);
            Assert.True(OrderService.CancelDispatchByOrderId(Token, "803").IsSucc);
            Assert.Equal(EnumDistributionStatus.WaitingForAccept, Detail(803).distributionStatus);
            // Cancelling dispatch returns 803 to waiting for acceptance and clears the courier set
            // by the delivering call.
            Assert.Null(Detail(803).courierName);

            Assert.Equal("操作失败订单不存在", OrderService.DispatchShipByOrderId(Token, 9).Msg);
        }

        [Fact]
        public void RefundAgreed()
        {
            // Finds the order through the filter argument 12 rather than a fixed id, and expects
            // exactly one match.
            var order = OrderService.GetTakeOutFoodOrderPageListByUserId(Token, 12, -1, 1, 10).Data.Item1.Single();
            Assert.True(OrderService.AgreeRefundByOrderId(Token, EnumTakeOutFoodConfig.EleMe, order.id.ToString(), "缺货").IsSucc);
            Assert.Equal(18, Detail(order.id).meiTuanStatus);
        }
    }
}
