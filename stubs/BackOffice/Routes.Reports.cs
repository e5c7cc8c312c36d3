// Part of the back-office stand-in (see BackOfficeServer.cs), not the real server: Reports computed from the settled orders, and report export to files served back.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackOffice
{
    public partial class BackOfficeServer
    {
        private IEnumerable<JToken> Settled(string begin, string end, string operatorId) =>
            List("orders").Where(q => InDateRange((System.DateTime)q["order_datetime"], begin, end)
                && (string.IsNullOrEmpty(operatorId) || (string)q["order_operator"] == operatorId));

        private static JObject Totals(IEnumerable<JToken> orders)
        {
            var list = orders.ToList();
            var payments = new JObject();
            foreach (var group in list.GroupBy(q => (string)q["order_payment"] ?? ""))
                payments[group.Key] = group.Sum(q => (decimal)q["order_money"]);
            return new JObject
            {
                ["sv_order_count"] = list.Count,
                ["sv_order_money"] = list.Sum(q => (decimal)q["order_money"]),
                ["sv_payment_money"] = payments,
            };
        }

        /// <summary>Quantities and amounts sold, grouped by the key taken from each line's product.</summary>
        private JArray Sold(IEnumerable<JToken> orders, string idName, System.Func<JToken, JToken> group, string nameField)
        {
            var lines = orders.SelectMany(q => q["prlist"]).Select(l => new { line = l, key = group(Product(l["ProductId"]) ?? new JObject()) });
            return new JArray(lines.Where(q => q.key != null).GroupBy(q => (string)q.key[idName]).Select(g => new JObject
            {
                [idName] = g.First().key[idName],
                [nameField] = g.First().key[nameField],
                ["sv_count"] = g.Sum(q => (decimal)q.line["Number"]),
                ["sv_money"] = g.Sum(q => (decimal)q.line["Number"] * (decimal)q.line["Price"]),
            }));
        }

        private void AddReportRoutes()
        {
            // values is the statistics as a JSON string, which the client parses a second time.
            On("/intelligent/mrdzd", r => Ok(Totals(Settled(r["date"], r["date2"], r["operation"])).ToString(Formatting.None)));
            On("/intelligent/GetIntelligentSalesList", r =>
                Ok(Sold(Settled(r["beginDate"], r["endDate"], r["seller"]), "product_id", p => p, "sv_p_name")));
            On("/intelligent/GetProductCategoryAnalysis", r =>
            {
                var ids = (r["categoryids"] ?? "").Split(',').Where(q => q.Length > 0).ToList();
                var sold = Sold(Settled(r["date_start"], r["date_end"], r["operateId"]), "productcategory_id",
                    p => Find(List("categories"), "productcategory_id", p["productcategory_id"]), "sv_pc_name");
                return Ok(new JArray(sold.Where(q => ids.Count == 0 || ids.Contains((string)q["productcategory_id"]))));
            });
            On("/Intelligent/GetIntelligentSalesLists", r =>
            {
                var orders = Settled(r["date"], r["date2"], r["seller"]).Where(q =>
                    (string.IsNullOrEmpty(r["payname"]) || (string)q["order_payment"] == r["payname"])
                    && (string.IsNullOrEmpty(r["memberId"]) || (string)q["member_id"] == r["memberId"])
                    && (string.IsNullOrEmpty(r["liushui"]) || ((string)q["order_running_id"]).Contains(r["liushui"]))
                    && (string.IsNullOrEmpty(r["seachMemberStr"]) || new[] { "sv_mr_name", "sv_mr_cardno" }.Any(f => ((string)Member(q["member_id"])?[f] ?? "").Contains(r["seachMemberStr"])))
                    && (string.IsNullOrEmpty(r["product"]) || q["prlist"].Any(l => (string)l["ProductId"] == r["product"]))).ToList();
                return Ok(new JObject
                {
                    ["list"] = Page(orders.AsEnumerable().Reverse(), r.Int("page", 1), r.Int("pagesize")),
                    ["total"] = orders.Count,
                    ["sv_order_money"] = orders.Sum(q => (decimal)q["order_money"]),
                });
            });
            On("/System/SuccessionAndExit", r => Ok(Totals(Settled(r["startDate"], r["endDate"], r["order_operator"]))));
            foreach (var name in new[] { "Sales", "Metering", "Savings", "Chang", "ReturnSales", "User", "Product", "ProductCategory", "TableAnalysis" })
            {
                string report = name;
                On("/api/intelligent/" + name + "ExportExecl", r =>
                {
                    Directory.CreateDirectory(exportDir);
                    string file = report + "-" + NextId() + ".json";
                    File.WriteAllText(Path.Combine(exportDir, file), r.Body);
                    // A quoted address without its scheme, which the client completes.
                    return "127.0.0.1:" + Port + "/export/" + file;
                }, true);
            }
        }
    }
}
