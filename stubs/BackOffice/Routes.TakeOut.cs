// Part of the back-office stand-in (see BackOfficeServer.cs), not the real server: Online in-store orders and takeout orders with their actions.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BackOffice
{
    public partial class BackOfficeServer
    {
        private static JObject PageWithTotal(System.Collections.Generic.List<JToken> items, int pageIndex, int pageSize)
        {
            // The total travels in errmsg, where the client reads it.
            return Ok(Page(items, pageIndex, pageSize), items.Count.ToString());
        }

        private void AddTakeOutRoutes()
        {
            On("/api/OnlineOrder/GetCateringOnlineOrderPageListByUserId", r =>
            {
                var form = r.Json;
                int status = (int)form["DistributionStatus"];
                var items = List("onlineOrders").Where(q => (int)q["sv_distribution_status"] == status).ToList();
                return PageWithTotal(items, (int)form["pageIndex"], (int)form["pageSize"]);
            });
            On("/api/OnlineOrder/HandleCateringOrderDeliverGoodsByOrderId", r =>
            {
                var order = Find(List("onlineOrders"), "sv_without_list_id", r["orderId"]);
                if (order == null) return Fail("订单不存在");
                // 0 starts delivery (配送中), 1 marks it delivered (配送完成).
                order["sv_distribution_status"] = r.Int("operateType") == 0 ? 2 : 4;
                return Ok(true);
            });
            On("/api/TakeOutFood/GetTakeOutPageList", r =>
            {
                int type = r.Int("takeOutFoodType", -1), status = r.Int("meiTuanStatus", -1);
                var items = List("takeouts").Where(q => (type == -1 || (int)q["takeOutFoodType"] == type)
                    && (status == -1 || (int)q["meiTuanStatus"] == status)).ToList();
                return PageWithTotal(items, r.Int("pageIndex", 1), r.Int("pageSize"));
            });
            On("/api/TakeOutFood/GetQueryOrderInfoById", r =>
            {
                var order = Find(List("takeouts"), "id", r["orderId"]);
                return order == null ? Fail("订单不存在") : Ok(order);
            });
            TakeOutAction("ConfirmOrderByOrderId", (r, o) => Move(o, 3, 5));
            TakeOutAction("CancelOrderByOrderId", (r, o) =>
            {
                int status = (int)o["meiTuanStatus"];
                if (status != 3 && status != 5) return "订单状态不允许此操作";
                o["meiTuanStatus"] = 16;
                o["reason"] = r["remark"];
                return null;
            });
            TakeOutAction("UpdateZbDispatchTipByOrderId", (r, o) =>
            {
                if (r.Decimal("tipAmount") <= 0) return "小费金额必须大于0";
                o["tipAmount"] = (decimal)o["tipAmount"] + r.Decimal("tipAmount");
                return null;
            });
            TakeOutAction("AgreeRefundByOrderId", (r, o) => Move(o, 12, 18) ?? Reason(o, r["reason"]));
            TakeOutAction("RejectRefundByOrderId", (r, o) => Move(o, 12, 5) ?? Reason(o, r["reason"]));
            TakeOutAction("EleMeCallDelivery", (r, o) =>
            {
                if ((int)o["takeOutFoodType"] != 2) return "只有饿了么订单可以呼叫配送";
                return Dispatch(o, 1, r.Decimal("fee"), null);
            });
            TakeOutAction("PrepareZbDispatchByOrderId", (r, o) => Dispatch(o, 1, r.Decimal("shippingFee"), r.Decimal("tipAmount")));
            TakeOutAction("DispatchShipByOrderId", (r, o) => Dispatch(o, 3, null, null));
            TakeOutAction("DeliveringOrderByOrderId", (r, o) =>
            {
                o["meiTuanStatus"] = 6;
                o["courierName"] = r["courierName"];
                o["courierPhone"] = r["courierPhone"];
                return Dispatch(o, 2, null, null);
            });
            TakeOutAction("CancelDispatchByOrderId", (r, o) =>
            {
                o["courierName"] = o["courierPhone"] = null;
                return Dispatch(o, 0, null, null);
            });
        }

        /// <summary>
        /// A takeout action on the order named by orderId; the action returns a refusal or null.
        /// A dataType, where sent, must name the order's platform.
        /// </summary>
        private void TakeOutAction(string name, Func<Request, JToken, string> action)
        {
            On("/api/TakeOutFood/" + name, r =>
            {
                var order = Find(List("takeouts"), "id", r["orderId"]);
                if (order == null) return Fail("订单不存在");
                string platform = (int)order["takeOutFoodType"] == 1 ? "MeiTuan" : "EleMe";
                if (r["dataType"] != null && r["dataType"] != platform) return Fail("外卖平台不符");
                string refusal = action(r, order);
                return refusal == null ? Ok(true) : Fail(refusal);
            });
        }

        private static string Move(JToken order, int from, int to)
        {
            if ((int)order["meiTuanStatus"] != from) return "订单状态不允许此操作";
            order["meiTuanStatus"] = to;
            return null;
        }

        private static string Reason(JToken order, string reason)
        {
            order["reason"] = reason;
            return null;
        }

        private static string Dispatch(JToken order, int status, decimal? shippingFee, decimal? tipAmount)
        {
            order["distributionStatus"] = status;
            if (shippingFee != null) order["shippingFee"] = shippingFee;
            if (tipAmount != null) order["tipAmount"] = tipAmount;
            return null;
        }
    }
}
