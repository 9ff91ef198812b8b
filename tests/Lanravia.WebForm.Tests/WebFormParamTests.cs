/*
 * Exercises the back-office endpoints that list, add, edit, delete and copy the fields of a web
 * form, through page requests and JSON posts made by the Api helper. Each test builds its own form
 * with Api.NewForm under an Api.Unique title. Per these assertions, that form already holds two
 * fields, "title" and "comment", so field counts start at two. Calls go to site 1's manager path,
 * and repeating them under site 99 checks that another site can neither list, edit, delete nor
 * copy these fields. Outcomes are read from the JSON keys success, code, showMessage and content,
 * and from rows fetched with Api.Stored.
 */
using System.Linq;
using Lanravia.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lanravia.WebForm.Tests
{
    /// <summary>
    /// Jobs 7 to 11: the fields of the forms in the back office.
    /// </summary>
    public class WebFormParamTests
    {
        /// <summary>
        /// Base path of site 1's manager API; every call the tests expect to succeed goes through
        /// it.
        /// </summary>
        private const string ApiPath = "/api/manager/1/WebForm_ApiManager/";

        [Fact]
        public void ListFiltersPagesAndOrdersByFormThenPid()
        {
            Assert.Contains("WebFormParamCopy", Api.Page("/manager/1/WebForm_Manager/WebFormParamList"));
            long formId = Api.NewForm(Api.Unique("字段"));
            Api.NewParam(formId, "text1");
            JArray rows = Api.Rows(Api.Post(ApiPath + "WebFormParamList", "WebFormTypeId=" + formId));
            // The new field is listed together with the two default fields, in the order the list
            // returns them.
            Assert.Equal(new[] { "text1", "title", "comment" }, rows.Select(r => (string)r["cell"]["Name"]));
            // The list answers the control as display text, not as a code like the Text value
            // posted elsewhere in these tests.
            Assert.Equal("文本框", (string)rows[0]["cell"]["DoNetControl"]);
            // The Name filter matches part of a name: "comm" finds only "comment".
            Assert.Equal("comment", (string)Api.Rows(Api.Post(ApiPath + "WebFormParamList", "WebFormTypeId=" + formId + "&Name=comm")).Single()["cell"]["Name"]);
            Assert.Equal("text1", (string)Api.Rows(Api.Post(ApiPath + "WebFormParamList", "WebFormTypeId=" + formId + "&Title=" + Api.Enc("字段text"))).Single()["cell"]["Name"]);
            // With rp=1 each page holds one row, so page 2 is the second row of the order above
            // ("title"), while total still counts all 3 fields.
            JObject second = Api.Post(ApiPath + "WebFormParamList", "WebFormTypeId=" + formId + "&page=2&rp=1");
            Assert.Equal(3, (int)second["content"]["total"]);
            Assert.Equal("title", (string)Api.Rows(second).Single()["cell"]["Name"]);
            // The same form id under site 99 returns no rows, so the list is limited to the site
            // in the path.
            Assert.Empty(Api.Rows(Api.Post("/api/manager/99/WebForm_ApiManager/WebFormParamList", "WebFormTypeId=" + formId)));
        }

        [Fact]
        public void AddPreselectsTheFormAndAnswersItsLid()
        {
            long formId = Api.NewForm(Api.Unique("添加字段"));
            // The lid query makes the add page preselect this form in its dropdown.
            Assert.Contains("<option value=\"" + formId + "\" selected=\"selected\">", Api.Page("/manager/1/WebForm_Manager/WebFormParamAdd?lid=" + formId));
            // The log count is read just before the add, so exactly one new entry is expected from
            // it.
            long logs = Api.LogCount();
            JObject added = Api.NewParam(formId, "text2");
            Assert.True((bool)added["success"], (string)added["showMessage"]);
            // content answers a query string carrying the form id.
            Assert.Equal("?lid=" + formId, (string)added["content"]);
            Assert.Equal(logs + 1, Api.LogCount());
        }

        [Fact]
        public void AddRefusesTakenNameRegexWithoutTextAndEmptyTitle()
        {
            long formId = Api.NewForm(Api.Unique("拒绝"));
            // "title" already exists on the form, so the add is refused with 10003;
            // ValidList=Email with nothing else gives 10002.
            Assert.Equal(10003, (int)Api.NewParam(formId, "title")["code"]);
            Assert.Equal(10002, (int)Api.NewParam(formId, "text3", "&ValidList=Email")["code"]);
            Assert.Equal("标题不能留空", (string)Api.Post(ApiPath + "WebFormParamAdd", "WebFormTypeId=" + formId + "&Name=text4&DoNetControl=Text&Pid=1&FormValidType=length")["showMessage"]);
            // Only the two default fields remain, so none of the three refused adds stored a row.
            Assert.Equal(2, Api.Stored<WebFormParam>(m => m.WebFormTypeId == formId).Count);
        }

        [Fact]
        public void EditSavesTheFieldAndTheVisitorCheckFollowsAtOnce()
        {
            long formId = Api.NewForm(Api.Unique("编辑字段"));
            WebFormParam comment = Api.Stored<WebFormParam>(m => m.WebFormTypeId == formId && m.Name == "comment").Single();
            Assert.Contains("value=\"" + comment.OnShow + "\"", Api.Page("/manager/1/WebForm_Manager/WebFormParamEdit?id=" + comment.ID));
            // A visitor post holding only title succeeds here, before comment is made required.
            Assert.True((bool)Api.Post("/api/web/form/" + formId, "title=a")["success"]);

            JObject saved = Api.Post(ApiPath + "WebFormParamEdit", "id=" + comment.ID + "&WebFormTypeId=" + formId + "&Title=" + Api.Enc("内容")
                + "&Name=comment&DoNetControl=TextArea&Pid=5&FormValidType=length&MinLength=1&MaxLength=10&IsRequired=true&OnShow=" + Api.Enc("请写内容"));
            Assert.True((bool)saved["success"], (string)saved["showMessage"]);
            // Right after the edit makes comment required, the same visitor post fails with the
            // new OnShow text. This shows the visitor check reads the saved field at once.
            Assert.Equal("请写内容", (string)Api.Post("/api/web/form/" + formId, "title=a")["showMessage"]);
            Assert.Equal(5, Api.Stored<WebFormParam>(m => m.ID == comment.ID).Single().Pid);
        }

        [Fact]
        public void EditRefusesUnknownOtherSitesOrTakenName()
        {
            long formId = Api.NewForm(Api.Unique("字段归属"));
            WebFormParam comment = Api.Stored<WebFormParam>(m => m.WebFormTypeId == formId && m.Name == "comment").Single();
            string fields = "&WebFormTypeId=" + formId + "&Title=x&DoNetControl=Text&Pid=1&FormValidType=length&Name=";
            // An unknown id gives 2002, and a real id under site 99 gives the same code, so the
            // answer does not tell a missing field from another site's field.
            Assert.Equal(2002, (int)Api.Post(ApiPath + "WebFormParamEdit", "id=987654321" + fields + "text9")["code"]);
            Assert.Equal(2002, (int)Api.Post("/api/manager/99/WebForm_ApiManager/WebFormParamEdit", "id=" + comment.ID + fields + "comment")["code"]);
            // Renaming to a name the form already uses gives 10001 on edit, where add answered
            // 10003.
            Assert.Equal(10001, (int)Api.Post(ApiPath + "WebFormParamEdit", "id=" + comment.ID + fields + "title")["code"]);
            Assert.Contains("未找到该信息", Api.Page("/manager/1/WebForm_Manager/WebFormParamEdit?id=987654321"));
        }

        [Fact]
        public void DeleteRemovesOnlyThisSitesFields()
        {
            long formId = Api.NewForm(Api.Unique("删字段"));
            long[] ids = Api.Stored<WebFormParam>(m => m.WebFormTypeId == formId).Select(m => m.ID).ToArray();
            // An empty id list is refused with 10000 before anything is looked up.
            Assert.Equal(10000, (int)Api.Post(ApiPath + "WebFormParamDelete", "id=")["code"]);
            Assert.False((bool)Api.Post("/api/manager/99/WebForm_ApiManager/WebFormParamDelete", "id=" + ids[0])["success"]);
            // Both fields survive the site 99 delete.
            Assert.Equal(2, Api.Stored<WebFormParam>(m => m.WebFormTypeId == formId).Count);
            // Several ids are sent joined by commas and removed in one call.
            Assert.True((bool)Api.Post(ApiPath + "WebFormParamDelete", "id=" + string.Join(",", ids))["success"]);
            Assert.Empty(Api.Stored<WebFormParam>(m => m.WebFormTypeId == formId));
        }

        [Fact]
        public void CopyDuplicatesTheFields()
        {
            long formId = Api.NewForm(Api.Unique("复制"));
            WebFormParam title = Api.Stored<WebFormParam>(m => m.WebFormTypeId == formId && m.Name == "title").Single();
            Assert.Equal(10000, (int)Api.Post(ApiPath + "WebFormParamCopy", "id=")["code"]);
            Assert.False((bool)Api.Post("/api/manager/99/WebForm_ApiManager/WebFormParamCopy", "id=" + title.ID)["success"]);
            long logs = Api.LogCount();
            Assert.True((bool)Api.Post(ApiPath + "WebFormParamCopy", "id=" + title.ID)["success"]);
            Assert.Equal(logs + 1, Api.LogCount());
            // The copy keeps the same form and Name and differs only by ID, so the form ends up
            // with two fields named "title".
            WebFormParam copy = Api.Stored<WebFormParam>(m => m.WebFormTypeId == formId && m.Name == "title" && m.ID != title.ID).Single();
            Assert.Equal(title.MaxLength, copy.MaxLength);
        }
    }
}
