/*
 * Exercises the catering back office through the service layer: table states, pending orders, dish
 * returns, print queues, kitchen printers and print schemes, each call passing the Token the base
 * class supplies. Place is the shared setup step. It posts a one-line order for product 301 to a
 * table and returns that table's newest pending order id, which later calls take as input. Table
 * re-reads the full region and table list on every call, so each assertion sees the server's
 * current state rather than a stale object. Operate builds the table command, whose OperateType
 * the tests use as 0 to open, 1 to clear and 2 to book.
 */
using System.Collections.Generic;
using System.Linq;
using Selvania.DAL;
using Selvania.Model;
using Xunit;

namespace Selvania.Tests
{
    public class CateringTests : BackOfficeTestBase
    {
        /// <summary>
        /// The placement must succeed; then the last entry in the table's pending list is taken as
        /// the new order. After a merge, that entry also holds earlier lines. The cast to int
        /// matches the parameter type of GetWithoutListByTableId.
        /// </summary>
        private long Place(long tableId, decimal number = 1)
        {
            var order = new without_list { sv_table_id = tableId };
            order.prlist.Add(new SettleOfProduct { ProductId = 301, Name = "宫保鸡丁", Price = 38, Number = number });
            Assert.True(ProductService.PlaceOrder(Token, order).IsSucc);
            return OrderService.GetWithoutListByTableId(Token, (int)tableId).Data.Last().sv_without_list_id;
        }

        /// <summary>
        /// Single throws if the online id is missing or repeated, so a wrong id fails the test
        /// instead of reading another table.
        /// </summary>
        private CateringTable Table(long id) => CateringService.GetRegionAndTable(Token).Data.Item2.Single(q => q.OnlineId == id);

        /// <summary>
        /// people defaults to 0 because only the open command (type 0) is given a head count in
        /// these tests.
        /// </summary>
        private static OperateCateringTableModel Operate(long tableId, int type, int people = 0) =>
            new OperateCateringTableModel { TableId = tableId, OperateType = type, NumberOfPeople = people };

        [Fact]
        public void TableMapHasRegionsTablesAndCounts()
        {
            // Opening table 101 first makes the counts differ: of four tables, three stay free and
            // one is in use.
            Assert.True(CateringService.OperateCateringTableByOperateType(Token, Operate(101, 0, 2)).IsSucc);
            var info = CateringService.GetCashierRegionTableInfo(Token);
            Assert.True(info.IsSucc);
            Assert.Equal(new[] { "大厅", "包间" }, info.Data.cateringRegionList.Select(q => q.Name));
            Assert.Equal(4, info.Data.cateringTableCount.CountOfAll);
            Assert.Equal(3, info.Data.cateringTableCount.CountOfFree);
            Assert.Equal(1, info.Data.cateringTableCount.CountOfUsing);

            // Item1 is the region list and Item2 the flat table list across all regions, compared
            // here in order.
            var lists = CateringService.GetRegionAndTable(Token).Data;
            Assert.Equal(2, lists.Item1.Count);
            Assert.Equal(new[] { "A1", "A2", "A3", "B1" }, lists.Item2.Select(q => q.Name));
        }

