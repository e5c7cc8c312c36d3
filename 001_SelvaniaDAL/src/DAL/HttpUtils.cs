/*
 * Offers two ways to call HTTP endpoints: static wrappers that delegate to HttpHelper and fold its
 * outcome into a CheckResult, and a nested RestClient that issues one raw HttpWebRequest per call.
 * The wrappers never return null, substituting a new CheckResult or a new T when the helper yields
 * no data, so callers must inspect succeed or errmsg rather than test for null. RestClient is
 * configured through its constructors or properties, then MakeRequest returns the raw response
 * text in values.
 */
using Selvania.Common;
using Selvania.DAL;
using Selvania.Model;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace DAL
{
    public class HttpUtils
    {
        public static CheckResult Post(string url, string postData = "", string serverUrl = "")
        {
            // serverUrl is prefixed to url as is; with the empty default, url alone is passed on.
            // When no data comes back, the substitute carries only the helper's message in errmsg
            // and succeed is not assigned.
            var result = new HttpHelper().HttpPost<CheckResult>(serverUrl + url, postData);
            return result.Data ?? new CheckResult() { errmsg = result.Msg };
        }

        public static CheckResult PostRetrunString(string url, string postData = "", string serverUrl = "")
        {
            // The helper is asked for a string, and its success flag, message and text are copied
            // straight into a CheckResult, the text going into values.
            var result = new HttpHelper().HttpPost<string>(serverUrl + url, postData);
            return new CheckResult() { succeed = result.IsSucc, errmsg = result.Msg, values = result.Data };
        }

        public static CheckResult Get(string url)
        {
            var result = new HttpHelper().HttpGet<CheckResult>(url);
            var values = result.Data;
            if (values == null)
            {
                values = new CheckResult();
                values.errmsg = result.Msg;
            }
            return values;
        }

        public static T Get<T>(string url) where T : new()
        {
            var result = new HttpHelper().HttpGet<T>(url);
            // A missing response yields new T(), so a failed call and an empty object look alike
            // to the caller.
            return result.Data != null ? result.Data : new T();
        }

        public class RestClient
        {
            public string EndPoint { get; set; }
            public HttpVerb Method { get; set; }
            public string ContentType { get; set; }
            public string PostData { get; set; }

            /// <summary>
            /// Every constructor sets ContentType to text/xml; those without the argument default
            /// the verb to GET and PostData to empty.
            /// </summary>
            public RestClient()
            {
                EndPoint = "";
                Method = HttpVerb.GET;
                ContentType = "text/xml";
                PostData = "";
            }
            public RestClient(string endpoint)
            {
                EndPoint = endpoint;
                Method = HttpVerb.GET;
                ContentType = "text/xml";
                PostData = "";
            }
            public RestClient(string endpoint, HttpVerb method)
            {
                EndPoint = endpoint;
                Method = method;
                ContentType = "text/xml";
                PostData = "";
            }

            public RestClient(string endpoint, HttpVerb method, string postData)
            {
                EndPoint = endpoint;
                Method = method;
                ContentType = "text/xml";
                PostData = postData;
            }

            public CheckResult MakeRequest()
            {
                return MakeRequest("");
            }

            public CheckResult MakeRequest(string parameters)
            {
                var checkResult = new CheckResult();
                HttpWebRequest request = null;
                try
                {
                    // parameters is appended to EndPoint verbatim, so it must carry any ? or & the
                    // URL needs.
                    request = (HttpWebRequest)WebRequest.Create(EndPoint + parameters);
                    request.Method = Method.ToString();
                    request.ContentLength = 0;
                    request.ContentType = ContentType;
                    request.KeepAlive = false;
                    // Timeout is in milliseconds, so 30000 is 30 seconds; with keep-alive off and
                    // HTTP/1.0, no connection is reused between calls.
                    request.Timeout = 30000;
                    request.ProtocolVersion = HttpVersion.Version10;

                    // A body is written only for POST or PUT with non-empty PostData; otherwise
                    // ContentLength stays 0 and PostData is ignored.
                    if (!string.IsNullOrEmpty(PostData) && (Method == HttpVerb.POST || Method == HttpVerb.PUT))
                    {
                        var bytes = Encoding.GetEncoding("utf-8").GetBytes(PostData);
                        request.ContentLength = bytes.Length;

                        using (var writeStream = request.GetRequestStream())
                        {
                            writeStream.Write(bytes, 0, bytes.Length);
                        }
                    }

                    using (var response = (HttpWebResponse)request.GetResponse())
                    {
                        var responseValue = string.Empty;

                        // Any status other than 200 counts as failure, so a 204 reply, for
                        // example, throws here and lands in the catch block.
                        if (response.StatusCode != HttpStatusCode.OK)
                        {
                            var message = String.Format("Request failed. Received HTTP {0}", response.StatusCode);
                            throw new ApplicationException(message);
                        }

                        // grab the response
                        using (var responseStream = response.GetResponseStream())
                        {
                            if (responseStream != null)
                                using (var reader = new StreamReader(responseStream, Encoding.UTF8))
                                {
                                    responseValue = reader.ReadToEnd();
                                }
                        }
                        checkResult.values = responseValue;
                        checkResult.succeed = true;
                    }
                }
                catch (Exception ex)
                {
                    AppLogger.Error(ex.Message, ex, true);
                    // On failure values holds the exception message instead of response text and
                    // succeed stays unassigned, so check succeed before reading values.
                    checkResult.values = ex.Message;
                }
                finally
                {
                    if (request != null)
                    {
                        // Abort runs after success or failure alike, releasing the request.
                        request.Abort();
                    }
                }
                return checkResult;
            }
        }
    }
}
