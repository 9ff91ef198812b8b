using System.Linq;
using Lanravia.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lanravia.WebForm.Tests
{
    /// <summary>
    /// Jobs 1 and 2: a visitor submits an entry and uploads a file.
    /// </summary>
    public class VisitorTests
    {
        [Fact]
        public void SubmittedEntryIsStoredUnreadAndListed()
        {
            long formId = Api.NewForm(Api.Unique("留言"));
            JObject answer = Api.PostJson("/api/web/form/" + formId, new { title = "张三", comment = "你好", lang = "en" });
            Assert.True((bool)answer["success"], (string)answer["showMessage"]);
            Assert.Equal("location", (string)answer["content"]);
            Assert.Equal("谢谢", (string)answer["showMessage"]);
            Assert.Equal("en", (string)answer["lang"]);

            JArray rows = Api.Rows(Api.Post("/api/manager/1/WebForm_ApiManager/WebFormLogList/" + formId, "page=1&title=" + Api.Enc("张三")));
            Assert.Single(rows);
            Assert.Equal("未读", (string)rows[0]["cell"]["IsView"]);
            WebFormLog stored = Api.Stored<WebFormLog>(m => m.WebFormTypeId == formId).Single();
            Assert.Equal("你好", stored.comment);
            Assert.Equal("127.0.0.1", stored.addIp);
        }
    }
}
