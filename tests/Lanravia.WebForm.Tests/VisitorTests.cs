/*
 * Drives the public form endpoints as a visitor would: entries posted to /api/web/form/{id} as
 * JSON or form fields, and files posted to /api/web/FormFile. Each entry test makes its own form
 * through Api.NewForm. It then checks the JSON answer, the rows stored in WebFormLog and, where
 * relevant, the back-office list.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Lanravia.Enum;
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
            // The lang value sent comes back in the answer's lang field, and the success text is
            // the Success value that NewForm sets.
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
            // This address holds when the test runs on the server's own machine, as with the
            // default BaseUrl.
            Assert.Equal("127.0.0.1", stored.addIp);
        }

        [Fact]
        public void UnknownOrClosedFormIsRefused()
        {
            long closed = Api.NewForm(Api.Unique("关闭"), true, "&Status=false");
            // 987654321 is an id no form is expected to have, so a closed form and a missing one
            // must both give code 1000.
            foreach (long formId in new[] { closed, 987654321L })
            {
                JObject answer = Api.Post("/api/web/form/" + formId, "title=a");
                Assert.False((bool)answer["success"]);
                Assert.Equal(1000, (int)answer["code"]);
            }
            Assert.Empty(Api.Stored<WebFormLog>(m => m.WebFormTypeId == closed));
        }

        [Fact]
        public void FieldChecksRefuseTheEntryWithTheFieldsMessage()
        {
            long formId = Api.NewForm(Api.Unique("校验"));
            Assert.True((bool)Api.NewParam(formId, "text1", "&ValidList=Email&ValidError=" + Api.Enc("邮箱格式不正确"))["success"]);

            // Each refused post stops at one field's message: a missing title, a 51-character
            // title, then a bad text1 address with a valid title.
            Assert.Equal("请输入联系人", (string)Api.Post("/api/web/form/" + formId, "comment=x")["showMessage"]);
            Assert.Equal("联系人请输入50字符以内", (string)Api.Post("/api/web/form/" + formId, "title=" + new string('a', 51))["showMessage"]);
            Assert.Equal("邮箱格式不正确", (string)Api.Post("/api/web/form/" + formId, "title=a&text1=not-a-mail")["showMessage"]);
            Assert.Empty(Api.Stored<WebFormLog>(m => m.WebFormTypeId == formId));

            // %40 is the encoded @, so text1 is a valid address and the entry is accepted.
            Assert.True((bool)Api.Post("/api/web/form/" + formId, "title=a&text1=a%40example.com")["success"]);
        }

        [Fact]
        public void NotificationMailOutcomeIsRecorded()
        {
            string address = Api.Unique("to") + "@example.com";
            // Blank lines around the one address in the Email value must not stop the mail from
            // being sent.
            long mailed = Api.NewForm(Api.Unique("通知"), true, "&Status=true&IsSendEmail=true&Email=" + Api.Enc("\n" + address + "\n"));
            long silent = Api.NewForm(Api.Unique("不通知"));
            // An Email value that is not an address still lets the entry be stored; only its
            // SendEmailStatus and EmailMsg record the failure.
            long broken = Api.NewForm(Api.Unique("错误地址"), true, "&Status=true&IsSendEmail=true&Email=" + Api.Enc("not an address"));
            foreach (long formId in new[] { mailed, silent, broken })
            {
                Assert.True((bool)Api.Post("/api/web/form/" + formId, "title=" + Api.Enc("王五"))["success"]);
            }

            Assert.Equal(SendEmailStatus.发送成功, Api.Stored<WebFormLog>(m => m.WebFormTypeId == mailed).Single().SendEmailStatus);
            Assert.Equal(SendEmailStatus.未发送, Api.Stored<WebFormLog>(m => m.WebFormTypeId == silent).Single().SendEmailStatus);
            WebFormLog failed = Api.Stored<WebFormLog>(m => m.WebFormTypeId == broken).Single();
            Assert.Equal(SendEmailStatus.发送失败, failed.SendEmailStatus);
            Assert.NotEmpty(failed.EmailMsg);
            string mailLog = Environment.GetEnvironmentVariable("LANRAVIA_MAIL_LOG");
            // The mail itself is checked only when LANRAVIA_MAIL_LOG names a file the server
            // writes sent mail to.
            if (mailLog != null)
            {
                Assert.Contains("To: " + address, File.ReadAllText(mailLog));
            }
        }

        [Fact]
        public void UploadedFileIsServedBack()
        {
            byte[] bytes = Encoding.UTF8.GetBytes("上传的内容 " + Guid.NewGuid());
            JObject answer = Api.Send("/api/web/FormFile", Upload("Filedata", "note.txt", bytes));
            Assert.True((bool)answer["success"], (string)answer["showMessage"]);
            // content holds the path of the stored file, and fetching it must return the uploaded
            // bytes unchanged.
            Assert.Equal(bytes, Api.Get((string)answer["content"]).Content.ReadAsByteArrayAsync().Result);
        }

        [Fact]
        public void UploadWithoutFileOrOfCodeIsRefused()
        {
            // The first upload uses the field name file instead of Filedata, and the second has an
            // .aspx name; both must fail.
            Assert.False((bool)Api.Send("/api/web/FormFile", Upload("file", "note.txt", new byte[] { 1 }))["success"]);
            Assert.False((bool)Api.Send("/api/web/FormFile", Upload("Filedata", "page.aspx", new byte[] { 1 }))["success"]);
        }

        private static MultipartFormDataContent Upload(string name, string fileName, byte[] bytes)
        {
            return new MultipartFormDataContent { { new ByteArrayContent(bytes), name, fileName } };
        }
    }
}
