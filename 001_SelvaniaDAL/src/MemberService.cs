/*
 * Calls member-related server endpoints and turns their replies into ResultInfo values for
 * callers. Each method builds a URL that carries the token, sends a GET or POST through a new
 * HttpHelper, and expects a CheckResult envelope back. Failure is reported in two layers. A
 * transport failure copies HttpHelper's message, and a reply whose succeed flag is false gets a
 * local prefix plus the envelope's ToErrorMsg text. IsSucc is set to true only on success; the
 * query methods catch exceptions, log them and return a generic message, while the write methods
 * have no catch, so their exceptions reach the caller.
 */
using Selvania.Common;
using Selvania.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Selvania.DAL
{
    /// <summary>
    /// Holds no fields, and every method creates its own HttpHelper, so calls share no state and
    /// need no particular order.
    /// </summary>
    public static class MemberService
    {
        /// <summary>
        /// Returns the server's total row count as Item1 and only the current page's members as
        /// Item2. For example, pageIndex 2 and pageSize 20 become page=2&amp;top=20, while rowCount
        /// still counts every matching member. The default birthday of 0 is sent as birthday=0.
        /// </summary>
        public static ResultInfo<Tuple<int, List<Member>>> GetMemberList(string token, int pageIndex, int pageSize, string search = null, int birthday = 0)
        {
            var result = new ResultInfo<Tuple<int, List<Member>>>();
            try
            {
                // The empty filter parameters and the repeated range key are sent on every call.
                var url = $"/api/user/GetMemberList?key={token}&page={pageIndex}&top={pageSize}&dengji=&fenzhu=&liusi=&sectkey={HttpHelper.EscapeQueryValue(search)}&biaoqian=&birthday={birthday.ToString()}&hasmoney=&range=false&range=0&cardno=";
                var httpResult = new HttpHelper().HttpGet<CheckResult>(url);
                if (!httpResult.IsSucc)
                {
                    result.Msg = httpResult.Msg;
                    return result;
                }

                var checkResult = httpResult.Data;

                // A missing values payload counts as a failure here, not as an empty page.
                if (!checkResult.succeed || checkResult.values == null)
                {
                    result.Msg = $"查询会员失败{checkResult.ToErrorMsg()}";
                    return result;
                }

                // The direct cast expects an object payload; any other shape throws and is handled
                // by the catch below.
                var values = (JObject)checkResult.values;

                var count = values.GetValue<int>("rowCount");
                var array = values.GetValue<JArray>("list");

                // A payload without a list still succeeds, pairing the reported count with an
                // empty list.
                if (array == null)
                    result.Data = Tuple.Create(count, new List<Member>());
                else
                {
                    var members = ModelConvertHelper.ParseJson<Member>(array);
                    result.Data = Tuple.Create(count, members);
                }

                result.IsSucc = true;
                return result;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex, true);
                result.Msg = $"查询会员期间，应用程序发生异常";
                return result;
            }
        }

        /// <summary>
        /// Reads aggregate member figures. A null or non-object payload still counts as success and
        /// yields a newly constructed MemberStatistics.
        /// </summary>
        public static ResultInfo<MemberStatistics> GetUser_Coutnt(string token)
        {
            var result = new ResultInfo<MemberStatistics>();
            try
            {
                var url = $"/api/user/GetUser_Coutnt?key={token}";
                var httpResult = new HttpHelper().HttpGet<CheckResult>(url);
                if (!httpResult.IsSucc)
                {
                    result.Msg = httpResult.Msg;
                    return result;
                }

                var checkResult = httpResult.Data;

                if (!checkResult.succeed)
                {
                    result.Msg = $"查询会员失败{checkResult.ToErrorMsg()}";
                    return result;
                }

                if (checkResult.values is JObject values)
                    result.Data = ModelConvertHelper.ParseJson<MemberStatistics>(values);
                else
                    result.Data = new MemberStatistics();

                result.IsSucc = true;
                return result;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex, true);
                result.Msg = $"查询会员期间，应用程序发生异常";
                return result;
            }
        }


        /// <summary>
        /// Creates a member by POSTing its serialized form to api/User/{token}, with the token in
        /// the path instead of a key parameter.
        /// </summary>
        public static ResultInfo<bool> AddMember(string token, Member member)
        {
            var result = new ResultInfo<bool>();
            var url = $"api/User/{token}";
            var data = ModelConvertHelper.SerializeObject(member);
            var httpResult = new HttpHelper().HttpPost<CheckResult>(url, data);
            if (!httpResult.IsSucc)
            {
                result.Msg = httpResult.Msg;
                return result;
            }
            var checkResult = httpResult.Data;
            if (!checkResult.succeed || checkResult.values == null)
            {
                result.Msg = $"添加会员失败{checkResult.ToErrorMsg()}";
                return result;
            }

            // values is converted to a string and then to an int, and the result is written back
            // onto the caller's member, so OnlineId is set only after a successful call.
            string onlineId = checkResult.values;
            member.OnlineId = onlineId.ToObject<int>();

            result.IsSucc = result.Data = true;
            return result;
        }

        /// <summary>
        /// 更新会员信息
        /// </summary>
        /// <param name="token"></param>
        /// <param name="member"></param>
        /// <returns></returns>
        public static ResultInfo<bool> UpdateMember(string token, Member member)
        {
            var result = new ResultInfo<bool>();
            var url = $"api/User/{token}";
            var data = ModelConvertHelper.SerializeObject(member);
            // Uses the same URL and body as AddMember; the extra "PUT" argument is what tells the
            // two requests apart. Unlike AddMember, a null values payload is accepted as success.
            var httpResult = new HttpHelper().HttpPost<CheckResult>(url, data, "PUT");
            if (!httpResult.IsSucc)
            {
                result.Msg = httpResult.Msg;
                return result;
            }
            var checkResult = httpResult.Data;
            if (!checkResult.succeed)
            {
                result.Msg = $"更新会员信息失败{checkResult.ToErrorMsg()}";
                return result;
            }

            result.IsSucc = result.Data = true;
            return result;
        }

        /// <summary>
        /// Updates a single field. The body is JSON of an anonymous object, so name "a" with value
        /// 5 is sent as {"name":"a","value":5}, serialized with JsonConvert directly rather than
        /// ModelConvertHelper.
        /// </summary>
        public static ResultInfo<bool> UpdateMember<T>(string token, long member_id, string name, T value)
        {
            var result = new ResultInfo<bool>();
            var url = $"api/User/Updatememberregister?key={token}&memberId={member_id.ToString()}";

            var model = new { name, value };

            var httpResult = new HttpHelper().HttpPost<CheckResult>(url, JsonConvert.SerializeObject(model));
            if (!httpResult.IsSucc)
            {
                result.Msg = httpResult.Msg;
                return result;
            }
            var checkResult = httpResult.Data;
            if (!checkResult.succeed)
            {
                result.Msg = $"更新会员信息失败{checkResult.ToErrorMsg()}";
                return result;
            }


            result.IsSucc = result.Data = true;
            return result;
        }


        /// <summary>
        /// Every argument travels in the query string and the POST body is empty. A null modifier
        /// interpolates as an empty string, giving sv_mr_modifier= with no value.
        /// </summary>
        public static ResultInfo<bool> Delete(string token, long member_id,string user_id,string modifier=null)
        {
            var result = new ResultInfo<bool>();

            var url = $"/api/user/DeleteMember?key={token}&memberId={member_id.ToString()}&userId={user_id}&sv_mr_modifier={modifier}";
            var httpResult = new HttpHelper().HttpPost<CheckResult>(url, string.Empty);
            if (!httpResult.IsSucc)
            {
                result.Msg = httpResult.Msg;
                return result;
            }

            var checkResult = httpResult.Data;
            if (!checkResult.succeed)
            {
                result.Msg = $"删除会员失败{checkResult.ToErrorMsg()}";
                return result;
            }

            result.IsSucc = result.Data = true;
            return result;
        }

        /// <summary>
        /// Reissues a card by posting the whole serialized member, with the token as the key
        /// parameter.
        /// </summary>
        public static ResultInfo<bool> Reissue(string token, Member member)
        {
            var result = new ResultInfo<bool>();

            var url = $"api/User/Replacecardno?key={token}";
            var data = ModelConvertHelper.SerializeObject(member);

            var httpResult = new HttpHelper().HttpPost<CheckResult>(url, data);
            if (!httpResult.IsSucc)
            {
                result.Msg = httpResult.Msg;
                return result;
            }
            var checkResult = httpResult.Data;
            if (!checkResult.succeed)
            {
                // The lambda turns the error value into a string, then an int, and maps it to a
                // specific message: 3, 2, -2 and -3 each have their own text, and any other code
                // returns null.
                result.Msg = $"补卡失败{checkResult.ToErrorMsg(null, value =>
                {
                    switch (((string) value).ToObject<int>())
                    {
                        case 3:
                            return "此卡号已存在,请查询卡号信息重新操作补卡";
                        case 2:
                            return "此卡无效,当前会员已补过此卡号，请重新补卡";
                        case -2:
                            return "你没有该操作权限";
                        case -3:
                            return "当前会员不支持跨店操作";
                    }
                    return null;
                })}";
                return result;
            }

            result.IsSucc = result.Data = true;
            return result;
        }

        public static ResultInfo<bool> Recharge(string token, sv_memberrechargerecord recharge)
        {
            var result = new ResultInfo<bool>();

            // The endpoint is chosen by an exact, case-sensitive match on the payment string.
            // Either of the two listed values sends the request to /rechargeable/AppRecharge;
            // anything else, including null, goes to /rechargeable. The record is serialized with
            // JsonConvert directly.
            var url = $"{(recharge.sv_mrr_payment == "微信" || recharge.sv_mrr_payment == "支付宝" ? "/rechargeable/AppRecharge" : "/rechargeable")}?key={token}";
            var data = JsonConvert.SerializeObject(recharge);

            var httpResult = new HttpHelper().HttpPost<CheckResult>(url, data);
            if (!httpResult.IsSucc)
            {
                result.Msg = httpResult.Msg;
                return result;
            }
            var checkResult = httpResult.Data;
            if (!checkResult.succeed)
            {
                result.Msg = $"支付失败{checkResult.ToErrorMsg()}";
                return result;
            }

            result.IsSucc = result.Data = true;
            return result;
        }

        /// <summary>
        /// page is passed through unchanged. A payload that is not an array, including null,
        /// succeeds with an empty list.
        /// </summary>
        public static ResultInfo<List<intellitop_up>> GetSavingsList(string token, long member_id, string user_id, int page)
        {
            var result = new ResultInfo<List<intellitop_up>>();
            try
            {
                var url = $"/intelligent/GetSavingsList?key={token}&member_id={member_id.ToString()}&user_id={user_id}&page={page.ToString()}";
                var httpResult = new HttpHelper().HttpGet<CheckResult>(url);
                if (!httpResult.IsSucc)
                {
                    result.Msg = httpResult.Msg;
                    return result;
                }

                var checkResult = httpResult.Data;

                if (!checkResult.succeed)
                {
                    result.Msg = $"获取会员充值失败{checkResult.ToErrorMsg()}";
                    return result;
                }

                if (checkResult.values is JArray values)
                    result.Data = values.ToObject<List<intellitop_up>>();
                else
                    result.Data = new List<intellitop_up>();

                result.IsSucc = true;
                return result;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex, true);
                result.Msg = $"获取会员充值记录期间，应用程序发生异常";
                return result;
            }
        }

        public static ResultInfo<Member> GetMemberById(string token, long memberId)
        {
            var result = new ResultInfo<Member>();
            try
            {
                // The member id is part of the path, and the token goes in the key parameter.
                var url = $"/api/user/{memberId}?key={token}";
                var httpResult = new HttpHelper().HttpGet<CheckResult>(url);
                if (!httpResult.IsSucc)
                {
                    result.Msg = httpResult.Msg;
                    return result;
                }

                var checkResult = httpResult.Data;

                if (!checkResult.succeed || checkResult.values == null)
                {
                    result.Msg = $"查询会员失败{checkResult.ToErrorMsg()}";
                    return result;
                }

                // as yields null when values is not an object, and that null is handed to
                // ParseJson as is.
                var values = checkResult.values as JObject;

                result.Data = ModelConvertHelper.ParseJson<Member>(values);

                result.IsSucc = true;
                return result;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex, true);
                result.Msg = $"查询会员期间，应用程序发生异常";
                return result;
            }
        }

        /// <summary>
        /// Looks up coupons by code with queryType fixed at 1 and returns at most one coupon.
        /// </summary>
        public static ResultInfo<CouponModel> GetCouponListByMemberIdOrCouponCode(string token, string couponCode)
        {
            var result = new ResultInfo<CouponModel>();
            try
            {
                var url = $"/Order/GetCouponListByMemberIdOrCouponCode?key={token}&couponCode={couponCode}&queryType=1";
                var httpResult = new HttpHelper().HttpGet<CheckResult>(url);
                if (!httpResult.IsSucc)
                {
                    result.Msg = httpResult.Msg;
                    return result;
                }

                var checkResult = httpResult.Data;

                if (!checkResult.succeed)
                {
                    result.Msg = $"查询优惠券失败{checkResult.ToErrorMsg()}";
                    return result;
                }

                // The assignment expects an array payload, and a non-array payload throws into the
                // catch below. A null or empty array is reported as no coupon found, with IsSucc
                // left unset.
                JArray array = checkResult.values;
                if (array == null || !array.HasValues)
                {
                    result.Msg = $"没有查询到优惠券";
                    return result;
                }

                // Only the element at path "[0]" is read, so any further coupons in the array are
                // dropped.
                result.Data = array.GetValue<CouponModel>("[0]");    

                result.IsSucc = true;
                return result;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex, true);
                result.Msg = $"查询优惠券期间，应用程序发生异常";
                return result;
            }
        }
    }
}
