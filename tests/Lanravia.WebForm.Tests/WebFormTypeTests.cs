/*
 * Exercises the back-office endpoints for form definitions: list, add, edit, delete, and the
 * refusal of an admin who lacks the permission key. Tests post to site 1's manager API and repeat
 * calls under site 99 to check that forms stay with their site. Each form gets a title from
 * Api.Unique, so name filters and duplicate-title checks only match forms made by the same test.
 * Outcomes are read from JSON keys, from Api.LogCount before and after a call, and from rows
 * fetched with Api.Stored.
 */
using System;
using System.Linq;
using System.Net;
using Lanravia.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lanravia.WebForm.Tests
{
    /// <summary>
    /// Jobs 3 to 6: the form definitions in the back office.
    /// </summary>
    public class WebFormTypeTests
    {
        /// <summary>
        /// Base path of site 1's manager API for form definitions.
        /// </summary>
        private const string ApiPath = "/api/manager/1/WebForm_ApiManager/";

        [Fact]
        public void ListShowsThisSitesFormsNewestFirstFilteredByName()
        {
            string page = Api.Page("/manager/1/WebForm_Manager/WebFormTypeList");
            // The grid and the add link appear for the default account. The last test shows the
            // add link missing for "reader".
            Assert.Contains("lr-grid", page);
            Assert.Contains("WebFormTypeAdd", page);
            string prefix = Api.Unique("列表");
            long older = Api.NewForm(prefix + "甲");
            long newer = Api.NewForm(prefix + "乙");
            // Both titles share the prefix, so the filter finds both, and the form created second
            // comes first.
            Assert.Equal(new[] { newer, older }, Api.Ids(Api.Post(ApiPath + "WebFormTypeList", "Name=" + Api.Enc(prefix))));
            Assert.Empty(Api.Ids(Api.Post("/api/manager/99/WebForm_ApiManager/WebFormTypeList", "Name=" + Api.Enc(prefix))));
        }

        [Fact]
        public void SearchWithChineseWordsListsOnlyTitlesHoldingThem()
        {
            long formId = Api.NewForm(Api.Unique("报名表二"));
            // "报告" shares only the character 报 with the title and is not a run inside it, so it
            // does not match. "名表" is a contiguous part of "报名表二", so it does.
            Assert.DoesNotContain(formId, Api.Ids(Api.Post(ApiPath + "WebFormTypeList", "Name=" + Api.Enc("报告"))));
            Assert.Contains(formId, Api.Ids(Api.Post(ApiPath + "WebFormTypeList", "Name=" + Api.Enc("名表"))));
        }

        [Fact]
        public void AddWithIsAppendStoresDefaultFieldsAndPermissionMenus()
        {
            Assert.Contains("name=\"IsAppend\"", Api.Page("/manager/1/WebForm_Manager/WebFormTypeAdd"));
            long logs = Api.LogCount();
            long formId = Api.NewForm(Api.Unique("默认"));
            // Creating the form writes exactly one log entry.
            Assert.Equal(logs + 1, Api.LogCount());
            // Sorting by Pid gives the default fields as "title" then "comment".
            Assert.Equal(new[] { "title", "comment" }, Api.Stored<WebFormParam>(m => m.WebFormTypeId == formId).OrderBy(m => m.Pid).Select(m => m.Name));
            // Each new form gets three permission menus keyed by an action name plus "_" and the
            // form id. They are sorted here only to compare them in a fixed order.
            Assert.Equal(new[] { "webformlogdelete_" + formId, "webformloglist_" + formId, "webformlogview_" + formId },
                Api.Stored<PermissionsMenu>(m => m.CheckKey.EndsWith("_" + formId)).Select(m => m.CheckKey).OrderBy(k => k));

            // Passing false turns IsAppend off, and the form is stored with no fields.
            long plain = Api.NewForm(Api.Unique("无默认"), false);
            Assert.Empty(Api.Stored<WebFormParam>(m => m.WebFormTypeId == plain));
        }

        [Fact]
        public void AddRefusesEmptyOrTakenTitleAndLogsIt()
        {
            string title = Api.Unique("重名");
            Api.NewForm(title);
            long logs = Api.LogCount();
            JObject empty = Api.Post(ApiPath + "WebFormTypeAdd", "Title=&Status=true&Success=a&Fail=b");
            Assert.Equal("表单名称不能留空", (string)empty["showMessage"]);
            JObject taken = Api.Post(ApiPath + "WebFormTypeAdd", "Title=" + Api.Enc(title) + "&Status=true&Success=a&Fail=b");
            Assert.Equal(10001, (int)taken["code"]);
            // Both refused adds are logged, so the count rises by two.
            Assert.Equal(logs + 2, Api.LogCount());
            // The duplicate title was not stored a second time.
            Assert.Single(Api.Stored<WebFormType>(m => m.Title == title));
        }

        [Fact]
        public void EditShowsTheFormAndSavesIt()
        {
            string title = Api.Unique("修改");
            long formId = Api.NewForm(title);
            Assert.Contains("value=\"" + title + "\"", Api.Page("/manager/1/WebForm_Manager/WebFormTypeEdit?id=" + formId));
            // LastTime is read before the edit so the test can check that the save moves it
            // forward.
            DateTime before = Api.Stored<WebFormType>(m => m.ID == formId).Single().LastTime;

            JObject saved = Api.Post(ApiPath + "WebFormTypeEdit", "id=" + formId + "&Title=" + Api.Enc(title + "新") + "&Status=false&Success=ok&Fail=no");
            Assert.True((bool)saved["success"], (string)saved["showMessage"]);
            WebFormType stored = Api.Stored<WebFormType>(m => m.ID == formId).Single();
            Assert.Equal(title + "新", stored.Title);
            Assert.False(stored.Status);
            Assert.True(stored.LastTime > before);
        }

        [Fact]
        public void EditRefusesTakenTitleAndOtherSitesOrUnknownForms()
        {
            string taken = Api.Unique("已有");
            Api.NewForm(taken);
            long formId = Api.NewForm(Api.Unique("编辑"));
            string fields = "&Title={0}&Status=true&Success=a&Fail=b";
            // Renaming to another form's title gives 10001; the same edit under site 99 gives
            // 2002.
            Assert.Equal(10001, (int)Api.Post(ApiPath + "WebFormTypeEdit", "id=" + formId + string.Format(fields, Api.Enc(taken)))["code"]);
            Assert.Equal(2002, (int)Api.Post("/api/manager/99/WebForm_ApiManager/WebFormTypeEdit", "id=" + formId + string.Format(fields, "x"))["code"]);
            Assert.Contains("未找到该信息", Api.Page("/manager/1/WebForm_Manager/WebFormTypeEdit?id=987654321"));
        }

        [Fact]
        public void DeleteTakesTheFormsFieldsAndEntries()
        {
            long first = Api.NewForm(Api.Unique("删除"));
            long second = Api.NewForm(Api.Unique("删除"));
            // A visitor entry is created so the delete can be seen removing entries too.
            Assert.True((bool)Api.Post("/api/web/form/" + first, "title=a")["success"]);
            long logs = Api.LogCount();
            // Two ids joined by a comma are deleted in one call, which writes a single log entry.
            JObject deleted = Api.Post(ApiPath + "WebFormTypeDelete", "id=" + first + "," + second);
            Assert.True((bool)deleted["success"], (string)deleted["showMessage"]);
            Assert.Equal(logs + 1, Api.LogCount());
            Assert.Empty(Api.Stored<WebFormType>(m => m.ID == first || m.ID == second));
            Assert.Empty(Api.Stored<WebFormParam>(m => m.WebFormTypeId == first));
            Assert.Empty(Api.Stored<WebFormLog>(m => m.WebFormTypeId == first));
        }

        [Fact]
        public void DeleteRefusesNoIdsAndOtherSitesIds()
        {
            long formId = Api.NewForm(Api.Unique("保留"));
            Assert.Equal(10000, (int)Api.Post(ApiPath + "WebFormTypeDelete", "id=")["code"]);
            // Deleting from site 99 answers 4000, while editing from site 99 answered 2002.
            Assert.Equal(4000, (int)Api.Post("/api/manager/99/WebForm_ApiManager/WebFormTypeDelete", "id=" + formId)["code"]);
            Assert.Single(Api.Stored<WebFormType>(m => m.ID == formId));
        }

        [Fact]
        public void AdminWithoutThePermissionKeyIsRefused()
        {
            // The "reader" account lacks the key, so the add page answers 403 Forbidden.
            Assert.Equal(HttpStatusCode.Forbidden, Api.Get("/manager/1/WebForm_Manager/WebFormTypeAdd", "reader").StatusCode);
            string title = Api.Unique("无权");
            JObject refused = Api.Post(ApiPath + "WebFormTypeAdd", "Title=" + Api.Enc(title) + "&Status=true&Success=a&Fail=b", "reader");
            Assert.False((bool)refused["success"]);
            Assert.Empty(Api.Stored<WebFormType>(m => m.Title == title));
            // "reader" can still open the list, but it is shown without the add link.
            string list = Api.Get("/manager/1/WebForm_Manager/WebFormTypeList", "reader").Content.ReadAsStringAsync().Result;
            Assert.Contains("lr-grid", list);
            Assert.DoesNotContain("WebFormTypeAdd", list);
        }
    }
}
