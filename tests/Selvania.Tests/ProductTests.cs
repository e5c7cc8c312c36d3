/*
 * Tests ProductService and the order flow against the back-office test server: categories, product
 * paging and filters, sold-out flags, tastes, serial numbers, and an order placed, settled and
 * reversed. Categories and products are addressed by ids the starting data holds, such as category
 * 11 and products 301 to 304. The last test links the services. PlaceOrder returns a serial
 * number, the pending model supplies the WithoutListId that Post_settle needs, and AntiSettlement
 * turns a settled order back into a bill listed with true.
 */
using System.Linq;
using Selvania.DAL;
using Selvania.Model;
using Xunit;

namespace Selvania.Tests
{
    public class ProductTests : BackOfficeTestBase
    {
        [Fact]
        public void CategoriesByLevelAndSavedOnesListed()
        {
            // Without the flag two first-level categories come back; passing true returns three
            // entries.
            Assert.Equal(new[] { "热菜", "饮品" }, ProductService.GetFirstCategory(Token).Data.Select(q => q.sv_pc_name));
            Assert.Equal(3, ProductService.GetFirstCategory(Token, true).Data.Count);
            // Category 11 with the two level arguments returns a single subcategory.
            Assert.Equal("湘菜", ProductService.GetCategoryById(Token, 11, 2, 2).Data.Single().sv_pc_name);

            // SaveCategory takes the category as a JSON string; an empty object fails with the
            // add-failed prefix.
            Assert.True(ProductService.SaveCategory(Token, "{\"sv_pc_name\":\"甜品\",\"sv_pc_parentid\":0,\"sv_pc_isenable\":true}").IsSucc);
            Assert.Contains("甜品", ProductService.GetFirstCategory(Token).Data.Select(q => q.sv_pc_name));
            Assert.StartsWith("新增商品分类失败", ProductService.SaveCategory(Token, "{}").Msg);
        }

        [Fact]
        public void ProductsPageFilterAddAndUpdate()
        {
            // Category 11, page 1 of size 2: total 4 and two rows; adding 21 as a second filter
            // narrows to 301 and 303.
            var page = ProductService.GetProductList(Token, 1, 2, 11);
            Assert.True(page.IsSucc);
            Assert.Equal(4, page.Data.Item1);
            Assert.Equal(2, page.Data.Item2.Count);
            Assert.Equal(new long[] { 301, 303 }, ProductService.GetProductList(Token, 1, 10, 11, 21).Data.Item2.Select(q => q.product_id));
            Assert.Equal(304, ProductService.GetProductList(Token, 1, 10, search: "柠檬").Data.Item2.Single().product_id);

            // AddProductNew both adds and, when given a read-back product carrying its id,
            // updates: price 6 becomes 8.
            Assert.True(ProductService.AddProductNew(Token, new Product { sv_p_name = "豆浆", sv_p_unitprice = 6, productcategory_id = 12 }).IsSucc);
            var added = ProductService.GetProductList(Token, 1, 10, search: "豆浆").Data.Item2.Single();
            added.sv_p_unitprice = 8;
            Assert.True(ProductService.AddProductNew(Token, added).IsSucc);
            Assert.Equal(8m, ProductService.GetProductList(Token, 1, 10, 12).Data.Item2.Single(q => q.product_id == added.product_id).sv_p_unitprice);
        }

        [Fact]
        public void SoldOutProductsAreMarkedAndUnmarked()
        {
            // GetSelectList returns the sold-out products; flipping 301 on and 303 off swaps which
            // one it returns, and an unknown id fails.
            Assert.Equal(303, ProductService.GetSelectList(Token).Data.Single().product_id);
            Assert.True(ProductService.OperateProductExtend(Token, new sv_product { product_id = 301, sv_p_soldout = true }).IsSucc);
            Assert.True(ProductService.OperateProductExtend(Token, new sv_product { product_id = 303, sv_p_soldout = false }).IsSucc);
            Assert.Equal(301, ProductService.GetSelectList(Token).Data.Single().product_id);
            Assert.False(ProductService.OperateProductExtend(Token, new sv_product { product_id = 9 }).IsSucc);
        }

