// Part of the back-office stand-in (see BackOfficeServer.cs), not the real server: Members, cards, recharges and coupons.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BackOffice
{
    public partial class BackOfficeServer
    {
        private JToken Member(object id) => Find(List("members"), "OnlineId", id);

        private bool CardInUse(string cardNo, long exceptId) =>
            !string.IsNullOrEmpty(cardNo) && List("members").Any(q => (string)q["sv_mr_cardno"] == cardNo && (long)q["OnlineId"] != exceptId);

        private object GetMember(string id)
        {
            var member = Member(id);
            return member == null ? Fail("会员不存在") : Ok(member);
        }

        private object SaveMember(Request r)
        {
            var member = (JObject)r.Json;
            long id = (long?)member["OnlineId"] ?? 0;
            if (CardInUse((string)member["sv_mr_cardno"], id)) return Fail("卡号已存在");
            if (r.Method == "PUT")
            {
                var old = Member(id);
                if (old == null) return Fail("会员不存在");
                old.Replace(member);
                return Ok(true);
            }
            id = NextId();
            member["OnlineId"] = id;
            List("members").Add(member);
            return Ok(id.ToString());
        }

        private void AddMemberRoutes()
        {
            On("/api/user/GetMemberList", r =>
            {
                string search = r["sectkey"];
                var items = List("members").Where(q => string.IsNullOrEmpty(search)
                    || new[] { "sv_mr_name", "sv_mr_mobile", "sv_mr_cardno" }.Any(f => ((string)q[f] ?? "").Contains(search))).ToList();
                return Ok(new JObject { ["rowCount"] = items.Count, ["list"] = Page(items, r.Int("page", 1), r.Int("top")) });
            });
            On("/api/user/GetUser_Coutnt", r => Ok(new JObject
            {
                ["sv_mr_count"] = List("members").Count,
                ["sv_mw_availableamount"] = List("members").Sum(q => (decimal)q["sv_mw_availableamount"]),
            }));
            On("/api/User/Updatememberregister", r =>
            {
                var member = Member(r["memberId"]);
                if (member == null) return Fail("会员不存在");
                var field = r.Json;
                member[(string)field["name"]] = field["value"];
                return Ok(true);
            });
            On("/api/user/DeleteMember", r =>
            {
                var member = Member(r["memberId"]);
                if (member == null) return Fail("会员不存在");
                member.Remove();
                return Ok(true);
            });
            On("/api/User/Replacecardno", r =>
            {
                var request = r.Json;
                var member = Member(request["OnlineId"]);
                if (member == null) return Fail("会员不存在");
                string cardNo = (string)request["sv_mr_cardno"];
                // Refusal codes the client maps to text: 3 card in use, 2 already this member's card.
                if (CardInUse(cardNo, (long)member["OnlineId"])) return Fail(null, "3");
                if ((string)member["sv_mr_cardno"] == cardNo) return Fail(null, "2");
                member["sv_mr_cardno"] = cardNo;
                return Ok(true);
            });
            On("/rechargeable", r => Recharge(r, false));
            On("/rechargeable/AppRecharge", r => Recharge(r, true));
            On("/intelligent/GetSavingsList", r =>
            {
                long memberId = r.Long("member_id");
                var items = List("recharges").Where(q => (long)q["member_id"] == memberId).Reverse();
                return Ok(Page(items, r.Int("page", 1), 20));
            });
            On("/Order/GetCouponListByMemberIdOrCouponCode", r =>
                Ok(new JArray(List("coupons").Where(q => (string)q["sv_coupon_code"] == r["couponCode"]))));
        }

        /// <summary>AppRecharge takes the online payments (微信, 支付宝), the plain route the others.</summary>
        private object Recharge(Request r, bool online)
        {
            var recharge = r.Json;
            string payment = (string)recharge["sv_mrr_payment"];
            if ((payment == "微信" || payment == "支付宝") != online) return Fail("支付方式与充值接口不符");
            var member = Member(recharge["member_id"]);
            if (member == null) return Fail("会员不存在");
            decimal money = (decimal)recharge["sv_mrr_money"];
            if (money <= 0) return Fail("充值金额必须大于0");
            member["sv_mw_availableamount"] = (decimal)member["sv_mw_availableamount"] + money;
            List("recharges").Add(new JObject
            {
                ["member_id"] = member["OnlineId"],
                ["sv_mrr_money"] = money,
                ["sv_mrr_payment"] = recharge["sv_mrr_payment"],
                ["sv_mrr_date"] = DateTime.Now,
            });
            return Ok(true);
        }
    }
}
