/*
 * Drives MemberService against the back-office test server with the base class's Token, covering
 * paging and search, add, update and delete, card reissue, recharge and coupon lookup. The reads
 * expect three members in the starting data. Every write is checked by reading the member back,
 * not only by its returned flag.
 */
using System.Linq;
using Selvania.DAL;
using Selvania.Model;
using Xunit;

namespace Selvania.Tests
{
    public class MemberTests : BackOfficeTestBase
    {
        [Fact]
        public void MembersPageSearchCountAndReadById()
        {
            // Page 2 of size 2 over three members holds one row; Item1 is the total count, not the
            // page length.
            var page = MemberService.GetMemberList(Token, 2, 2);
            Assert.True(page.IsSucc);
            Assert.Equal(3, page.Data.Item1);
            Assert.Equal("王五", page.Data.Item2.Single().sv_mr_name);
            // The search text matches by name in one call and by card number in the other.
            Assert.Equal(502, MemberService.GetMemberList(Token, 1, 10, "李").Data.Item2.Single().OnlineId);
            Assert.Equal("张三", MemberService.GetMemberList(Token, 1, 10, "C001").Data.Item2.Single().sv_mr_name);

            // The summary gives the member count and the sum of available balances, 150.
            var count = MemberService.GetUser_Coutnt(Token);
            Assert.Equal(3, count.Data.sv_mr_count);
            Assert.Equal(150m, count.Data.sv_mw_availableamount);
            Assert.Equal("13700000002", MemberService.GetMemberById(Token, 502).Data.sv_mr_mobile);
        }

        [Fact]
        public void MemberIsAddedUpdatedAndDeleted()
        {
            var member = new Member { sv_mr_name = "赵六", sv_mr_mobile = "13700000009", sv_mr_cardno = "C009" };
            // AddMember writes the new OnlineId back into the passed object, which the later calls
            // rely on.
            Assert.True(MemberService.AddMember(Token, member).IsSucc);
            Assert.NotEqual(0, member.OnlineId);
            Assert.Equal(4, MemberService.GetMemberList(Token, 1, 10).Data.Item2.Count);

            member.sv_mr_name = "赵七";
            // Two update routes: the whole member, or one named field with its new value; both
            // must show in the next read.
            Assert.True(MemberService.UpdateMember(Token, member).IsSucc);
            Assert.True(MemberService.UpdateMember(Token, member.OnlineId, "sv_mr_mobile", "13600000000").IsSucc);
            var read = MemberService.GetMemberById(Token, member.OnlineId).Data;
            Assert.Equal("赵七", read.sv_mr_name);
            Assert.Equal("13600000000", read.sv_mr_mobile);

            // Delete also takes a user id string; afterwards the by-id lookup fails with the
            // not-found message.
            Assert.True(MemberService.Delete(Token, member.OnlineId, "10001").IsSucc);
            Assert.Equal("查询会员失败会员不存在", MemberService.GetMemberById(Token, member.OnlineId).Msg);
        }

        [Fact]
        public void CardReissueMovesTheCardAndRefusesOneInUse()
        {
            // Reissue moves member 501 to card C100; giving the same card to 502 is then refused
            // with a message.
            Assert.True(MemberService.Reissue(Token, new Member { OnlineId = 501, sv_mr_cardno = "C100" }).IsSucc);
            Assert.Equal("C100", MemberService.GetMemberById(Token, 501).Data.sv_mr_cardno);

            var taken = MemberService.Reissue(Token, new Member { OnlineId = 502, sv_mr_cardno = "C100" });
            Assert.False(taken.IsSucc);
            Assert.Equal("补卡失败此卡号已存在,请查询卡号信息重新操作补卡", taken.Msg);
        }

        [Fact]
        public void RechargeByEitherRouteAddsToBalanceAndIsListed()
        {
            // Recharges of 20 and 30 by two payments leave member 503 at 50.
            Assert.True(MemberService.Recharge(Token, new sv_memberrechargerecord { member_id = 503, sv_mrr_money = 20, sv_mrr_payment = "现金" }).IsSucc);
            Assert.True(MemberService.Recharge(Token, new sv_memberrechargerecord { member_id = 503, sv_mrr_money = 30, sv_mrr_payment = "微信" }).IsSucc);
            Assert.Equal(50m, MemberService.GetMemberById(Token, 503).Data.sv_mw_availableamount);

            // Records come back newest first, so the second payment type is listed before the
            // first.
            var records = MemberService.GetSavingsList(Token, 503, "10001", 1);
            Assert.True(records.IsSucc);
            Assert.Equal(new[] { "微信", "现金" }, records.Data.Select(q => q.sv_mrr_payment));
        }

        [Fact]
        public void CouponIsFoundByCode()
        {
            // A known coupon code returns its amount; an unknown one returns a message.
            Assert.Equal(10m, MemberService.GetCouponListByMemberIdOrCouponCode(Token, "YH2026").Data.sv_coupon_money);
            Assert.Equal("没有查询到优惠券", MemberService.GetCouponListByMemberIdOrCouponCode(Token, "NONE").Msg);
        }
    }
}
