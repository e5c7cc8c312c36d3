// Part of the back-office stand-in (see BackOfficeServer.cs), not the real server: Categories, products, sold-out marks, tastes, serial numbers, and placing, settling and reversing orders.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BackOffice
{
    public partial class BackOfficeServer
    {
        private JToken Product(object id) => Find(List("products"), "product_id", id);

        private JToken Pending(object id) => Find(List("withoutLists"), "sv_without_list_id", id);

        private void AddProductRoutes()
        {
            On("/product/GetFirstCategory", r => Ok(new JArray(List("categories").Where(q =>
                ((long?)q["sv_pc_parentid"] ?? 0) == 0 && (r["isall"] == "True" || (bool?)q["sv_pc_isenable"] != false)))));
            On("/product/GetCategoryById", r => Ok(Page(List("categories").Where(q => ((long?)q["sv_pc_parentid"] ?? 0) == r.Long("cid")),
                r.Int("page", 1), r.Int("count"))));
            On("/product/SaveCategory", r =>
            {
                var category = (JObject)r.Json;
                if (string.IsNullOrEmpty((string)category["sv_pc_name"])) return Fail("分类名称不能为空");
                var old = Find(List("categories"), "productcategory_id", category["productcategory_id"]);
                if (old != null) old.Replace(category);
                else
                {
                    category["productcategory_id"] = NextId();
                    List("categories").Add(category);
                }
                return Ok(true);
            });
            On("/product/GetProductPcCashierList", r =>
            {
                long category = r.Long("category"), type = r.Long("producttype_id");
                string name = r["name"];
                var items = List("products").Where(q => (category <= 0 || (long)q["productcategory_id"] == category)
                    && (type <= 0 || (long)q["producttype_id"] == type)
                    && (string.IsNullOrEmpty(name) || ((string)q["sv_p_name"]).Contains(name))).ToList();
                int pageSize = r.Int("pageSize");
                // total is the number of pages, which the client multiplies by the page size.
                int pages = pageSize <= 0 ? 1 : (items.Count + pageSize - 1) / pageSize;
                return Ok(new JObject { ["total"] = pages, ["list"] = Page(items, r.Int("pageIndex", 1), pageSize) });
            });
            On("POST /product", r =>
            {
                var product = (JObject)r.Json;
                if (string.IsNullOrEmpty((string)product["sv_p_name"])) return Fail("商品名称不能为空");
                MergeOrAdd(List("products"), "product_id", product);
                return Ok(true);
            });
            On("/product/GetSelectList", r => Ok(new JArray(List("products").Where(q => (bool?)q["sv_p_soldout"] == true))));
            On("/product/OperateProductExtend", r =>
            {
                var request = r.Json;
                var product = Product(request["product_id"]);
                if (product == null) return Fail("商品不存在");
                product["sv_p_soldout"] = request["sv_p_soldout"];
                return Ok(true);
            });
            On("/product/GetCashierTasteInfoQueryByProductId", r =>
            {
                var product = Product(r["prdouct_id"]);
                if (product == null) return Fail("商品不存在");
                return Ok(new JObject
                {
                    ["tasteList"] = product["tasteList"] ?? new JArray(),
                    ["chargingList"] = product["chargingList"] ?? new JArray(),
                    ["specList"] = product["specList"] ?? new JArray(),
                });
            });
            On("/System/GetUserPage", r => Ok(new JObject { ["sv_uc_serialnumberset"] = Shop["sv_uc_serialnumberset"] }));
            On("/System/GetDailySerialNumber", r =>
            {
                string today = DateTime.Today.ToString("yyyy-MM-dd");
                if ((string)Shop["serialDate"] != today)
                {
                    Shop["serialDate"] = today;
                    Shop["serialNumber"] = 0;
                }
                int number = (int)Shop["serialNumber"] + (r["plusone"] == "true" ? 1 : 0);
                Shop["serialNumber"] = number;
                return Ok(number.ToString("D4"));
            });
            On("/Order/Post_guadan", r => PlaceOrder((JObject)r.Json));
            On("/Order/Post_settle", r => Settle(r, false));
            On("/api/PayMent/Post_settle", r => Settle(r, true));
            On("/Order/AntiSettlement", r =>
            {
                var order = Find(List("orders"), "sv_without_list_id", r.Json["sv_without_list_id"]);
                if (order == null) return Fail("订单不存在");
                var bill = new JObject
                {
                    ["member_id"] = order["member_id"].ToString(),
                    ["sv_table_id"] = order["sv_table_id"],
                    ["sv_isantisettlement"] = true,
                    ["prlist"] = order["prlist"].DeepClone(),
                };
                return Ok((long)PlaceOrder(bill)["values"]["sv_without_list_id"]);
            });
        }

        /// <summary>Stores a pending order with new ids for it and its lines, and puts its table in use.</summary>
        private JObject PlaceOrder(JObject order)
        {
            long id = NextId();
            order["sv_without_list_id"] = id;
            order["wt_nober"] = "GD" + DateTime.Now.ToString("yyyyMMdd") + id;
            order["wt_datetime"] = DateTime.Now;
            order["printed"] = false;
            var lines = (JArray)(order["prlist"] ?? (order["prlist"] = new JArray()));
            foreach (var line in lines)
            {
                line["OrderProductId"] = NextId();
                line["printed"] = false;
            }
            UpdateTotal(order);
            List("withoutLists").Add(order);
            var table = Table(order["sv_table_id"]);
            if (table != null)
            {
                table["Status"] = 2;
                table["WithoutListId"] = id;
                order["sv_table_name"] = table["Name"];
            }
            return Ok(new JObject { ["sv_without_list_id"] = id, ["wt_nober"] = order["wt_nober"] });
        }

        private static void UpdateTotal(JToken order)
        {
            order["sv_wt_money"] = order["prlist"].Sum(q => (decimal)q["Price"] * (decimal)q["Number"]);
        }

        /// <summary>Settles a pending order into a settled one; the payment route needs an authcode.</summary>
        private object Settle(Request r, bool payment)
        {
            var request = r.Json;
            if (payment && string.IsNullOrEmpty((string)request["authcode"])) return Fail("付款码不能为空");
            var pending = Pending(request["sv_without_list_id"]);
            if (pending == null) return Fail("挂单不存在");
            long id = NextId();
            var order = new JObject
            {
                ["order_id"] = id,
                ["order_running_id"] = "XS" + DateTime.Now.ToString("yyyyMMdd") + id,
                ["sv_without_list_id"] = pending["sv_without_list_id"],
                ["authcode"] = request["authcode"],
                ["order_payment"] = request["order_payment"],
                ["order_money"] = request["order_money"],
                ["order_receivable"] = pending["sv_wt_money"],
                ["order_operator"] = request["order_operator"],
                ["member_id"] = request["member_id"],
                ["sv_table_id"] = pending["sv_table_id"],
                ["order_datetime"] = DateTime.Now,
                ["order_source"] = pending["order_source"] ?? "pos",
                ["printed"] = false,
                ["prlist"] = pending["prlist"].DeepClone(),
            };
            List("orders").Add(order);
            pending.Remove();
            var table = Table(pending["sv_table_id"]);
            if (table != null && (long)table["WithoutListId"] == (long)pending["sv_without_list_id"])
                FreeTable(table);
            var reply = Ok();
            reply["Result"] = order["order_running_id"];
            return reply;
        }
    }
}