        [Fact]
        public void TastesAddOnsAndSpecsComeBackByType()
        {
            // Entries come grouped by Type, 0 for tastes, 1 for add-ons, 2 for specs, and the
            // add-on costs 3; product 304 gives an empty list.
            var tastes = ProductService.GetCashierTasteInfoQueryByProductId(Token, 301, 11);
            Assert.True(tastes.IsSucc);
            Assert.Equal(new[] { "微辣:0", "特辣:0", "加花生:1", "大份:2" }, tastes.Data.Select(q => q.Name + ":" + q.Type));
            Assert.Equal(3m, tastes.Data[2].Price);
            Assert.All(tastes.Data, q => Assert.Equal(301, q.ProductId));
            Assert.Empty(ProductService.GetCashierTasteInfoQueryByProductId(Token, 304, 12).Data);
        }

        [Fact]
        public void SerialNumbersFromSettingAndDailyCounter()
        {
            // GetSerialNo returns the configured value; GetSerialNoDaily rises by one per call, so
            // two calls differ by 1.
            Assert.Equal("100001", ProductService.GetSerialNo(Token).Data);
            string first = ProductService.GetSerialNoDaily(Token).Data;
            Assert.Equal(int.Parse(first) + 1, int.Parse(ProductService.GetSerialNoDaily(Token).Data));
        }

        [Fact]
        public void OrderIsPlacedSettledAndReversed()
        {
            // Two portions at 38 make the receivable 2 × 38 = 76.
            var order = new without_list { sv_table_id = 101, sv_person_num = 2 };
            order.prlist.Add(new SettleOfProduct { ProductId = 301, Name = "宫保鸡丁", Price = 38, Number = 2 });
            var placed = ProductService.PlaceOrder(Token, order);
            Assert.True(placed.IsSucc);
            Assert.StartsWith("GD", placed.Data);
            var pending = OrderService.GetGuandanmModelByTableId(Token, 101, 0).Data;
            Assert.Equal(placed.Data, pending.SerialNo);
            Assert.Equal(76m, pending.AmountOfReceivable);

            // Settling returns an XS number; settling the same order again fails.
            var settled = ProductService.Post_settle(Token, new order_list { sv_without_list_id = pending.WithoutListId, order_payment = "现金", order_money = 76 });
            Assert.True(settled.IsSucc);
            Assert.StartsWith("XS", settled.Data);
            Assert.StartsWith("结算失败", ProductService.Post_settle(Token, new order_list { sv_without_list_id = pending.WithoutListId }).Msg);

            // An authcode sends the settlement through the payment route, which needs one.
            var second = new without_list();
            second.prlist.Add(new SettleOfProduct { ProductId = 304, Price = 12, Number = 1 });
            ProductService.PlaceOrder(Token, second);
            // The second order has no table, so its id is read as the only row of page 1 at size
            // 1.
            long secondId = OrderService.GetWithoutList(Token, false, 1, 1).Data.Item2.Single().sv_without_list_id;
            Assert.True(ProductService.Post_settle(Token, new order_list { sv_without_list_id = secondId, authcode = "134567890123456789", order_payment = "微信" }).IsSucc);

            // The reversal returns the id of a bill listed with true that keeps the original 2
            // portions; id 9 fails.
            var reverse = ProductService.AntiSettlement(Token, new without_list { sv_without_list_id = pending.WithoutListId });
            Assert.True(reverse.IsSucc);
            var bill = OrderService.GetWithoutList(Token, true, 10, 1).Data.Item2.Single();
            Assert.Equal(reverse.Data, bill.sv_without_list_id);
            Assert.Equal(2m, bill.prlist.Single().Number);
            Assert.False(ProductService.AntiSettlement(Token, new without_list { sv_without_list_id = 9 }).IsSucc);
        }
    }
}