        [Fact]
        public void TablesOpenClearBookMergeAndChange()
        {
            Assert.True(CateringService.OperateCateringTableByOperateType(Token, Operate(101, 0, 3)).IsSucc);
            Assert.Equal(3, Table(101).NumberOfPeople);
            // A second open on a table in use is refused through Msg, not an exception.
            Assert.Equal("开台失败桌台已在使用中", CateringService.OperateCateringTableByOperateType(Token, Operate(101, 0, 3)).Msg);
            // Type 1 clears the table, and the next read shows status 0; type 2 books table 104,
            // which shows only in Remarks.
            Assert.True(CateringService.OperateCateringTableByOperateType(Token, Operate(101, 1)).IsSucc);
            Assert.Equal(0, Table(101).Status);
            Assert.True(CateringService.OperateCateringTableByOperateType(Token, Operate(104, 2)).IsSucc);
            Assert.Equal("已预订", Table(104).Remarks);

            // first holds one portion at table 101 and second holds two portions at 102.
            long first = Place(101), second = Place(102, 2);
            // Merging first into 102 frees 101 and leaves one pending order at 102 whose lines
            // keep both quantities, the existing 2 before the moved 1.
            Assert.True(CateringService.AndCateringTable(Token, first, 102).IsSucc);
            Assert.Equal(0, Table(101).Status);
            Assert.Equal(new[] { 2m, 1m }, OrderService.GetWithoutListByTableId(Token, 102).Data.Single().prlist.Select(q => q.Number));

            // Moving second from 102 to 103 frees 102 and points 103 at the same order id; a move
            // whose source and target are the same table fails.
            Assert.True(OrderService.FightTableChangeToNewTable(Token, second, 102, 103).IsSucc);
            Assert.Equal(0, Table(102).Status);
            Assert.Equal(second, Table(103).WithoutListId);
            Assert.False(OrderService.FightTableChangeToNewTable(Token, second, 103, 103).IsSucc);
        }

        [Fact]
        public void PendingOrdersListReadUpdateDeleteAndMobileAccept()
        {
            long a = Place(101), b = Place(102);
            // false selects pending orders; with page size 2 and page 1 the total is 3 (the two
            // placed here plus order 401), and rows come newest first, so b precedes a.
            var page = OrderService.GetWithoutList(Token, false, 2, 1);
            Assert.Equal(3, page.Data.Item1);
            Assert.Equal(new[] { b, a }, page.Data.Item2.Select(q => q.sv_without_list_id));
            // With the two extra zero arguments the first row becomes mobile order 401.
            Assert.Equal(401, OrderService.GetWithoutList(Token, false, 2, 1, 0, 0).Data.Item2.First().sv_without_list_id);

            // Looking up by table 101 returns order a and carries member 501 into the returned
            // model.
            var latest = OrderService.GetGuandanmModelByTableId(Token, 101, 0, 0, 501);
            Assert.Equal(a, latest.Data.WithoutListId);
            Assert.Equal(501, latest.Data.MemberId);
            Assert.Equal("宫保鸡丁", latest.Data.Products.Single().Name);

            // The update takes a table name, a SET fragment and a WHERE fragment as raw text; with
            // id 9 it reports failure.
            Assert.True(OrderService.UpdateTableRowByRowName(Token, "without_list", "sv_remarks='加急'", "sv_without_list_id=" + a).IsSucc);
            Assert.Equal("加急", OrderService.GetWithoutListByTableId(Token, 101).Data.Single().sv_remarks);
            Assert.False(OrderService.UpdateTableRowByRowName(Token, "without_list", "sv_remarks='x'", "sv_without_list_id=9").IsSucc);

            // Deleting a removes the table's only pending order, so the list is empty and the
            // model lookup by table fails.
            Assert.True(OrderService.DeleteWithOrderListById(Token, a).IsSucc);
            Assert.Empty(OrderService.GetWithoutListByTableId(Token, 101).Data);
            Assert.False(OrderService.GetGuandanmModelByTableId(Token, 101, 0).IsSucc);

            // Accepting mobile order 401 sets StatusOfAccept to 1; a second accept is refused with
            // a message.
            Assert.True(OrderService.OperateCateringMobileOrderByWithOutOrderId(Token, 401, 0).IsSucc);
            Assert.Equal(1, OrderService.GetGuandanmModelByTableId(Token, 0, 401).Data.StatusOfAccept);
            Assert.Equal("接单失败订单已处理", OrderService.OperateCateringMobileOrderByWithOutOrderId(Token, 401, 0).Msg);
        }

