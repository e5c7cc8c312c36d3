/*
 * Builds sales through the order flow and checks the report endpoints, report export and the
 * HttpUtils helpers. Sell places a one-line order with no table and reads it back as the single
 * row on page 1 of the pending list. It then settles that order with the given payment, operator
 * 201 and member, charging price times number. The report test sells 2 × 38 = 76 to member 501 and
 * 1 × 12 = 12 with no member, for a total of 88, and asks each report for today's date range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using DAL;
using Newtonsoft.Json.Linq;
using Selvania.DAL;
using Selvania.Model;
using Xunit;

namespace Selvania.Tests
{
    public class ReportTests : BackOfficeTestBase
    {
        /// <summary>
        /// A date-only string used as both ends of every report range.
        /// </summary>
        private static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

        private void Sell(long productId, decimal price, decimal number, string payment, long memberId)
        {
            var order = new without_list();
            order.prlist.Add(new SettleOfProduct { ProductId = productId, Price = price, Number = number });
            ProductService.PlaceOrder(Token, order);
            // Page size 1 returns the newest pending order; Single fails unless exactly one row
            // comes back.
            long id = OrderService.GetWithoutList(Token, false, 1, 1).Data.Item2.Single().sv_without_list_id;
            Assert.True(ProductService.Post_settle(Token, new order_list
            {
                sv_without_list_id = id, order_payment = payment, order_money = price * number, order_operator = "201", member_id = memberId,
            }).IsSucc);
        }

        [Fact]
        public void ReportsAreComputedFromSettledOrders()
        {
            // The shift starts one second back and later ends one second ahead, so both sales fall
            // inside it.
            var shiftStart = DateTime.Now.AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss");
            Sell(301, 38, 2, "现金", 501);
            Sell(304, 12, 1, "微信", 0);

            // Operator 201 sees both orders, 76 + 12 = 88, with 76 under the first payment;
            // operator 202 sees none.
            var day = IntelligentService.GetToolDian(Token, "201", Today, Today, 1);
            Assert.True(day.IsSucc);
            Assert.Equal(2, day.Data.sv_order_count);
            Assert.Equal(88m, day.Data.sv_order_money);
            Assert.Equal(76m, day.Data.sv_payment_money["现金"]);
            Assert.Equal(0, IntelligentService.GetToolDian(Token, "202", Today, Today, 1).Data.sv_order_count);

            // GetProductAnalysis returns raw JSON values; each row gives product id, count and
            // money in sale order.
            JArray products = IntelligentService.GetProductAnalysis(Token, 0, Today, Today).values;
            Assert.Equal(new[] { "301:2:76", "304:1:12" }, products.Select(q => q["product_id"] + ":" + (decimal)q["sv_count"] + ":" + (decimal)q["sv_money"]));

            // Category totals come by name; the filter "12" keeps only the second category.
            var categories = IntelligentService.GetProductCategoryAnalysis(Token, 1, Today, Today, "");
            Assert.Equal(new[] { "热菜:76", "饮品:12" }, categories.Data.Select(q => q.sv_pc_name + ":" + q.sv_money));
            Assert.Equal("饮品", IntelligentService.GetProductCategoryAnalysis(Token, 1, Today, Today, "12").Data.Single().sv_pc_name);

            // Payment, member id, member search text and product id each narrow the sales list to
            // one sale.
            var sales = IntelligentService.GetIntelligentSalesList(Token, beginDate: Today, endDate: Today);
            Assert.Equal(2, sales.Data.total);
            Assert.Equal(88m, sales.Data.sv_order_money);
            Assert.Equal(12m, IntelligentService.GetIntelligentSalesList(Token, "微信", beginDate: Today, endDate: Today).Data.list.Single().order_money);
            Assert.Equal(76m, IntelligentService.GetIntelligentSalesList(Token, beginDate: Today, endDate: Today, memberId: "501").Data.sv_order_money);
            Assert.Equal(76m, IntelligentService.GetIntelligentSalesList(Token, seachMemberStr: "张三", beginDate: Today, endDate: Today).Data.sv_order_money);
            Assert.Equal(12m, IntelligentService.GetIntelligentSalesList(Token, beginDate: Today, endDate: Today, product: "304").Data.list.Single().order_money);

            // SuccessionAndExit returns a raw result whose values hold the order count for the
            // window.
            var shift = IntelligentService.SuccessionAndExit(Token, "201", shiftStart, DateTime.Now.AddSeconds(1).ToString("yyyy-MM-dd HH:mm:ss"));
            Assert.True(shift.succeed);
            Assert.Equal(2, (int)shift.values["sv_order_count"]);
        }

        [Fact]
        public void ExportedRowsDownloadFromTheReturnedAddress()
        {
            var rows = new List<ProductCategoryAnalysisModel> { new ProductCategoryAnalysisModel { sv_pc_name = "热菜", sv_money = 76 } };
            // Export type 8 returns an address under /export/ProductCategory- that serves the rows
            // back as JSON; empty data and type 99 are refused with messages.
            var export = IntelligentService.ReportExport(Server.Address, rows, 8);
            Assert.True(export.IsSucc);
            Assert.StartsWith(Server.Address + "/export/ProductCategory-", export.Data);
            // UTF8 encoding is set so non-ASCII names decode correctly.
            var downloaded = JArray.Parse(new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString(export.Data));
            Assert.Equal("热菜", (string)downloaded.Single()["sv_pc_name"]);

            Assert.Equal("数据不能为空", IntelligentService.ReportExport(Server.Address, new List<int>(), 1).Msg);
            Assert.Equal("该报表不支持导出", IntelligentService.ReportExport(Server.Address, rows, 99).Msg);
        }

        [Fact]
        public void PlainHttpCallsReturnTheReplies()
        {
            // Post with an explicit base address succeeds; an unused port gives the connection
            // error in errmsg.
            Assert.True(HttpUtils.Post("/System/GetEmployeePageList?key=" + Token, "", Server.Address).succeed);
            Assert.StartsWith("连接服务器失败", HttpUtils.Post("/x", "", "http://127.0.0.1:" + FreePort()).errmsg);
            // Without the address argument the call still reaches the test server, returning the
            // reply body as text in values.
            var text = HttpUtils.PostRetrunString("/api/Login/Islogin?key=" + Token);
            Assert.True(text.succeed);
            Assert.Contains("塞尔瓦尼亚餐厅", (string)text.values);
            text = HttpUtils.PostRetrunString("/product/SaveCategory?key=" + Token, "{\"sv_pc_name\":\"凉菜\"}", Server.Address);
            // values holds the raw JSON envelope text, not a parsed object.
            Assert.Equal("{\"succeed\":true,\"errmsg\":null,\"values\":true}", (string)text.values);
            Assert.True(HttpUtils.Get("/System/GetEmployeePageList?key=" + Token).succeed);
            Assert.Equal("10001", HttpUtils.Get<sv_userinfo>("/api/Login/Islogin?key=" + Token).user_id);

            // A client built with only a URL, given the query string in MakeRequest, returns the
            // employee list as text.
            var get = new HttpUtils.RestClient(Server.Address + "/System/GetEmployeePageList").MakeRequest("?key=" + Token);
            Assert.True(get.succeed);
            Assert.Contains("王芳", (string)get.values);
            // A client built with POST and a JSON body saves a category that the category list
            // then shows.
            var post = new HttpUtils.RestClient(Server.Address + "/product/SaveCategory?key=" + Token, HttpVerb.POST,
                "{\"sv_pc_name\":\"面食\",\"sv_pc_parentid\":0,\"sv_pc_isenable\":true}").MakeRequest();
            Assert.True((bool)JObject.Parse((string)post.values)["succeed"]);
            Assert.Contains("面食", ProductService.GetFirstCategory(Token).Data.Select(q => q.sv_pc_name));

            // A closed port gives succeed false and a non-empty error text in values.
            var closed = new HttpUtils.RestClient("http://127.0.0.1:" + FreePort() + "/").MakeRequest();
            Assert.False(closed.succeed);
            Assert.False(string.IsNullOrEmpty((string)closed.values));
        }
    }
}
