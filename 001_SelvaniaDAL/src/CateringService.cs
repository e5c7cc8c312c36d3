/*
 * Wraps catering endpoints of the remote API: each method builds a relative URL with the caller's
 * token as the key query parameter and sends it through HttpHelper. Each method returns a
 * ResultInfo whose IsSucc is set true only on the final success path. A helper failure passes the
 * helper's Msg through unchanged, while a reply whose succeed flag is false gets a fixed prefix
 * followed by ToErrorMsg(). The two query methods call the same endpoint and differ only in how
 * they map its values object.
 */
using System;
using System.Collections.Generic;
using Selvania.Common;
using Selvania.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Selvania.DAL
{
    public static class CateringService
    {
        /// <summary>
        /// Maps the whole values object onto one model with a single ToObject call, so binding
        /// depends on the model's property names matching the JSON.
        /// </summary>
        public static ResultInfo<CashierRegionTableInfoModel> GetCashierRegionTableInfo(string token)
        {
            ResultInfo<CashierRegionTableInfoModel> result = new ResultInfo<CashierRegionTableInfoModel>();
            try
            {
                string requestUrl = "/Catering/GetCashierRegionTableInfo?queryTableCount=true&key=" + token;               
                var resultModel = new HttpHelper().HttpGet<CheckResult>(requestUrl);
                if (!resultModel.IsSucc)
                {
                    result.Msg = resultModel.Msg;
                    return result;
                }

                var data = resultModel.Data;
                // A null values is treated as a failure even when succeed is true, since the
                // ToObject call below needs an object to work on.
                if (!data.succeed || data.values == null)
                {
                    result.Msg = "查询房台失败" + data.ToErrorMsg();
                    return result;
                }

                JObject obj = data.values;
                result.Data = obj.ToObject<CashierRegionTableInfoModel>();
                result.IsSucc = true;
                return result;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and replaced by a fixed message, so the caller gets a
                // ResultInfo with IsSucc unset instead of an exception.
                AppLogger.Error(ex.Message, ex);
                result.Msg = "查询房台期间，应用程序发生错误";
                return result;
            }
        }

        /// <summary>
        /// Reads the same endpoint as GetCashierRegionTableInfo but keeps only the region and table
        /// arrays, returned as a pair with regions as Item1 and tables as Item2.
        /// </summary>
        public static ResultInfo<Tuple<List<Region>, List<CateringTable>>> GetRegionAndTable(string token)
        {
            ResultInfo<Tuple<List<Region>, List<CateringTable>>> result = new ResultInfo<Tuple<List<Region>, List<CateringTable>>>();
            try
            {
                string requestUrl = "/Catering/GetCashierRegionTableInfo?queryTableCount=true&key=" + token;               
                var resultModel = new HttpHelper().HttpGet<CheckResult>(requestUrl);
                if (!resultModel.IsSucc)
                {
                    result.Msg = resultModel.Msg;
                    return result;
                }

                var data = resultModel.Data;
                if (!data.succeed || data.values == null)
                {
                    result.Msg = "查询房台失败" + data.ToErrorMsg();
                    return result;
                }

                JObject jobj = data.values;
                List<Region> regionList = null;
                JArray jarr = jobj.GetValue<JArray>("cateringRegionList");
                // A missing or empty array becomes a new empty list instead of being parsed.
                if (jarr == null || !jarr.HasValues)
                    regionList = new List<Region>();
                else
                    regionList = jarr.ParseJson<Region>();

                List<CateringTable> cateringtableList = null;
                jarr = jobj.GetValue<JArray>("cateringTablePageList");
                if (jarr == null || !jarr.HasValues)
                    cateringtableList = new List<CateringTable>();
                else
                    cateringtableList = jarr.ParseJson<CateringTable>();

                result.Data = new Tuple<List<Region>, List<CateringTable>>(regionList, cateringtableList);
                result.IsSucc = true;
                return result;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                result.Msg = "查询房台期间，应用程序发生错误";
                return result;
            }
        }

        /// <summary>
        /// 开台、擦台、预订
        /// </summary>
        public static ResultInfo<bool> OperateCateringTableByOperateType(string token, OperateCateringTableModel data)
        {
            ResultInfo<bool> result = new ResultInfo<bool>();

            // There is no try/catch here, so an exception from serializing or posting reaches the
            // caller; the whole model goes out as the JSON body.
            string requestUrl = "/Catering/OperateCateringTableByOperateType?key=" + token; 
            var resultModel = new HttpHelper().HttpPost<CheckResult>(requestUrl, JsonConvert.SerializeObject(data));
            if (!resultModel.IsSucc)
            {
                result.Msg = resultModel.Msg;
                return result;
            }
            var cr = resultModel.Data;
            if (!cr.succeed)
            {
                result.Msg = "开台失败" + cr.ToErrorMsg();
                return result;
            }

            // One assignment sets both IsSucc and Data to true; a failed call never assigns Data.
            result.IsSucc = result.Data = true;
            return result;
        }

        /// <summary>
        /// 并台打印
        /// </summary>       
        public static ResultInfo<bool> AndCateringTable(string token, long mergeOutWithoutListId, long mergeIntoTableId)
        {
            ResultInfo<bool> result = new ResultInfo<bool>();
            // The merge-into list id is always sent as 0. Example: token "t" with ids 5 and 9
            // gives key=t&mergeOutWithoutListId=5&mergeIntoWithoutListId=0&mergeIotoTableId=9.
            string requestUrl = string.Format("/Catering/AndCateringTable?key={0}&mergeOutWithoutListId={1}&mergeIntoWithoutListId=0&mergeIotoTableId={2}",
                token, mergeOutWithoutListId, mergeIntoTableId);
            var resultModel = new HttpHelper().HttpGet<CheckResult>(requestUrl);
            if (!resultModel.IsSucc)
            {
                result.Msg = resultModel.Msg;
                return result;
            }
            var cr = resultModel.Data;
            if (!cr.succeed)
            {
                result.Msg = "并台失败" + cr.ToErrorMsg();
                return result;
            }

            result.IsSucc = result.Data = true;
            return result;
        }
    }
}