        [Fact]
        public void DishReturnsChangeQuantitiesAndWholeOrderReturnEmptiesTable()
        {
            // Three portions leave room to subtract one, return one and restore one, ending at
            // two.
            long id = Place(101, 3);
            long line = OrderService.GetWithoutListByTableId(Token, 101).Data.Single().prlist.Single().OrderProductId;
            // Local function re-reads the line each time so every assertion sees fresh server
            // state.
            SettleOfProduct Line() => OrderService.GetWithoutListByTableId(Token, 101).Data.Single().prlist.Single();

            // Plain subtraction only lowers Number, 3 to 2.
            Assert.True(OrderService.SubtractWithOrderFoodNumber(Token, line, 1).IsSucc);
            Assert.Equal(2m, Line().Number);
            // The catering variant moves a portion into ReturnNumber: Number 1, ReturnNumber 1.
            Assert.True(OrderService.SubtractWithOrderFoodNumberWithCatering(Token, line, 1).IsSucc);
            Assert.Equal(new[] { 1m, 1m }, new[] { Line().Number, Line().ReturnNumber });
            // Cancelling that return restores Number 2 and ReturnNumber 0; subtracting 5 from 2
            // then fails.
            Assert.True(OrderService.CancelSubtractWithOrderFoodNumberWithCatering(Token, line, 1).IsSucc);
            Assert.Equal(new[] { 2m, 0m }, new[] { Line().Number, Line().ReturnNumber });
            Assert.False(OrderService.SubtractWithOrderFoodNumber(Token, line, 5).IsSucc);

            // Cancelling the whole order with false empties the table's list and frees the table.
            Assert.True(OrderService.CancelWithOrderWithTable(Token, id, false).IsSucc);
            Assert.Empty(OrderService.GetWithoutListByTableId(Token, 101).Data);
            Assert.Equal(0, Table(101).Status);

            id = Place(101, 4);
            // With true, the cancelled four-portion order also appears in the return print list.
            Assert.True(OrderService.CancelWithOrderWithTable(Token, id, true).IsSucc);
            Assert.Empty(OrderService.GetWithoutListByTableId(Token, 101).Data);
            Assert.Contains(OrderService.GetWithOrderReturnListPrint(Token, true).Data, q => q.WithoutListId == id && q.Products.Single().Number == 4);
        }

        [Fact]
        public void OrderReadByIdLeavesItsQueueWhenMarkedPrinted()
        {
            // Order 451 is readable by id and sits in the mobile print queue until marked printed.
            var order = OrderService.GetOrderListByOrderId(Token, 451);
            Assert.True(order.IsSucc);
            Assert.Equal("XS20261213451", order.Data.order_running_id);
            Assert.Contains(OrderService.GetMobileOrderListPrintByUserId(Token).Data, q => q.OrderId == 451);

            // Marking by order id alone removes it from that queue; reading an unknown id 9 fails.
            Assert.True(OrderService.SignOrderListPrintStateById(Token, 451).IsSucc);
            Assert.DoesNotContain(OrderService.GetMobileOrderListPrintByUserId(Token).Data, q => q.OrderId == 451);
            Assert.False(OrderService.GetOrderListByOrderId(Token, 9).IsSucc);
        }

