/*
 * Wraps the remote product, order and serial-number endpoints in static methods. Each one builds a
 * relative URL with the token as the key parameter, sends it through a new HttpHelper as a GET or
 * as a POST of a JSON body, and maps the reply into a ResultInfo. Every method checks two levels
 * in order: first the HTTP result's IsSucc, whose Msg is passed through on failure, then the
 * CheckResult's succeed flag, whose error text is appended to a method-specific message. Data is
 * filled and IsSucc set true only after both checks pass. Some methods catch exceptions, log them
 * and return a generic message, while the rest let exceptions reach the caller.
 */
using Selvania.Common;
using Selvania.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Selvania.DAL
{
    /// <summary>
    /// 沽清商品服务.
    /// </summary>
    public static class ProductService
    {
        /// <summary>
        /// 根据token获取商品一级分类.
        /// </summary>
        /// <param name="token">token密匙.</param>
        /// <param name="includeDisable">包含未启用分类.</param>
        /// <returns>一级分类列表.</returns>
        public static ResultInfo<List<ProductCategory>> GetFirstCategory(string token, bool includeDisable = false)
        {
            // Every early return and the catch block hand back this object without touching
            // IsSucc, so only the assignment just before the success return marks the call as
            // successful.
            var resultInfo = new ResultInfo<List<ProductCategory>>();
            try
            {
                // bool.ToString yields True or False, so a token abc with the default flag gives a
                // URL ending key=abc&isall=False; the token itself is inserted without escaping.
                string url = string.Format("/product/GetFirstCategory?key={0}&isall={1}", token, includeDisable.ToString());
                var httpHelper = new HttpHelper();
                var result = httpHelper.HttpGet<CheckResult>(url);
                // Transport-level failure: the helper's own message is handed to the caller
                // unchanged and Data stays at its default.
                if (!result.IsSucc)
                {
                    resultInfo.Msg = result.Msg;
                    return resultInfo;
                }

                var checkResult = result.Data;
                // Business-level failure reported by the server; the text from ToErrorMsg is
                // appended to the fixed prefix so the caller sees both.
                if (!checkResult.succeed)
                {
                    resultInfo.Msg = "获取一级分类失败" + checkResult.ToErrorMsg();
                    return resultInfo;
                }

                JArray jArray;
                // A values field that is absent or not an array still counts as success, with an
                // empty list rather than null, so callers can iterate the result without a null
                // check.
                if ((jArray = checkResult.values as JArray) != null)
                    resultInfo.Data = jArray.ParseJson<ProductCategory>();
                else
                    resultInfo.Data = new List<ProductCategory>();

                resultInfo.IsSucc = true;
                return resultInfo;
            }
            catch (Exception exception)
            {
                // Any exception lands here, including one thrown by ParseJson on a malformed
                // element; IsSucc has not been set yet, so the caller sees a failure with a
                // generic message while the details go only to the log.
                AppLogger.Error(exception.Message, exception);
                resultInfo.Msg = "获取一级分类期间，应用程序发生异常";
            }

            return resultInfo;
        }

        /// <summary>
        /// 根据token，一级菜单ID获取商品二级分类.
        /// </summary>
        /// <param name="token">token密匙.</param>
        /// <param name="cid">一级菜单ID.</param>
        /// <param name="page">页码.</param>
        /// <param name="count">菜单个数.</param>
        /// <returns>二级分类列表.</returns>
        public static ResultInfo<List<ProductCategory>> GetCategoryById(string token, int cid, int page, int count)
        {
            var resultInfo = new ResultInfo<List<ProductCategory>>();
            try
            {
                // The integers are formatted with ToString, so cid 5, page 1 and count 20 produce
                // cid=5&page=1&count=20 after the token.
                string url = string.Format("/product/GetCategoryById?key={0}&cid={1}&page={2}&count={3}", token, cid.ToString(), page.ToString(), count.ToString());
                var httpHelper = new HttpHelper();
                var result = httpHelper.HttpGet<CheckResult>(url);
                if (!result.IsSucc)
                {
                    resultInfo.Msg = result.Msg;
                    return resultInfo;
                }

                var checkResult = result.Data;
                if (!checkResult.succeed)
                {
                    resultInfo.Msg = "获取二级分类失败" + checkResult.ToErrorMsg();
                    return resultInfo;
                }

                JArray jArray;
                // Same array-or-empty handling as the first-level lookup: a non-array values gives
                // an empty list and still reports success.
                if ((jArray = checkResult.values as JArray) != null)
                    resultInfo.Data = jArray.ParseJson<ProductCategory>();
                else
                    resultInfo.Data = new List<ProductCategory>();

                resultInfo.IsSucc = true;
                return resultInfo;
            }
            catch (Exception exception)
            {
                AppLogger.Error(exception.Message, exception);
                resultInfo.Msg = "获取二级分类期间，应用程序发生异常";
            }

            return resultInfo;
        }

        /// <summary>
        /// 保存商品分类信息.
        /// </summary>
        /// <param name="token">token密匙.</param>
        /// <param name="data">传送数据.</param>
        /// <returns>操作结果信息.</returns>
        public static ResultInfo<bool> SaveCategory(string token, string data)
        {
            // No try block here, so an exception thrown by the helper propagates to the caller
            // instead of becoming a message.
            var resultInfo = new ResultInfo<bool>();
            var httpHelper = new HttpHelper();
            string url = "/product/SaveCategory?key=" + token;
            // The data string is posted as the body exactly as given; this method neither
            // serializes nor checks it.
            var http = httpHelper.HttpPost<CheckResult>(url, data);
            if (!http.IsSucc)
            {
                resultInfo.Msg = http.Msg;
                return resultInfo;
            }

            var checkResult = http.Data;
            if (!checkResult.succeed)
            {
                resultInfo.Msg = "新增商品分类失败" + checkResult.ToErrorMsg();
                return resultInfo;
            }

            // Data mirrors IsSucc, so a successful save reports true in both, while every failure
            // leaves both false.
            resultInfo.IsSucc = resultInfo.Data = true;
            return resultInfo;
        }

        /// <summary>
        /// 获取商品列表.
        /// </summary>
        /// <param name="token">token密匙.</param>
        /// <param name="pageIndex">页码.</param>
        /// <param name="pageSize">每页显示数条数.</param>
        /// <param name="categoryIdOfFirst">一级分类Id.</param>
        /// <param name="categoryIdOfSecond">二级分类Id.</param>
        /// <returns>操作结果信息.</returns>
        public static ResultInfo<Tuple<int, List<Product>>> GetProductList(string token, int pageIndex, int pageSize, long categoryIdOfFirst = -1, long categoryIdOfSecond = -1, string search = null, string isn = null)
        {
            // Data pairs a count with the page of products read from the reply; with the default
            // arguments both category ids are sent as -1.
            var resultInfo = new ResultInfo<Tuple<int, List<Product>>>();
            try
            {
                // search is escaped and isn is inserted as is; a null becomes an empty parameter.
                string url = string.Format("/product/GetProductPcCashierList?key={0}&pageIndex={1}&pageSize={2}&category={3}&producttype_id={4}&name={5}&isn={6}", token, pageIndex, pageSize, categoryIdOfFirst.ToString(), categoryIdOfSecond.ToString(), HttpHelper.EscapeQueryValue(search), isn);
                var httpHelper = new HttpHelper();
                var http = httpHelper.HttpGet<CheckResult>(url);
                if (!http.IsSucc)
                {
                    resultInfo.Msg = http.Msg;
                    return resultInfo;
                }

                var checkResult = http.Data;
                // Unlike the category lookups, a null values is treated as failure here, because
                // the count and list are read from it as an object.
                if (!checkResult.succeed || checkResult.values == null)
                {
                    resultInfo.Msg = "获取商品失败" + checkResult.ToErrorMsg();
                    return resultInfo;
                }

                JObject jObject = checkResult.values;
                int total = pageSize * jObject.GetValue<int>("total");
                // A missing list still succeeds, yielding an empty product list alongside the
                // computed count.
                JArray jArray = jObject.GetValue<JArray>("list");
                if (jArray == null)
                    resultInfo.Data = new Tuple<int, List<Product>>(total, new List<Product>());
                else
                {
                    // Each element of list is converted to a Product by ParseJson; a malformed
                    // element throws and is handled by the catch block below.
                    var list = jArray.ParseJson<Product>();
                    resultInfo.Data = new Tuple<int, List<Product>>(total, list);
                }

                resultInfo.IsSucc = true;
                return resultInfo;
            }
            catch (Exception exception)
            {
                AppLogger.Error(exception.Message, exception);
                resultInfo.Msg = "获取商品列表期间，应用程序发生异常";
            }

            return resultInfo;
        }

        /// <summary>
        /// 生成反结账单.
        /// </summary>
        /// <param name="token">token密匙.</param>
        /// <param name="model">操作结构体.</param>
        /// <returns>操作结果信息.</returns>
        public static ResultInfo<long> AntiSettlement(string token, without_list model)
        {
            var resultInfo = new ResultInfo<long>();
            var httpHelper = new HttpHelper();
            string url = "/Order/AntiSettlement?key=" + token;
            // The order model is serialized with Json.NET and posted as the body; there is no try
            // block, so serialization or request exceptions reach the caller.
            var http = httpHelper.HttpPost<CheckResult>(url, Newtonsoft.Json.JsonConvert.SerializeObject(model));
            if (!http.IsSucc)
            {
                resultInfo.Msg = http.Msg;
                return resultInfo;
            }

            var checkResult = http.Data;
            // A null values counts as failure even when succeed is true, because it is the only
            // source of the returned id.
            if (!checkResult.succeed || checkResult.values == null)
            {
                resultInfo.Msg = "生成反结账单失败" + checkResult.ToErrorMsg();
                return resultInfo;
            }

            // The reply's values is taken directly as the long result; the conversion happens at
            // run time, so a non-numeric value throws here.
            resultInfo.Data = checkResult.values;
            resultInfo.IsSucc = true;
            return resultInfo;
        }

        /// <summary>
        /// 获取沽清的商品.
        /// </summary>
        /// <param name="token">token密匙.</param>
        /// <returns>操作结果信息.</returns>
        public static ResultInfo<List<Product>> GetSelectList(string token)
        {
            var resultInfo = new ResultInfo<List<Product>>();
            string url = "/product/GetSelectList?key=" + token;
            var httpHelper = new HttpHelper();
            // GET with only the token; unlike the category lookups, this method has no try block,
            // so exceptions reach the caller.
            var http = httpHelper.HttpGet<CheckResult>(url);
            if (!http.IsSucc)
            {
                resultInfo.Msg = http.Msg;
                return resultInfo;
            }

            var checkResult = http.Data;
            if (!checkResult.succeed)
            {
                resultInfo.Msg = "获取沽清商品失败" + checkResult.ToErrorMsg();
                return resultInfo;
            }

            // values must be an array here; there is no fallback to an empty list as in the
            // category lookups.
            JArray jArray = checkResult.values;
            resultInfo.Data = jArray.ParseJson<Product>();
            resultInfo.IsSucc = true;
            return resultInfo;
        }

        /// <summary>
        /// 修改沽清的商品.
        /// </summary>
        /// <param name="token">token密匙.</param>
        /// <param name="product">product数据.</param>
        /// <returns>操作结果信息.</returns>
        public static ResultInfo<bool> OperateProductExtend(string token, sv_product product)
        {
            var resultInfo = new ResultInfo<bool>();
            string url = "/product/OperateProductExtend?key=" + token;
            var httpHelper = new HttpHelper();
            // The sv_product is serialized with Json.NET, while AddProductNew serializes its
            // Product through ModelConvertHelper instead.
            var http = httpHelper.HttpPost<CheckResult>(url, Newtonsoft.Json.JsonConvert.SerializeObject(product));
            if (!http.IsSucc)
            {
                resultInfo.Msg = http.Msg;
                return resultInfo;
            }

            var checkResult = http.Data;
            if (!checkResult.succeed)
            {
                resultInfo.Msg = "修改沽清商品失败" + checkResult.ToErrorMsg();
                return resultInfo;
            }

            // Data is left at its default on success, so callers must test IsSucc rather than
            // Data.
            resultInfo.IsSucc = true;
            return resultInfo;
        }

        /// <summary>
        /// 新增或修改商品.
        /// </summary>
        /// <param name="token">token密匙.</param>
        /// <param name="product">product数据.</param>
        /// <returns>操作结果信息.</returns>
        public static ResultInfo<bool> AddProductNew(string token, Product product)
        {
            var resultInfo = new ResultInfo<bool>();
            string url = "/product?key=" + token;
            // Serialized through ModelConvertHelper rather than JsonConvert, so whatever settings
            // that helper applies shape the request body.
            string data = ModelConvertHelper.SerializeObject<Product>(product);
            var httpHelper = new HttpHelper();
            var http = httpHelper.HttpPost<CheckResult>(url, data);
            if (!http.IsSucc)
            {
                resultInfo.Msg = http.Msg;
                return resultInfo;
            }

            var checkResult = http.Data;
            if (!checkResult.succeed)
            {
                resultInfo.Msg = "添加或修改商品信息失败" + checkResult.ToErrorMsg();
                return resultInfo;
            }

            // As in SaveCategory, Data mirrors IsSucc.
            resultInfo.IsSucc = resultInfo.Data = true;
            return resultInfo;
        }

        /// <summary>
        /// 获取口味信息
        /// </summary>
        /// <param name="token">token密匙.</param>
        /// <param name="productId">商品ID</param>
        /// <param name="productcategoryId">商品分类ID</param>
        /// <returns>口味、加料及规格列表.</returns>
        public static ResultInfo<List<Taste>> GetCashierTasteInfoQueryByProductId(string token, long productId, long productcategoryId)
        {
            var resultInfo = new ResultInfo<List<Taste>>();
            // Both ids are formatted into the query string together with the token; no escaping is
            // needed for numeric values.
            string url = string.Format("/product/GetCashierTasteInfoQueryByProductId?key={0}&prdouct_id={1}&productcategoryId={2}", token, productId, productcategoryId);
            var httpHelper = new HttpHelper();
            var http = httpHelper.HttpGet<CheckResult>(url);
            if (!http.IsSucc)
            {
                resultInfo.Msg = http.Msg;
                return resultInfo;
            }

            var checkResult = http.Data;
            if (!checkResult.succeed)
            {
                resultInfo.Msg = "查询相关口味信息失败" + checkResult.ToErrorMsg();
                return resultInfo;
            }

            // Success is set before the body is read, so a reply whose values is not an object
            // returns success with an empty list.
            resultInfo.IsSucc = true;
            resultInfo.Data = new List<Taste>();
            var data = checkResult.values as JObject;
            if (data == null) return resultInfo;
            // The three lists are flattened into one, in this order: tastes, which leave Type at
            // its default; add-ons with Type 1; and specifications with Type 2. Type alone
            // therefore distinguishes the three kinds in the result. Each entry takes ProductId
            // from the argument rather than from the reply.
            foreach (JObject jObject in data.GetValues<JObject>("tasteList.[*]"))
            {
                resultInfo.Data.Add(new Taste()
                {
                    OnlineId = jObject.GetValue<long>("id"),
                    Name = jObject.GetValue<string>("name"),
                    Price = jObject.GetValue<decimal>("price"),
                    ProductId = productId,
                });
            }

            // Add-on entries, marked with Type 1, are appended after all tastes.
            foreach (JObject jObject in data.GetValues<JObject>("chargingList.[*]"))
            {
                resultInfo.Data.Add(new Taste()
                {
                    OnlineId = jObject.GetValue<long>("id"),
                    Name = jObject.GetValue<string>("name"),
                    Price = jObject.GetValue<decimal>("price"),
                    Type = 1,
                    ProductId = productId,
                });
            }

            // Specification entries, marked with Type 2, come last.
            foreach (JObject jObject in data.GetValues<JObject>("specList.[*]"))
            {
                resultInfo.Data.Add(new Taste()
                {
                    OnlineId = jObject.GetValue<long>("id"),
                    Name = jObject.GetValue<string>("name"),
                    Price = jObject.GetValue<decimal>("price"),
                    Type = 2,
                    ProductId = productId,
                });
            }

            return resultInfo;
        }

        /// <summary>
        /// 获取订单流水号.
        /// </summary>
        /// <param name="token">token密匙.</param>
        /// <returns>操作结果信息.</returns>
        public static ResultInfo<string> GetSerialNo(string token)
        {
            var resultInfo = new ResultInfo<string>();
            try
            {
                // The serial number is read from the user page settings returned by this endpoint.
                string url = "/System/GetUserPage?key=" + token;
                var httpHelper = new HttpHelper();
                var http = httpHelper.HttpGet<CheckResult>(url);
                if (!http.IsSucc)
                {
                    resultInfo.Msg = http.Msg;
                    return resultInfo;
                }

                var checkResult = http.Data;
                // A null values counts as failure, because the settings string is read from it.
                if (!checkResult.succeed || checkResult.values == null)
                {
                    resultInfo.Msg = "获取流水号失败" + checkResult.ToErrorMsg();
                    return resultInfo;
                }

                JObject values = checkResult.values;
                // sv_uc_serialnumberset holds a JSON document stored as a string, so it is parsed
                // a second time before the nomber field is read. A null or malformed string
                // throws, and the catch block turns that into the generic failure message.
                string jsonString = values.GetValue<string>("sv_uc_serialnumberset");
                JObject jObject = JObject.Parse(jsonString);
                resultInfo.Data = jObject.GetString("nomber");
                // An empty or missing nomber counts as failure even though the request itself
                // succeeded, and a specific message is set for that case.
                resultInfo.IsSucc = !string.IsNullOrEmpty(resultInfo.Data);
                if (!resultInfo.IsSucc)
                    resultInfo.Msg = "获取流水号失败";

                return resultInfo;
            }
            catch (Exception exception)
            {
                AppLogger.Error(exception.Message, exception);
                resultInfo.Msg = "获取流水号期间，应用程序发生异常";
            }

            return resultInfo;
        }

        /// <summary>
        /// 获取每日流水号.
        /// </summary>
        /// <param name="token">token密匙.</param>
        /// <returns>操作结果信息.</returns>
        public static ResultInfo<string> GetSerialNoDaily(string token)
        {
            var resultInfo = new ResultInfo<string>();
            // plusone=true is sent on every call; there is no try block, so request exceptions
            // reach the caller.
            string url = string.Format("/System/GetDailySerialNumber?key={0}&plusone=true", token);
            var httpHelper = new HttpHelper();
            var http = httpHelper.HttpGet<CheckResult>(url);
            if (!http.IsSucc)
            {
                resultInfo.Msg = http.Msg;
                return resultInfo;
            }

            var checkResult = http.Data;
            if (!checkResult.succeed || checkResult.values == null)
            {
                resultInfo.Msg = "获取每日流水号失败" + checkResult.ToErrorMsg();
                return resultInfo;
            }

            // The reply's values is returned as the serial string; a null was already rejected
            // above.
            resultInfo.Data = checkResult.values;
            resultInfo.IsSucc = true;
            return resultInfo;
        }

        /// <summary>
        /// 下单.
        /// </summary>
        /// <param name="token">token密匙.</param>
        /// <param name="without_list">订单数据结构.</param>
        /// <returns>操作结果信息.</returns>
        public static ResultInfo<string> PlaceOrder(string token, without_list without_list)
        {
            var resultInfo = new ResultInfo<string>();
            try
            {
                string url = "/Order/Post_guadan?key=" + token;
                // The order model is serialized with Json.NET and posted as the body.
                string data = Newtonsoft.Json.JsonConvert.SerializeObject(without_list);
                var httpHelper = new HttpHelper();
                var http = httpHelper.HttpPost<CheckResult>(url, data);
                if (!http.IsSucc)
                {
                    resultInfo.Msg = http.Msg;
                    return resultInfo;
                }

                var checkResult = http.Data;
                if (!checkResult.succeed || checkResult.values == null)
                {
                    resultInfo.Msg = "下单失败" + checkResult.ToErrorMsg();
                    return resultInfo;
                }

                JObject jObject = checkResult.values;
                // The order number is read from the reply's wt_nober field; if that field is
                // missing, success is still reported, with whatever GetString returns.
                resultInfo.Data = jObject.GetString("wt_nober");
                resultInfo.IsSucc = true;
                return resultInfo;
            }
            catch (Exception exception)
            {
                // Request, serialization and parsing exceptions all end here with a generic
                // message; only the log keeps the details.
                AppLogger.Error(exception.Message, exception);
                resultInfo.Msg = "下单期间，应用程序发生异常";
            }

            return resultInfo;
        }

        /// <summary>
        /// 结算.
        /// </summary>
        /// <param name="token">token密匙.</param>
        /// <param name="order_list">操作结构体.</param>
        /// <returns>操作结果信息.</returns>
        public static ResultInfo<string> Post_settle(string token, order_list order_list)
        {
            var resultInfo = new ResultInfo<string>();
            // The endpoint depends on authcode: null or empty posts to /Order/Post_settle,
            // anything else to /api/PayMent/Post_settle. For example, token abc with no authcode
            // gives /Order/Post_settle?key=abc. order_list must not be null, because authcode is
            // read before anything is sent.
            string url = $"{(string.IsNullOrEmpty(order_list.authcode) ? "/Order/Post_settle" : "/api/PayMent/Post_settle")}?key={token}";
            string data = Newtonsoft.Json.JsonConvert.SerializeObject(order_list);
            var httpHelper = new HttpHelper();
            var http = httpHelper.HttpPost<CheckResult>(url, data);
            if (!http.IsSucc)
            {
                resultInfo.Msg = http.Msg;
                return resultInfo;
            }

            var checkResult = http.Data;
            // This method reads Result rather than values, and a null Result counts as failure
            // even when succeed is true.
            if (!checkResult.succeed || checkResult.Result == null)
            {
                resultInfo.Msg = "结算失败" + checkResult.ToErrorMsg();
                return resultInfo;
            }

            // Result is returned as the settlement string; as elsewhere, Data is left unset on
            // every failure path.
            resultInfo.Data = checkResult.Result;
            resultInfo.IsSucc = true;
            return resultInfo;
        }
    }
}
