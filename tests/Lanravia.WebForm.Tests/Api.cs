/*
 * Test helpers that send HTTP requests to a running server at BaseUrl and read its database
 * directly through MySystemDataServiceBase. The static constructor points DataDirectory at
 * App_Data before any data access, so Stored and LogCount read the same data the server uses. Send
 * and Get add the StandInAdmin cookie only when an admin name is given. NewForm and NewParam build
 * on Post to create fixtures through the back-office API. Test parallelization is off for the
 * assembly, so tests sharing this client and database run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Text;
using Lanravia.MySystemData;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lanravia.WebForm.Tests
{
    /// <summary>
    /// Reaches the started program as its users do, and reads its database through the module's
    /// data layer.
    /// </summary>
    internal static class Api
    {
        /// <summary>
        /// Set LANRAVIA_BASE_URL to test another host; paths start with a slash and are appended as
        /// they are, so a trailing slash here would double it.
        /// </summary>
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("LANRAVIA_BASE_URL") ?? "http://127.0.0.1:8080";
        /// <summary>
        /// Cookies are turned off in the handler so the shared client keeps none between tests;
        /// each request carries only the cookie that Send or Get adds.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient(new HttpClientHandler { UseCookies = false });

        static Api()
        {
            // The default walks five directories up from the test binaries to src/App_Data; set
            // LANRAVIA_APP_DATA when the layout differs.
            string appData = Environment.GetEnvironmentVariable("LANRAVIA_APP_DATA")
                ?? Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../src/App_Data"));
            AppDomain.CurrentDomain.SetData("DataDirectory", appData);
        }

        /// <summary>
        /// Posts form fields (as the stand-in admin, or the one named) and reads the JSON answer.
        /// </summary>
        public static JObject Post(string path, string fields = "", string admin = null)
        {
            return Send(path, new StringContent(fields, Encoding.UTF8, "application/x-www-form-urlencoded"), admin);
        }
        public static JObject PostJson(string path, object body)
        {
            return Send(path, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"), null);
        }
        public static JObject Send(string path, HttpContent content, string admin = null)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, BaseUrl + path) { Content = content };
            // Without this cookie the server signs in the administrator named by
            // StandInAdmin.Default.
            if (admin != null)
                request.Headers.Add("Cookie", "StandInAdmin=" + admin);
            // Blocks on .Result and parses the body as JSON whatever the status code, so an answer
            // that is not JSON throws here.
            return JObject.Parse(Client.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
        }
        public static HttpResponseMessage Get(string path, string admin = null)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, BaseUrl + path);
            if (admin != null)
                request.Headers.Add("Cookie", "StandInAdmin=" + admin);
            return Client.SendAsync(request).Result;
        }
        public static string Page(string path)
        {
            HttpResponseMessage response = Get(path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }
        public static string Enc(string value)
        {
            return WebUtility.UrlEncode(value);
        }
        public static string Unique(string prefix)
        {
            // Eight hex digits of a new GUID keep titles from colliding across runs against the
            // same database.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Adds a form of site 1 through the back-office API and answers its id.
        /// </summary>
        public static long NewForm(string title, bool isAppend = true, string extra = "&Status=true")
        {
            JObject added = Post("/api/manager/1/WebForm_ApiManager/WebFormTypeAdd",
                "Title=" + Enc(title) + "&Success=" + Enc("谢谢") + "&Fail=" + Enc("失败") + "&IsAppend=" + isAppend + extra);
            Assert.True((bool)added["success"], (string)added["showMessage"]);
            // Single fails the test if two site-1 forms share the title; callers pass titles made
            // by Unique.
            return Stored<WebFormType>(m => m.WebInfoId == 1 && m.Title == title).Single().ID;
        }
        /// <summary>
        /// Adds a field to a form through the back-office API.
        /// </summary>
        public static JObject NewParam(long formId, string name, string extra = "")
        {
            // Every field is a Text control with a length check of 0 to 100; extra is appended to
            // add settings such as ValidList and ValidError.
            return Post("/api/manager/1/WebForm_ApiManager/WebFormParamAdd",
                "WebFormTypeId=" + formId + "&Title=" + Enc("字段" + name) + "&Name=" + name + "&DoNetControl=Text&Pid=10&FormValidType=length&MinLength=0&MaxLength=100" + extra);
        }
        public static JArray Rows(JObject answer)
        {
            Assert.True((bool)answer["success"], (string)answer["showMessage"]);
            return (JArray)answer["content"]["rows"];
        }
        public static List<long> Ids(JObject answer)
        {
            return Rows(answer).Select(r => (long)r["id"]).ToList();
        }
        /// <summary>
        /// The stored rows that match, read through the module's data layer.
        /// </summary>
        public static IList<T> Stored<T>(Expression<Func<T, bool>> where) where T : class
        {
            // As in WebInfoManager.GetWebInfoList, 0 is passed as the count.
            return MySystemDataServiceBase<T>.GetAllList(0, where);
        }
        public static long LogCount()
        {
            return MySystemDataServiceBase<Lanravia.Models.PermissionsLog>.GetCount();
        }
    }
}