        [Fact]
        public void PrintQueuesListWhatIsStillToPrint()
        {
            // Each queue starts with exactly one entry: takeout item 801 and mobile order 451.
            Assert.Equal(801, OrderService.GetTakeOutFoodAPIPrintDataByUserId(Token).Data.Single().id);
            Assert.Equal(451, OrderService.GetMobileOrderListPrintByUserId(Token).Data.Single().OrderId);

            long id = Place(101, 2);
            long line = OrderService.GetWithoutListByTableId(Token, 101).Data.Single().prlist.Single().OrderProductId;
            // A new table order appears in the add-list queue with its line id; marking it with
            // order id, line id and 2 takes it out.
            var added = OrderService.GetTakeOutFoodOrderAddListPrintByUserId(Token, true).Data.Single(q => q.WithoutListId == id);
            Assert.Equal(line, added.Products.Single().OrderProductId);
            Assert.True(OrderService.SignOrderListPrintStateById(Token, id, line, 2).IsSucc);
            Assert.DoesNotContain(OrderService.GetTakeOutFoodOrderAddListPrintByUserId(Token, true).Data, q => q.WithoutListId == id);

            // Returning one of the two portions puts that single portion into the return print
            // queue.
            Assert.True(OrderService.SubtractWithOrderFoodNumberWithCatering(Token, line, 1).IsSucc);
            Assert.Equal(1m, OrderService.GetWithOrderReturnListPrint(Token, true).Data.Single().Products.Single().Number);

            // The paid-waiting queue stays empty until the order is settled, then holds it with
            // its payment type.
            Assert.Empty(OrderService.GetWithOrderPaidWaitingListPrint(Token).Data);
            ProductService.Post_settle(Token, new order_list { sv_without_list_id = id, order_payment = "现金", order_money = 38 });
            var paid = OrderService.GetWithOrderPaidWaitingListPrint(Token).Data.Single();
            Assert.Equal(id, paid.WithoutListId);
            Assert.Equal("现金", paid.PaymentTypeA);
        }

        [Fact]
        public void KitchenPrinterAddedListedEditedDeleted()
        {
            var printer = new PrinterConfig { Name = "凉菜厨打", Type = 1, Mode = 1, PrinterIp = "cold-printer" };
            printer.Templates.Add(new PrintTemplateInfo { Code = "KitchenOrder", Name = "厨房单", Copies = 2 });
            // A new printer with one two-copy template is saved and found again by name.
            Assert.True(PrintService.OperateCateringKitchenPrinter(Token, printer).IsSucc);
            var listed = PrintService.GetPrinterConfigs(Token).Data.Single(q => q.Name == "凉菜厨打");
            Assert.Equal(2, listed.Templates.Single().Copies);

            listed.Port = 9101;
            // The same call updates when given the listed config, which carries its OnlineId, so
            // Port 9101 persists.
            Assert.True(PrintService.OperateCateringKitchenPrinter(Token, listed).IsSucc);
            Assert.Equal(9101, PrintService.GetPrinterConfigs(Token).Data.Single(q => q.OnlineId == listed.OnlineId).Port);

            // After deletion only printer 701 remains; deleting again returns the not-found
            // message.
            Assert.True(PrintService.DeletePrinterModel(Token, listed.OnlineId).IsSucc);
            Assert.Equal(new long[] { 701 }, PrintService.GetPrinterConfigs(Token).Data.Select(q => q.OnlineId));
            Assert.Equal("打印机不存在", PrintService.DeletePrinterModel(Token, listed.OnlineId).Msg);
        }

        [Fact]
        public void PrintSchemesBindProductsToPrinters()
        {
            // The only scheme starts bound to 301; binding 302 to printer 701 makes GetPrinterId
            // return 701 and the scheme list 301 then 302.
            var scheme = PrintService.GetPrinterAssociated(Token).Data.Single();
            Assert.Equal(new long[] { 301 }, scheme.ProductIds);
            Assert.True(PrintService.RapidSetProcut(Token, new RapidSetProcutModel { PrinterId = 701, ProductIds = new List<long> { 302 } }).IsSucc);
            Assert.Equal(701, PrintService.GetPrinterId(Token, 302).Data);
            Assert.Equal(new long[] { 301, 302 }, PrintService.GetPrinterAssociated(Token).Data.Single().ProductIds);

            // An unbound product yields failure with a message rather than a zero id.
            var unbound = PrintService.GetPrinterId(Token, 304);
            Assert.False(unbound.IsSucc);
            Assert.Equal("该商品未绑定打印机", unbound.Msg);
        }
    }
}
