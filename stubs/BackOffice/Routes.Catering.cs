// Part of the back-office stand-in (see BackOfficeServer.cs), not the real server: Table map and table operations, pending orders, dish returns, print queues and kitchen printers.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BackOffice
{
    public partial class BackOfficeServer
    {
        private JToken Table(object id) => Find(List("tables"), "OnlineId", id);

        private JToken Line(string orderProductId) =>
            List("withoutLists").SelectMany(q => q["prlist"]).FirstOrDefault(q => (string)q["OrderProductId"] == orderProductId);

        private static void FreeTable(JToken table)
        {
            table["Status"] = 0;
            table["NumberOfPeople"] = 0;
            table["WithoutListId"] = 0;
            table["OpenTime"] = null;
            table["Remarks"] = null;
        }

        private JToken TableOrder(JToken table) =>
            List("withoutLists").Where(q => (long)q["sv_table_id"] == (long)table["OnlineId"]).LastOrDefault();

        /// <summary>Puts returned dishes on the return print queue.</summary>
        private void QueueReturn(JToken order, JToken line, decimal num)
        {
            var printed = line.DeepClone();
            printed["Number"] = num;
            List("returnPrints").Add(new JObject
            {
                ["order_id"] = NextId(),
                ["sv_without_list_id"] = order["sv_without_list_id"],
                ["sv_table_id"] = order["sv_table_id"],
                ["printed"] = false,
                ["prlist"] = new JArray(printed),
            });
        }

        private void AddCateringRoutes()
        {
            On("/Catering/GetCashierRegionTableInfo", r =>
            {
                var tables = List("tables");
                Func<int, int> count = status => tables.Count(q => (int)q["Status"] == status);
                return Ok(new JObject
                {
                    ["cateringRegionList"] = List("regions"),
                    ["cateringTablePageList"] = tables,
                    ["cateringTableCount"] = new JObject
                    {
                        ["CountOfAll"] = tables.Count,
                        ["CountOfFree"] = count(0),
                        ["CountOfOrdering"] = count(1),
                        ["CountOfUsing"] = count(2),
                    },
                });
            });
            On("/Catering/OperateCateringTableByOperateType", r =>
            {
                var operate = r.Json;
                var table = Table(operate["TableId"]);
                if (table == null) return Fail("桌台不存在");
                switch ((int)operate["OperateType"])
                {
                    case 0:
                        if ((int)table["Status"] != 0) return Fail("桌台已在使用中");
                        table["Status"] = 2;
                        table["NumberOfPeople"] = operate["NumberOfPeople"];
                        table["OpenTime"] = DateTime.Now;
                        break;
                    case 1:
                        FreeTable(table);
                        break;
                    case 2:
                        table["Remarks"] = "已预订";
                        break;
                    default:
                        return Fail("不支持的操作类型");
                }
                return Ok(true);
            });
            On("/Catering/AndCateringTable", r =>
            {
                var source = Pending(r["mergeOutWithoutListId"]);
                var target = Table(r["mergeIotoTableId"]);
                if (source == null || target == null) return Fail("挂单或桌台不存在");
                var sourceTable = Table(source["sv_table_id"]);
                var into = TableOrder(target);
                if (into != null && into != source)
                {
                    foreach (var line in source["prlist"]) ((JArray)into["prlist"]).Add(line);
                    UpdateTotal(into);
                    source.Remove();
                }
                else MoveOrder(source, target);
                if (sourceTable != null && sourceTable != target) FreeTable(sourceTable);
                return Ok(true);
            });
            On("/Catering/FightTableChangeToNewTable", r =>
            {
                var order = Pending(r["orderListId"]);
                var from = Table(r["mainTableId"]);
                var to = Table(r["newTableId"]);
                if (order == null || from == null || to == null) return Fail("挂单或桌台不存在");
                if ((int)to["Status"] != 0) return Fail("目标桌台已在使用中");
                to["NumberOfPeople"] = from["NumberOfPeople"];
                MoveOrder(order, to);
                FreeTable(from);
                return Ok(true);
            });
            On("/Order/GetguandanTwo", r =>
            {
                bool anti = r["isAntiSettlement"] == "True";
                long tableId = r.Long("tableId");
                var items = List("withoutLists").Where(q => (bool?)q["sv_isantisettlement"] == true == anti
                    && (tableId == 0 || (long)q["sv_table_id"] == tableId)).ToList();
                var ordered = r.Int("selectType", -1) == -1 ? items.AsEnumerable().Reverse() : items;
                return Ok(new JObject { ["Total"] = items.Count, ["DataList"] = Page(ordered, r.Int("page", 1), r.Int("pageSize")) });
            });
            On("/Order/GetGuandanmModelByTableId", r =>
            {
                var order = r.Long("withoutListId") != 0 ? Pending(r["withoutListId"])
                    : List("withoutLists").LastOrDefault(q => (long)q["sv_table_id"] == r.Long("tableId"));
                return order == null ? Fail("该桌台没有挂单") : Ok(order);
            });
            On("/Catering/GetWithoutListByTableId", r =>
                Ok(new JArray(List("withoutLists").Where(q => (long)q["sv_table_id"] == r.Long("tableId")))));
            On("/Order/DeleteWithOrderList", r => RemovePending(r["withListId"], false));
            On("/Catering/CancelWithOrderWithTable", r => RemovePending(r["sv_without_list_id"], false));
            On("/Catering/CancelWithOrderWithTableWithCatering", r => RemovePending(r["sv_without_list_id"], true));
            On("/Order/UpdateTableRowByRowName", r =>
            {
                string list = r["tableName"] == "without_list" ? "withoutLists" : r["tableName"] == "order_list" ? "orders" : null;
                var set = (r["setRow"] ?? "").Split(new[] { '=' }, 2);
                var where = (r["where"] ?? "").Split(new[] { '=' }, 2);
                if (list == null || set.Length != 2 || where.Length != 2) return Fail("参数错误");
                var row = Find(List(list), where[0].Trim(), where[1].Trim().Trim('\''));
                if (row == null) return Fail("记录不存在");
                row[set[0].Trim()] = set[1].Trim().Trim('\'');
                return Ok(true);
            });
            On("/Catering/OperateCateringMobileOrder", r =>
            {
                var order = Pending(r["withOutOrderId"]);
                if (order == null) return Fail("订单不存在");
                if ((int?)order["sv_accept_status"] != 0) return Fail("订单已处理");
                order["sv_accept_status"] = r.Int("operateType") == 0 ? 1 : 2;
                return Ok(true);
            });
            On("/Catering/SubtractWithOrderFoodNumber", r => ChangeLine(r, false, false));
            On("/Catering/SubtractWithOrderFoodNumberWithCatering", r => ChangeLine(r, true, false));
            On("/Catering/CancelSubtractWithOrderFoodNumberWithCatering", r => ChangeLine(r, true, true));
            On("/Order/GetOrderListByOrderId", r =>
            {
                var order = Find(List("orders"), "order_id", r["order_id"]);
                return order == null ? Fail("订单不存在") : Ok(order);
            });
            On("/Catering/SignOrderListPrintStateById", r =>
            {
                if (r.Int("type") == 2)
                {
                    var line = Line(r["orderProductId"]);
                    if (line == null) return Fail("订单商品不存在");
                    line["printed"] = true;
                    return Ok(true);
                }
                var order = new[] { "orders", "returnPrints", "takeouts" }.Select(q => Find(List(q), q == "takeouts" ? "id" : "order_id", r["orderId"]))
                    .FirstOrDefault(q => q != null) ?? Pending(r["orderId"]);
                if (order == null) return Fail("订单不存在");
                order["printed"] = true;
                foreach (var line in order["prlist"] ?? new JArray()) line["printed"] = true;
                return Ok(true);
            });
            On("/api/TakeOutFood/GetTakeOutFoodOrderListPrint", r => Ok(new JArray(List("takeouts").Where(q => !(bool)q["printed"]))));
            On("/api/TakeOutFood/GetMobileOrderListPrintByUserId", r =>
                Ok(new JArray(List("orders").Where(q => !(bool)q["printed"] && (string)q["order_source"] == "mobile"))));
            On("/api/TakeOutFood/GetWithOrderPaidWaitingListPrint", r =>
                Ok(new JArray(List("orders").Where(q => !(bool)q["printed"] && (string)q["order_source"] != "mobile"))));
            On("/api/TakeOutFood/GetWithOrderReturnListPrint", r =>
                Ok(new JArray(List("returnPrints").Where(q => r["needprint"] != "True" || !(bool)q["printed"]))));
            On("/api/TakeOutFood/GetWithOrderAddListPrint", r => Ok(new JArray(List("withoutLists").Select(q => new JObject
            {
                ["order_id"] = q["sv_without_list_id"],
                ["sv_without_list_id"] = q["sv_without_list_id"],
                ["sv_table_id"] = q["sv_table_id"],
                ["prlist"] = new JArray(q["prlist"].Where(l => r["needprint"] != "True" || !(bool)l["printed"])),
            }).Where(q => q["prlist"].Any()))));
            AddPrinterRoutes();
        }

        private static void MoveOrder(JToken order, JToken table)
        {
            order["sv_table_id"] = table["OnlineId"];
            order["sv_table_name"] = table["Name"];
            table["Status"] = 2;
            table["WithoutListId"] = order["sv_without_list_id"];
        }

        /// <summary>Removes a pending order and frees its table; a catering return queues its dishes for printing.</summary>
        private object RemovePending(string id, bool queueReturn)
        {
            var order = Pending(id);
            if (order == null) return Fail("挂单不存在");
            if (queueReturn)
                foreach (var line in order["prlist"].Where(q => (decimal)q["Number"] > 0))
                    QueueReturn(order, line, (decimal)line["Number"]);
            order.Remove();
            var table = Table(order["sv_table_id"]);
            if (table != null && (long)table["WithoutListId"] == (long)order["sv_without_list_id"]) FreeTable(table);
            return Ok(true);
        }

        /// <summary>Takes num off a pending dish (a return keeps count of it), or cancels a return.</summary>
        private object ChangeLine(Request r, bool isReturn, bool cancel)
        {
            var line = Line(r["orderProductId"]);
            decimal num = r.Decimal("num");
            if (line == null) return Fail("订单商品不存在");
            decimal available = cancel ? (decimal?)line["ReturnNumber"] ?? 0 : (decimal)line["Number"];
            if (num <= 0 || num > available) return Fail("数量不正确");
            int sign = cancel ? -1 : 1;
            line["Number"] = (decimal)line["Number"] - sign * num;
            if (isReturn) line["ReturnNumber"] = ((decimal?)line["ReturnNumber"] ?? 0) + sign * num;
            var order = line.Parent.Parent.Parent;
            if (isReturn && !cancel) QueueReturn(order, line, num);
            UpdateTotal(order);
            return Ok(true);
        }

        private void AddPrinterRoutes()
        {
            On("/api/Login/GetCateringKitchenPrinterPageList", r => Ok(List("printers")));
            On("/api/Login/OperateCateringKitchenPrinter", r =>
            {
                var printer = (JObject)r.Json;
                if (string.IsNullOrEmpty((string)printer["Name"])) return Fail("打印机名称不能为空");
                MergeOrAdd(List("printers"), "OnlineId", printer);
                return Ok(true);
            });
            On("/api/Login/DeleteCateringKitchenPrinter", r =>
            {
                var printer = Find(List("printers"), "OnlineId", r["printerId"]);
                if (printer == null) return Fail("打印机不存在");
                printer.Remove();
                return Ok(true);
            });
            On("/Print/GetPrinterAssociated", r => Ok(new JArray(List("printers").Select(q => new JObject
            {
                ["PrinterId"] = q["OnlineId"],
                ["Name"] = q["Name"],
                ["ProductIds"] = q["ProductIds"] ?? new JArray(),
            }))));
            On("/Print/RapidSetProcut", r =>
            {
                var set = r.Json;
                var printer = Find(List("printers"), "OnlineId", set["PrinterId"]);
                if (printer == null) return Fail("打印机不存在");
                var ids = set["ProductIds"].Select(q => (long)q).ToList();
                foreach (var other in List("printers"))
                    other["ProductIds"] = new JArray((other["ProductIds"] ?? new JArray()).Where(q => !ids.Contains((long)q)));
                printer["ProductIds"] = new JArray(((JArray)printer["ProductIds"]).Concat(ids.Select(q => new JValue(q))));
                return Ok(true);
            });
            On("/api/TakeOutFood/GetPrinterId", r =>
            {
                var printer = List("printers").FirstOrDefault(q => (q["ProductIds"] ?? new JArray()).Any(p => (long)p == r.Long("product")));
                return printer == null ? Fail("该商品未绑定打印机") : Ok((long)printer["OnlineId"]);
            });
        }
    }
}
