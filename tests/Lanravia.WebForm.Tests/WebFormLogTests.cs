/*
 * Exercises the back-office entry list, view and delete for a form. Entries are submitted through
 * the public form endpoint and checked through the manager API, the pages and the database. The
 * admin "reader" is used where a request must be refused.
 */
using System.Linq;
using System.Net;
using Lanravia.Enum;
using Lanravia.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lanravia.WebForm.Tests
{
    /// <summary>
    /// Jobs 12 to 14: a form's entries in the back office.
    /// </summary>
    public class WebFormLogTests
    {
        private static long[] Submit(long formId, params string[] titles)
        {
            foreach (string title in titles)
            {
                Assert.True((bool)Api.Post("/api/web/form/" + formId, "title=" + Api.Enc(title))["success"]);
            }
            // Ids are sorted by ID ascending, oldest first, so callers can compare them with the
            // newest-first list.
            return Api.Stored<WebFormLog>(m => m.WebFormTypeId == formId).OrderBy(m => m.ID).Select(m => m.ID).ToArray();
        }
        private static JObject List(long formId, string fields = "page=1")
        {
            return Api.Post("/api/manager/1/WebForm_ApiManager/WebFormLogList/" + formId, fields);
        }

        [Fact]
        public void ListIsNewestFirstSearchedAndPaged()
        {
            long formId = Api.NewForm(Api.Unique("记录"));
            Assert.Contains("lr-grid", Api.Page("/manager/1/WebForm_Manager/WebFormLogList/" + formId));
            long[] ids = Submit(formId, "赵一", "钱二", "孙三");
            Api.NewForm(Api.Unique("其他"));
            // The other form added just before shows that the list holds only this form's entries,
            // newest first.
            Assert.Equal(ids.Reverse(), Api.Ids(List(formId)));
            Assert.Equal(new[] { ids[1] }, Api.Ids(List(formId, "page=1&title=" + Api.Enc("钱"))));
            // With one row a page (rp=1), page 2 of three newest-first entries is the middle one,
            // ids[1].
            Assert.Equal(new[] { ids[1] }, Api.Ids(List(formId, "rp=1&page=2")));
            Assert.Empty(Api.Ids(List(formId, "page=1&IsView=true")));
            long newest = ids[2];
            // The round-trip "o" format keeps full precision, so a MinTime and MaxTime equal to
            // one entry's addTime select just that entry.
            string at = Api.Enc(Api.Stored<WebFormLog>(m => m.ID == newest).Single().addTime.ToString("o"));
            Assert.Equal(new[] { newest }, Api.Ids(List(formId, "page=1&MinTime=" + at + "&MaxTime=" + at)));
            // Site 99 gets no rows for site 1's form. A site made with CopyWebType.Copy and
            // CopyWebInfoId 1 reads site 1's data and gets all three.
            Assert.Empty(Api.Ids(Api.Post("/api/manager/99/WebForm_ApiManager/WebFormLogList/" + formId, "page=1")));
            WebInfo reader = SiteCopyTests.NewSite(CopyWebType.Copy, 1);
            Assert.Equal(ids.Reverse(), Api.Ids(Api.Post("/api/manager/" + reader.ID + "/WebForm_ApiManager/WebFormLogList/" + formId, "page=1")));
        }

        [Fact]
        public void ThePerFormPermissionKeyIsNeeded()
        {
            long formId = Api.NewForm(Api.Unique("权限"));
            Assert.Equal(HttpStatusCode.Forbidden, Api.Get("/manager/1/WebForm_Manager/WebFormLogList/" + formId, "reader").StatusCode);
            Assert.False((bool)Api.Post("/api/manager/1/WebForm_ApiManager/WebFormLogList/" + formId, "page=1", "reader")["success"]);
        }

        [Fact]
        public void ViewShowsTheEntryAndMarksItRead()
        {
            long formId = Api.NewForm(Api.Unique("查看"));
            long id = Submit(formId, "周四").Single();
            Assert.Contains("周四", Api.Page("/manager/1/WebForm_Manager/WebFormLogView/" + formId + "?id=" + id));
            Assert.Equal("已读", (string)Api.Rows(List(formId)).Single()["cell"]["IsView"]);
            Assert.Equal(new[] { id }, Api.Ids(List(formId, "page=1&IsView=true")));
            // An unknown id still gives a 200 page, with that message in it.
            Assert.Contains("未找到该信息", Api.Page("/manager/1/WebForm_Manager/WebFormLogView/" + formId + "?id=987654321"));
        }

        [Fact]
        public void DeleteRemovesOnlyThisFormsEntriesAndLogsTheIds()
        {
            long formId = Api.NewForm(Api.Unique("删记录"));
            long otherId = Api.NewForm(Api.Unique("留记录"));
            long[] ids = Submit(formId, "吴五", "郑六");
            long other = Submit(otherId, "王七").Single();
            string path = "/api/manager/1/WebForm_ApiManager/WebFormLogDelete/" + formId;
            // An empty id list is refused with code 10000, and a list holding only another form's
            // entry is refused too.
            Assert.Equal(10000, (int)Api.Post(path, "id=")["code"]);
            Assert.False((bool)Api.Post(path, "id=" + other)["success"]);

            // A mixed list succeeds but deletes only this form's two entries; the permission log
            // still records all three ids as given.
            Assert.True((bool)Api.Post(path, "id=" + ids[0] + "," + ids[1] + "," + other)["success"]);
            Assert.Empty(Api.Stored<WebFormLog>(m => m.WebFormTypeId == formId));
            Assert.Single(Api.Stored<WebFormLog>(m => m.ID == other));
            PermissionsLog log = Api.Stored<PermissionsLog>(m => m.Title.StartsWith("成功删除表单记录")).OrderBy(m => m.ID).Last();
            Assert.Equal("[" + ids[0] + "," + ids[1] + "," + other + "]", log.Data);
        }
    }
}
