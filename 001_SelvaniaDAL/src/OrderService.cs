/*
 * Wraps a remote order API in static calls. Each call builds a relative URL with the caller's
 * token as the key query parameter, sends it through a new HttpHelper instance and unwraps the
 * CheckResult envelope that comes back. Every method checks in two stages: a transport failure
 * copies HttpHelper's message, and a reply with succeed false becomes an explanatory message,
 * usually a Chinese prefix plus ToErrorMsg. Only after both checks pass is values turned into
 * model types such as without_list, order_list or OrderListExtendModel. No state is kept between
 * calls. Most data-reading methods catch and log exceptions through AppLogger, while the action
 * methods and GetWithoutListByTableId let exceptions reach the caller.
 */
using Selvania.Common;
using Selvania.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Selvania.DAL
{
    /// <summary>
    /// Every method sets IsSucc to true only as its last step. So any early return or caught
    /// exception leaves IsSucc false and Data at its default (null for lists and models, false for
    /// bool), and only Msg says what went wrong.
    /// </summary>
    public static class OrderService
    {
        #region 互联网订单（饿了么、美团平台的订单）

        /// <summary>
        /// 获取店内线上订单
        /// </summary>
        /// <param name="token">授权码</param>
        /// <param name="status">配送状态</param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public static ResultInfo<Tuple<List<SettleOfOrder>, int>> GetCateringOnlineOrderPageListByUserId(string token, int status, int pageIndex, int pageSize)
        {
            ResultInfo<Tuple<List<SettleOfOrder>, int>> resultInfo = new ResultInfo<Tuple<List<SettleOfOrder>, int>>();
            try
            {
                string api_url = "";

                #region 拼装外卖订单URL地址

                // Only the token travels in the query string here. All paging and filter values go
                // in the JSON body posted below, which makes this the one method in the class that
                // uses HttpPost instead of HttpGet.
                api_url = $"/api/OnlineOrder/GetCateringOnlineOrderPageListByUserId?key={token}";

                #endregion

                // The body is built as a JObject and serialized with JsonConvert. With status 6,
                // page 1 and size 20 it becomes
                // {"pageIndex":1,"pageSize":20,"queryDayType":-1,"DistributionStatus":6,"DistributionType":-1,"OnlinePayType":-1,"OnlinePaymentStatus":-1}.
                // The key names must match what the endpoint reads, including their casing.
                JObject form = new JObject();
                form.Add("pageIndex", pageIndex);
                form.Add("pageSize", pageSize);
                // The four filters set to -1 here are fixed in code. Only pageIndex, pageSize and
                // the DistributionStatus taken from status vary between calls.
                form.Add("queryDayType", -1);
                form.Add("DistributionStatus", status);
                form.Add("DistributionType", -1);
                form.Add("OnlinePayType", -1);
                form.Add("OnlinePaymentStatus", -1);


                //从互联网外卖获取数据
                var msg_check = new HttpHelper().HttpPost<CheckResult>(api_url, JsonConvert.SerializeObject(form));
                // If HttpHelper reports that the request itself failed, its message is passed on
                // unchanged. The server envelope is not examined, because there may not be one.
                if (!msg_check.IsSucc)
                {
                    resultInfo.Msg = msg_check.Msg;
                    return resultInfo;
                }

                var checkedMsg = msg_check.Data;

                #region 检查数据正确性

                // The server answered, but its envelope says the query failed. The fixed Chinese
                // prefix is joined with whatever ToErrorMsg extracts from the envelope, so the
                // user sees both.
                if (!checkedMsg.succeed)
                {
                    resultInfo.Msg = "获取店内订单失败" + checkedMsg.ToErrorMsg();
                    return resultInfo;
                }

                // On success, this endpoint reports the total row count in errmsg, not an error
                // text. An errmsg of "37" gives total 37, which callers can use for paging. A
                // value that cannot be converted to an int throws, and the catch block below
                // reports the generic error.
                int total = Convert.ToInt32(checkedMsg.errmsg);

                // If values is not a JSON array (for example null, or an object), the result is an
                // empty list together with the parsed total, and the call still counts as a
                // success.
                if (checkedMsg.values is JArray jarr)
                {
                    var list = jarr.ToObject<List<without_list>>();

                    // The rows are read as without_list and then mapped one by one through
                    // ToSettleOfOrder. The in-store online list therefore comes back in the same
                    // SettleOfOrder shape as the pending-order methods further down.
                    List<SettleOfOrder> orderList = list.Select(q => q.ToSettleOfOrder()).ToList();

                    resultInfo.Data = new Tuple<List<SettleOfOrder>, int>(orderList, total);
                }
                else
                {
                    resultInfo.Data = new Tuple<List<SettleOfOrder>, int>(new List<SettleOfOrder>(), total);
                }

                #endregion

                resultInfo.IsSucc = true;
            }
            catch (Exception ex)
            {
                // The exception is logged with its stack. The caller gets only a fixed message,
                // with IsSucc false and Data null.
                AppLogger.Error(ex.Message, ex);
                resultInfo.Msg = "获取订单数据期间，程序发生错误";
            }

            return resultInfo;
        }

        /// <summary>
        /// 获取饿了么和美团的订单
        /// </summary>
        /// <param name="token">授权码</param>
        /// <param name="status">订单状态：3、待确认，4、待支付，5、待发货（接单）  6、配送中，7、已完成，9、已拒绝，12、申请退单  16、 订单取消 17、退款中 18、已退款</param>
        /// <param name="type"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public static ResultInfo<Tuple<List<OrderListExtendModel>, int>> GetTakeOutFoodOrderPageListByUserId(string token, int status, int type, int pageIndex, int pageSize)
        {
            ResultInfo<Tuple<List<OrderListExtendModel>, int>> resultInfo = new ResultInfo<Tuple<List<OrderListExtendModel>, int>>();
            try
            {
                string api_url = "";

                #region 拼装外卖订单URL地址

                StringBuilder stringBuilder = new StringBuilder();
                // The whole query goes in the URL of a GET. With type 1, status 4, page 2 and size
                // 20, the tail reads
                // "&takeOutFoodType=1&meiTuanStatus=4&pageIndex=2&pageSize=20&seachStr=&queryDayType=-1&beginDate=&endDate=".
                // status is sent under the meiTuanStatus key whatever the platform type.
                stringBuilder.Append("/api/TakeOutFood/GetTakeOutPageList?key=" + token);
                stringBuilder.Append("&takeOutFoodType=" + type);
                stringBuilder.Append("&meiTuanStatus=" + status);
                stringBuilder.Append("&pageIndex=" + pageIndex);
                stringBuilder.Append("&pageSize=" + pageSize);
                // The search text and the date range are always sent as present but empty,
                // together with the fixed queryDayType of -1, so the endpoint gets every parameter
                // name even though this method offers no way to set them.
                stringBuilder.Append("&seachStr=");
                stringBuilder.Append("&queryDayType=-1");
                stringBuilder.Append("&beginDate=");
                stringBuilder.Append("&endDate=");


                api_url = stringBuilder.ToString();

                #endregion

                //从互联网外卖获取数据
                var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
                if (!msg_check.IsSucc)
                {
                    resultInfo.Msg = msg_check.Msg;
                    return resultInfo;
                }

                var checkedMsg = msg_check.Data;

                #region 检查数据正确性

                if (!checkedMsg.succeed)
                {
                    resultInfo.Msg = "获取订单失败" + checkedMsg.ToErrorMsg();
                    return resultInfo;
                }

                // As in the in-store list, a successful envelope carries the total count in
                // errmsg. A non-numeric value there throws and ends in the catch block.
                int total = Convert.ToInt32(checkedMsg.errmsg);

                if (checkedMsg.values is JArray jarr)
                {
                    // Takeout rows are deserialized straight into OrderListExtendModel and
                    // returned without conversion, unlike the in-store list, which goes through
                    // without_list and ToSettleOfOrder.
                    var list = jarr.ToObject<List<OrderListExtendModel>>();

                    resultInfo.Data = new Tuple<List<OrderListExtendModel>, int>(list, total);
                }
                else
                {
                    resultInfo.Data = new Tuple<List<OrderListExtendModel>, int>(new List<OrderListExtendModel>(), total);
                }

                #endregion

                resultInfo.IsSucc = true;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                resultInfo.Msg = "获取订单数据期间，程序发生错误";
            }

            return resultInfo;
        }

        /// <summary>
        /// 通过ID获取外卖订单详情
        /// </summary>
        /// <param name="token"></param>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static ResultInfo<TakeOutFoodOrderInfoAPIModel> GetTakeOutFoodAPIInfoByOrderId(string token, long orderId)
        {
            ResultInfo<TakeOutFoodOrderInfoAPIModel> resultInfo = new ResultInfo<TakeOutFoodOrderInfoAPIModel>();
            try
            {
                // The long orderId is written in its default decimal form, for example 90012
                // becomes orderId=90012.
                string api_url = string.Format("api/TakeOutFood/GetQueryOrderInfoById?key={0}&orderId={1}", token, orderId);

                var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
                if (!msg_check.IsSucc)
                {
                    resultInfo.Msg = msg_check.Msg;
                    return resultInfo;
                }

                var checkedMsg = msg_check.Data;

                #region 检查数据正确性

                // A failed envelope and a successful one with no values both produce the same
                // fixed message, which says the platform has deleted the order. Any server error
                // text from ToErrorMsg is not passed on in this method.
                if (checkedMsg.succeed == false || checkedMsg.values == null)
                {
                    resultInfo.Msg = "外卖平台已经把该订单删除";
                    return resultInfo;
                }

                JObject jObj = checkedMsg.values;

                // values is assigned to a JObject without a cast. If the payload is not a JSON
                // object, that conversion fails at runtime and the catch block reports the generic
                // read error.
                resultInfo.Data = jObj.ToObject<TakeOutFoodOrderInfoAPIModel>();

                #endregion

                resultInfo.IsSucc = true;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                resultInfo.Msg = "读取外卖详情信息期间，程序发生错误";
            }
            return resultInfo;
        }

        /// <summary>
        /// 把店内订单标记为配送送货状态
        /// </summary>
        /// <returns></returns>
        public static ResultInfo<bool> HandleCateringOrderDeliverGoodsByOrderId(string token, long orderId, int operateType = 0)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // This action method has no try/catch, so an exception from HttpHelper or from reading
            // the envelope goes straight to the caller. If operateType is left out, 0 is sent.
            string api_url = string.Format("/api/OnlineOrder/HandleCateringOrderDeliverGoodsByOrderId?key={0}&orderId={1}&operateType={2}", token, orderId, operateType);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            // On success only IsSucc is set, so Data stays false. Callers of this method and the
            // other takeout actions must test IsSucc, not Data.
            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "操作失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = true;
            return resultInfo;
        }

        /// <summary>
        /// 接单
        /// </summary>
        /// <returns></returns>
        public static ResultInfo<bool> ConfirmOrderByOrderId(string token, EnumTakeOutFoodConfig dataType, string orderId)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // string.Format writes the enum by its name, so EnumTakeOutFoodConfig.MeiTuan is sent
            // as dataType=MeiTuan, not as its numeric value. The endpoint has to accept names for
            // this to work.
            string api_url = string.Format("/api/TakeOutFood/ConfirmOrderByOrderId?orderId={0}&dataType={1}&key={2}", orderId, dataType, token);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "操作失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = true;
            return resultInfo;
        }

        /// <summary>
        /// 拒绝接单
        /// </summary>
        /// <returns></returns>
        public static ResultInfo<bool> CancelOrderByOrderId(string token, EnumTakeOutFoodConfig dataType, string orderId, string reasonCode, string remark)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // remark is free text typed by staff, so it goes through HttpHelper.EscapeQueryValue
            // before it is placed in the query string, where characters such as & or = would
            // otherwise split it into extra parameters.
            string api_url = string.Format("/api/TakeOutFood/CancelOrderByOrderId?orderId={0}&reasonCode={1}&dataType={2}&remark={3}&key={4}", orderId, reasonCode, dataType, HttpHelper.EscapeQueryValue(remark), token);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "操作失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = true;
            return resultInfo;
        }

        /// <summary>
        /// 加小费接口
        /// </summary>
        /// <param name="token"></param>
        /// <param name="orderId">订单号</param>
        /// <param name="tipAmount">要增加的小费金额</param>
        /// <returns></returns>
        public static ResultInfo<bool> UpdateZbDispatchTipByOrderId(string token, long orderId, decimal tipAmount)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // tipAmount is the amount to add on top of the current tip, as the parameter comment
            // says. It is written with string.Format's default decimal formatting, for example
            // 2.50m becomes tipAmount=2.50.
            string api_url = string.Format("/api/TakeOutFood/UpdateZbDispatchTipByOrderId?orderId={0}&tipAmount={1}&key={2}", orderId, tipAmount, token);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "操作失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = true;
            return resultInfo;
        }

        /// <summary>
        /// 同意退款
        /// </summary>
        /// <param name="token"></param>
        /// <param name="orderId">订单ID</param>
        /// <param name="reason">原因</param>
        /// <returns></returns>
        public static ResultInfo<bool> AgreeRefundByOrderId(string token, EnumTakeOutFoodConfig dataType, string orderId, string reason)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // As with the rejection remark, the free-text reason is escaped before it goes into
            // the query. The same pattern is used by RejectRefundByOrderId below.
            string api_url = string.Format("/api/TakeOutFood/AgreeRefundByOrderId?dataType={0}&orderId={1}&reason={2}&key={3}", dataType, orderId, HttpHelper.EscapeQueryValue(reason), token);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "操作失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = true;
            return resultInfo;
        }

        /// <summary>
        /// 拒绝退款
        /// </summary>
        /// <param name="token"></param>
        /// <param name="orderId">订单ID</param>
        /// <param name="reason">原因</param>
        /// <returns></returns>
        public static ResultInfo<bool> RejectRefundByOrderId(string token, EnumTakeOutFoodConfig dataType, string orderId, string reason)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            string api_url = string.Format("/api/TakeOutFood/RejectRefundByOrderId?dataType={0}&orderId={1}&reason={2}&key={3}", dataType, orderId, HttpHelper.EscapeQueryValue(reason), token);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "操作失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = true;
            return resultInfo;
        }

        /// <summary>
        /// 通知饿了么配送
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="fee"></param>
        /// <returns></returns>
        public static ResultInfo<bool> EleMeCallDelivery(string token, string orderId, int fee)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // fee is an int, so whole numbers only are sent here, unlike the decimal amounts used
            // by the tip and dispatch methods.
            string api_url = string.Format("/api/TakeOutFood/EleMeCallDelivery?orderId={0}&fee={1}&key={2}", orderId, fee, token);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "操作失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = true;
            return resultInfo;
        }

        /// <summary>
        /// 通知准备配送
        /// </summary>
        /// <param name="token"></param>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static ResultInfo<bool> PrepareZbDispatchByOrderId(string token, long orderId, decimal shippingFee, decimal tipAmount)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // The format arguments are given as orderId, tipAmount, shippingFee, while the method
            // takes shippingFee before tipAmount. This puts each value under its own query name
            // ({1} is tipAmount, {2} is shippingFee), and the two must be kept in line if either
            // list changes.
            string api_url = string.Format("/api/TakeOutFood/PrepareZbDispatchByOrderId?orderId={0}&tipAmount={1}&shippingFee={2}&key={3}", orderId, tipAmount, shippingFee, token);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "操作失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = true;
            return resultInfo;
        }

        /// <summary>
        /// 订单转配送
        /// </summary>
        /// <returns></returns>
        public static ResultInfo<bool> DispatchShipByOrderId(string token, long orderId)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // This sends only the order and token. Any fee or tip settings must already be on the
            // server, for example through PrepareZbDispatchByOrderId.
            string api_url = string.Format("/api/TakeOutFood/DispatchShipByOrderId?orderId={0}&key={1}", orderId, token);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "操作失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = true;
            return resultInfo;
        }

        /// <summary>
        /// 订单配送开始
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static ResultInfo<bool> DeliveringOrderByOrderId(string token, string orderId, string courierName, string courierPhone, EnumTakeOutFoodConfig dataType = EnumTakeOutFoodConfig.MeiTuan)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // If the caller leaves out dataType, the default MeiTuan member is sent by name. The
            // courier name and phone are placed into the query exactly as given.
            string api_url = string.Format("/api/TakeOutFood/DeliveringOrderByOrderId?orderId={0}&courierName={1}&dataType={2}&courierPhone={3}&key={4}", orderId, courierName, dataType, courierPhone, token);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "操作失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = true;
            return resultInfo;
        }

        /// <summary>
        /// 取消配送
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static ResultInfo<bool> CancelDispatchByOrderId(string token, string orderId, EnumTakeOutFoodConfig dataType = EnumTakeOutFoodConfig.MeiTuan)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // Like DeliveringOrderByOrderId, this sends dataType by enum name and falls back to
            // MeiTuan when the argument is left out.
            string api_url = string.Format("/api/TakeOutFood/CancelDispatchByOrderId?orderId={0}&dataType={1}&key={2}", orderId, dataType, token);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "操作失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = true;
            return resultInfo;
        }


        #endregion


        #region 堂食订单（扫码点餐，排队点餐，传统开台方式）

        /// <summary>
        /// 根据订单ID获取订单信息
        /// </summary>
        /// <param name="token"></param>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static ResultInfo<order_list> GetOrderListByOrderId(string token, long orderId)
        {
            var resultInfo = new ResultInfo<order_list>();
            try
            {
                // The order id is sent under the order_id key with an underscore, unlike the
                // camel-case orderId used by the takeout endpoints.
                string api_url = String.Format("/Order/GetOrderListByOrderId?key={0}&order_id={1}", token, orderId);

                var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
                if (!msg_check.IsSucc)
                {
                    resultInfo.Msg = msg_check.Msg;
                    return resultInfo;
                }

                var checkedMsg = msg_check.Data;

                // Here a successful envelope with null values is treated as a failure too, so a
                // missing order gives IsSucc false instead of a null Data.
                if (!checkedMsg.succeed || checkedMsg.values == null)
                {
                    resultInfo.Msg = "查询订单信息失败" + checkedMsg.ToErrorMsg();
                    return resultInfo;
                }

                JObject jObj = checkedMsg.values;

                // The JSON object maps straight onto order_list. Unlike the print methods below,
                // it is returned as is, without going through ToSettleOfOrder.
                resultInfo.Data = jObj.ToObject<order_list>();

                resultInfo.IsSucc = true;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                resultInfo.Msg = "查询订单信息期间，应用程序发生错误";
            }

            return resultInfo;
        }

        /// <summary>
        /// 改变全单或单品打印状态  type2的时候，productId和orderId必传   type1的时候 只传orderId
        /// </summary>
        /// <param name="token"></param>
        /// <param name="orderId"></param>
        /// <param name="productId"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public static ResultInfo<bool> SignOrderListPrintStateById(string token, long orderId, long productId = 0, int state = 0)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // state is sent under the query key type. According to the summary, type 2 marks one
            // product and needs productId, while type 1 marks the whole order and needs only
            // orderId. productId therefore defaults to 0 for whole-order calls.
            string api_url = string.Format("Catering/SignOrderListPrintStateById?key={0}&orderId={1}&orderProductId={2}&type={3}", token, orderId, productId, state);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "标记订单为打印状态失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            // Unlike the takeout actions, success here sets both IsSucc and Data to true, so
            // either flag can be tested.
            resultInfo.IsSucc = resultInfo.Data = true;
            return resultInfo;
        }

        #endregion


        #region 挂单业务处理

        /// <summary>
        /// 获取挂单列表
        /// </summary>
        /// <param name="token"></param>
        /// <param name="isAntiSettlement">挂单结算后，反结算判断</param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="tableId">指定桌台ID</param>
        /// <param name="selectType">order by  按照标识为 -1；或者0，1，2 <-1时正序，为-1时倒序</param>
        /// <returns></returns>
        public static ResultInfo<Tuple<int, List<without_list>>> GetWithoutList(string token, bool isAntiSettlement, int pageSize, int pageIndex, long tableId = 0, int selectType = -1)
        {
            var resultInfo = new ResultInfo<Tuple<int, List<without_list>>>();
            try
            {
                // pageIndex is sent under the key page. Booleans are written by bool.ToString, so
                // isAntiSettlement becomes True or False. A tableId of 0 is sent when no table is
                // given, and the default selectType of -1 asks for the ordering described in the
                // summary.
                string api_url = String.Format("/Order/GetguandanTwo?key={0}&isAntiSettlement={1}&tableId={2}&pageSize={3}&page={4}&selectType={5}"
                    , token, isAntiSettlement, tableId, pageSize, pageIndex, selectType);

                var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
                if (!msg_check.IsSucc)
                {
                    resultInfo.Msg = msg_check.Msg;
                    return resultInfo;
                }

                var checkedMsg = msg_check.Data;

                // A missing payload counts as a failure, so a successful call always has a
                // CommonResultModel to read from.
                if (!checkedMsg.succeed || checkedMsg.values == null)
                {
                    resultInfo.Msg = "获取挂单列表失败" + checkedMsg.ToErrorMsg();
                    return resultInfo;
                }

                JObject jObj = checkedMsg.values;

                //总数量，挂单列表
                CommonResultModel<without_list> commonResult = jObj.ToObject<CommonResultModel<without_list>>();

                // The tuple here has the count first and the list second. This is the reverse of
                // the two online-order list methods, which return (list, total), so callers cannot
                // use the two shapes interchangeably.
                resultInfo.Data = new Tuple<int, List<without_list>>(commonResult.Total, commonResult.DataList);

                resultInfo.IsSucc = true;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                resultInfo.Msg = "获取挂单列表期间，应用程序发生错误";
            }

            return resultInfo;
        }

        /// <summary>
        /// 根据桌台ID获取指定的挂单--最新
        /// </summary>
        /// <param name="token"></param>
        /// <param name="tableId"></param>
        /// <param name="queryType">选取挂单时候，-1全部，1只要餐厅的点单</param>
        /// <returns></returns>
        public static ResultInfo<SettleOfOrder> GetGuandanmModelByTableId(string token, long tableId, long withoutListId, int queryType = 0, long memberId = 0)
        {
            var resultInfo = new ResultInfo<SettleOfOrder>();
            try
            {
                // All three ids and queryType are turned to strings before formatting. The query
                // then carries tableId, the specific withoutListId and the queryType filter (-1
                // for all, 1 for restaurant orders only, per the summary).
                string api_url = String.Format("/Order/GetGuandanmModelByTableId?key={0}&tableId={1}&withoutListId={2}&queryType={3}"
                    , token, tableId.ToString(), withoutListId.ToString(), queryType.ToString());

                var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
                if (!msg_check.IsSucc)
                {
                    resultInfo.Msg = msg_check.Msg;
                    return resultInfo;
                }

                var checkedMsg = msg_check.Data;

                if (!checkedMsg.succeed || checkedMsg.values == null)
                {
                    resultInfo.Msg = "获取挂单失败" + checkedMsg.ToErrorMsg();
                    return resultInfo;
                }

                JObject jObj = checkedMsg.values;
                var without = jObj.ToObject<without_list>();

                // A memberId of 0 keeps whatever member the server stored on the pending order.
                // Any other value replaces it as text before conversion, so 1024 becomes member_id
                // "1024" and ToSettleOfOrder sees the overriding member.
                if (memberId != 0) without.member_id = memberId.ToString();

                // The raw without_list is not returned. Callers always get the converted
                // SettleOfOrder.
                resultInfo.Data = without.ToSettleOfOrder();

                resultInfo.IsSucc = true;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                resultInfo.Msg = "获取挂单期间，应用程序发生错误";
            }

            return resultInfo;
        }

        /// <summary>
        /// 接单、拒单操作
        /// </summary>
        /// <param name="token"></param>
        /// <param name="withOutOrderId"></param>
        /// <param name="operateType">操作类型 0：接单 1：拒单</param>
        /// <returns></returns>
        public static ResultInfo<bool> OperateCateringMobileOrderByWithOutOrderId(string token, long withOutOrderId, int operateType)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();

            string api_url = String.Format("/Catering/OperateCateringMobileOrder?key={0}&withOutOrderId={1}&operateType={2}", token, withOutOrderId, operateType);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                // The message names the action from operateType: 0 gives the accept-order wording,
                // and any other value, not just 1, gives the reject wording. The server's error
                // text comes after it.
                resultInfo.Msg = string.Format("{0}失败{1}", operateType == 0 ? "接单" : "拒单", checkedMsg.ToErrorMsg());
                return resultInfo;
            }

            resultInfo.IsSucc = resultInfo.Data = true;
            return resultInfo;
        }

        #region 未付挂单产品删除、菜品退单

        /// <summary>
        /// 删除挂单
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public static ResultInfo<bool> DeleteWithOrderListById(string token, long orderId)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // The orderId parameter is sent under the key withListId, so it must be the id of the
            // pending order, not of a settled order.
            string api_url = String.Format("/Order/DeleteWithOrderList?key={0}&withListId={1}", token, orderId);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "删除失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = resultInfo.Data = true;
            return resultInfo;
        }

        /// <summary>
        /// 获取指定桌台的挂单
        /// </summary>
        /// <param name="token"></param>
        /// <param name="tableId"></param>
        /// <returns></returns>
        public static ResultInfo<List<without_list>> GetWithoutListByTableId(string token, int tableId)
        {
            var resultInfo = new ResultInfo<List<without_list>>();
            // This method has no try/catch, so unlike the other read methods an exception here is
            // not logged and reaches the caller.
            string api_url = String.Format("/Catering/GetWithoutListByTableId?key={0}&tableId={1}", token, tableId.ToString());

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "读取订单失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            // Any values that is not a JSON array, null included, becomes an empty list with
            // IsSucc true. A table with no pending orders is therefore a success, not an error.
            if (checkedMsg.values is JArray jarr)
                resultInfo.Data = jarr.ToObject<List<without_list>>();
            else
                resultInfo.Data = new List<without_list>();

            resultInfo.IsSucc = true;

            return resultInfo;
        }

        /// <summary>
        /// 换原订单ID关联的桌台
        /// </summary>
        /// <returns></returns>
        public static ResultInfo<bool> FightTableChangeToNewTable(string token, long orderId, int tableIdOfSource, int tableIdOfTarget)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // The arguments are placed in a different order from the parameters: tableIdOfSource
            // goes to mainTableId, orderId to orderListId and tableIdOfTarget to newTableId.
            // Swapping them would move the order the wrong way.
            string api_url = String.Format("/Catering/FightTableChangeToNewTable?key={0}&mainTableId={1}&orderListId={2}&newTableId={3}", token, tableIdOfSource.ToString(), orderId.ToString(), tableIdOfTarget.ToString());

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "换台失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = resultInfo.Data = true;
            return resultInfo;
        }


        /// <summary>
        /// 通用方法，按行名设置，更新指定一条记录
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="setRow"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        public static ResultInfo<bool> UpdateTableRowByRowName(string token, string tableName, string setRow, string where)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // tableName, setRow and where are placed into the query string exactly as given,
            // without escaping. Callers must supply text the endpoint can parse directly.
            string api_url = String.Format("/Order/UpdateTableRowByRowName?key={0}&tableName={1}&setRow={2}&where={3}", token, tableName, setRow, where);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "操作失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = resultInfo.Data = true;
            return resultInfo;
        }

        /// <summary>
        /// 删除未付挂单产品
        /// </summary>
        /// <returns></returns>
        public static ResultInfo<bool> SubtractWithOrderFoodNumber(string token, long orderProductId, decimal num)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // num is a decimal quantity to take off one product line of an unpaid pending order,
            // identified by orderProductId, for example num 1.5 for a weighed item.
            string api_url = string.Format("/Catering/SubtractWithOrderFoodNumber?key={0}&orderProductId={1}&num={2}", token, orderProductId, num);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "删除挂单商品失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = resultInfo.Data = true;
            return resultInfo;
        }

        /// <summary>
        /// 正式退挂单的菜品
        /// </summary>
        /// <returns></returns>
        public static ResultInfo<bool> SubtractWithOrderFoodNumberWithCatering(string token, long orderProductId, decimal num)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // The request is the same as in SubtractWithOrderFoodNumber except for the endpoint.
            // Per the summaries, this one formally returns dishes of a pending order, while the
            // other deletes unpaid items, so the choice of method decides which server workflow
            // runs.
            string api_url = string.Format("/Catering/SubtractWithOrderFoodNumberWithCatering?key={0}&orderProductId={1}&num={2}", token, orderProductId, num);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "删除挂单商品失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = resultInfo.Data = true;
            return resultInfo;
        }
        /// <summary>
        /// 取消退菜
        /// </summary>
        /// <returns></returns>
        public static ResultInfo<bool> CancelSubtractWithOrderFoodNumberWithCatering(string token, long orderProductId, decimal num)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            // This undoes a dish return made through SubtractWithOrderFoodNumberWithCatering. It
            // takes the same product id and quantity, so the caller should pass back the values
            // used for the original return.
            string api_url = string.Format("/Catering/CancelSubtractWithOrderFoodNumberWithCatering?key={0}&orderProductId={1}&num={2}", token, orderProductId, num);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "取消退菜失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = resultInfo.Data = true;
            return resultInfo;
        }

        /// <summary>
        /// 根据挂单关联的桌台，整单退货
        /// </summary>
        /// <param name="token"></param>
        /// <param name="sv_without_list_id"></param>
        /// <returns></returns>
        public static ResultInfo<bool> CancelWithOrderWithTable(string token, long sv_without_list_id, bool isCatering)
        {
            ResultInfo<bool> resultInfo = new ResultInfo<bool>();
            string api_url = null;
            // isCatering only selects which of two endpoints receives the same sv_without_list_id.
            // Everything after the request is the same for both.
            if (isCatering)
                api_url = String.Format("/Catering/CancelWithOrderWithTableWithCatering?key={0}&sv_without_list_id={1}", token, sv_without_list_id);
            else
                api_url = String.Format("/Catering/CancelWithOrderWithTable?key={0}&sv_without_list_id={1}", token, sv_without_list_id);

            var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
            if (!msg_check.IsSucc)
            {
                resultInfo.Msg = msg_check.Msg;
                return resultInfo;
            }

            var checkedMsg = msg_check.Data;

            if (!checkedMsg.succeed)
            {
                resultInfo.Msg = "整单退货失败" + checkedMsg.ToErrorMsg();
                return resultInfo;
            }

            resultInfo.IsSucc = resultInfo.Data = true;
            return resultInfo;
        }

        #endregion


        #endregion


        #region 打印方法


        #region 外卖订单打印方法

        /// <summary>
        /// 获取外卖待打印的订单数据
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public static ResultInfo<List<OrderListExtendModel>> GetTakeOutFoodAPIPrintDataByUserId(string token)
        {
            ResultInfo<List<OrderListExtendModel>> resultInfo = new ResultInfo<List<OrderListExtendModel>>();
            try
            {
                // The token is joined straight onto the URL. No other filter is sent, so the
                // endpoint decides which takeout orders count as waiting to be printed.
                string api_url = "api/TakeOutFood/GetTakeOutFoodOrderListPrint?key=" + token;

                var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
                if (!msg_check.IsSucc)
                {
                    resultInfo.Msg = msg_check.Msg;
                    return resultInfo;
                }

                var checkedMsg = msg_check.Data;

                #region 检查数据正确性

                // A failed envelope or a null payload both end the call with IsSucc false, so
                // callers polling for print jobs see "no data" as a failure, not as an empty list.
                if (checkedMsg.succeed == false || checkedMsg.values == null)
                {
                    resultInfo.Msg = "读取外卖待打印的数据失败" + checkedMsg.ToErrorMsg();
                    return resultInfo;
                }

                // values is converted to JArray without a cast. A payload that is not a JSON array
                // fails this conversion at runtime, and the catch block turns it into the generic
                // read error.
                JArray jArray = checkedMsg.values;

                if (jArray == null)
                    resultInfo.Data = new List<OrderListExtendModel>();
                else
                    resultInfo.Data = jArray.ToObject<List<OrderListExtendModel>>();

                #endregion

                resultInfo.IsSucc = true;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                resultInfo.Msg = "读取外卖待打印的数据期间，应用程序发生异常！";
            }
            return resultInfo;
        }

        #endregion


        #region 手机订单打印方法

        /// <summary>
        /// 获取手机订单已支付，查询是否已打印的单据--()
        /// </summary>
        /// <returns></returns>
        public static ResultInfo<List<SettleOfOrder>> GetMobileOrderListPrintByUserId(string token, bool sign = true)
        {
            ResultInfo<List<SettleOfOrder>> resultInfo = new ResultInfo<List<SettleOfOrder>>();
            try
            {
                // sign is written by bool.ToString as True or False and defaults to True when not
                // given. Its meaning is left to the endpoint.
                string api_url = string.Format("api/TakeOutFood/GetMobileOrderListPrintByUserId?key={0}&sign={1}", token, sign);

                var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
                if (!msg_check.IsSucc)
                {
                    resultInfo.Msg = msg_check.Msg;
                    return resultInfo;
                }

                CheckResult checkedMsg = msg_check.Data;

                #region 检查数据正确性

                if (checkedMsg.succeed == false || checkedMsg.values == null)
                {
                    resultInfo.Msg = "读取手机已支付待打印的订单信息失败" + checkedMsg.ToErrorMsg();
                    return resultInfo;
                }


                JArray jArray = checkedMsg.values;

                if (jArray == null)
                    resultInfo.Data = new List<SettleOfOrder>();
                else
                    resultInfo.Data = jArray.ToObject<List<order_list>>().Select(q => q.ToSettleOfOrder()).ToList();

                #endregion

                resultInfo.IsSucc = true;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                resultInfo.Msg = "读取手机已支付待打印的订单信息期间，应用程序发生异常！";
            }
            return resultInfo;
        }

        #endregion


        #region 获取待打印的餐厅加菜数据列表

        /// <summary>
        /// 获取待打印的餐厅加菜数据列表
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public static ResultInfo<List<SettleOfOrder>> GetTakeOutFoodOrderAddListPrintByUserId(string token, bool needprint)
        {
            ResultInfo<List<SettleOfOrder>> resultInfo = new ResultInfo<List<SettleOfOrder>>();
            try
            {
                // needprint is sent as True or False. Unlike the mobile-order method, it has no
                // default, so every caller must choose it.
                string api_url = string.Format("api/TakeOutFood/GetWithOrderAddListPrint?key={0}&needprint={1}", token, needprint);

                var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
                if (!msg_check.IsSucc)
                {
                    resultInfo.Msg = msg_check.Msg;
                    return resultInfo;
                }

                CheckResult checkedMsg = msg_check.Data;

                #region 检查数据正确性

                if (checkedMsg.succeed == false || checkedMsg.values == null)
                {
                    resultInfo.Msg = "读取待打印的加菜数据列表失败" + checkedMsg.ToErrorMsg();
                    return resultInfo;
                }

                JArray jArray = checkedMsg.values;

                // The rows are converted from order_list to SettleOfOrder in the same way as in
                // the other restaurant print queues.
                if (jArray == null)
                    resultInfo.Data = new List<SettleOfOrder>();
                else
                    resultInfo.Data = jArray.ToObject<List<order_list>>().Select(q => q.ToSettleOfOrder()).ToList();

                #endregion

                resultInfo.IsSucc = true;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                resultInfo.Msg = "读取待打印的加菜数据列表期间，应用程序发生异常！";
            }
            return resultInfo;
        }
        #endregion


        #region 获取挂单退菜待打印数据

        /// <summary>
        /// 获取挂单退菜待打印数据
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public static ResultInfo<List<SettleOfOrder>> GetWithOrderReturnListPrint(string token, bool needprint)
        {
            ResultInfo<List<SettleOfOrder>> resultInfo = new ResultInfo<List<SettleOfOrder>>();
            try
            {
                // This uses the same request and conversion pattern as the added-dish queue above,
                // but asks a different endpoint for the dishes returned from pending orders that
                // still need printing.
                string api_url = string.Format("api/TakeOutFood/GetWithOrderReturnListPrint?key={0}&needprint={1}", token, needprint);

                var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
                if (!msg_check.IsSucc)
                {
                    resultInfo.Msg = msg_check.Msg;
                    return resultInfo;
                }

                CheckResult checkedMsg = msg_check.Data;

                #region 检查数据正确性

                if (checkedMsg.succeed == false || checkedMsg.values == null)
                {
                    resultInfo.Msg = "读取挂单退菜待打印数据失败" + checkedMsg.ToErrorMsg();
                    return resultInfo;
                }

                JArray jArray = checkedMsg.values;

                if (jArray == null)
                    resultInfo.Data = new List<SettleOfOrder>();
                else
                    resultInfo.Data = jArray.ToObject<List<order_list>>().Select(q => q.ToSettleOfOrder()).ToList();

                #endregion

                resultInfo.IsSucc = true;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                resultInfo.Msg = "读取挂单退菜待打印数据期间，应用程序发生异常！";
            }

            return resultInfo;
        }
        #endregion


        #region 获取已支付待打印的挂单数据

        /// <summary>
        /// 获取已支付待打印的挂单数据
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public static ResultInfo<List<SettleOfOrder>> GetWithOrderPaidWaitingListPrint(string token)
        {
            ResultInfo<List<SettleOfOrder>> resultInfo = new ResultInfo<List<SettleOfOrder>>();
            try
            {
                // Only the token is sent. The endpoint alone decides which paid pending orders are
                // still waiting for a printout.
                string api_url = "api/TakeOutFood/GetWithOrderPaidWaitingListPrint?key=" + token;

                var msg_check = new HttpHelper().HttpGet<CheckResult>(api_url);
                if (!msg_check.IsSucc)
                {
                    resultInfo.Msg = msg_check.Msg;
                    return resultInfo;
                }

                CheckResult checkedMsg = msg_check.Data;

                #region 检查数据正确性

                if (checkedMsg.succeed == false || checkedMsg.values == null)
                {
                    resultInfo.Msg = "读取指定订单记录失败" + checkedMsg.ToErrorMsg();
                    return resultInfo;
                }

                JArray jArray = checkedMsg.values;

                // The rows become SettleOfOrder through order_list, the same as in the other
                // restaurant print queues, so one printing path can handle the results of all four
                // methods.
                if (jArray == null)
                    resultInfo.Data = new List<SettleOfOrder>();
                else
                    resultInfo.Data = jArray.ToObject<List<order_list>>().Select(q => q.ToSettleOfOrder()).ToList();

                #endregion

                resultInfo.IsSucc = true;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                resultInfo.Msg = "读取指定订单记录期间，应用程序发生异常！";

            }
            return resultInfo;
        }

        #endregion


        #endregion
    }
}
