/*
 * Checks WebFormCopyWebInfo.Copy by creating a form on site 1 and copying site 1 into a Data-type
 * site and a None-type site. It then reads both results from the database and from the list API.
 */
using System.Linq;
using Lanravia.Enum;
using Lanravia.MySystemData;
using Xunit;

namespace Lanravia.WebForm.Tests
{
    /// <summary>
    /// Job 15: the site copy of the wider program carries a site's forms and fields.
    /// </summary>
    public class SiteCopyTests
    {
        internal static WebInfo NewSite(CopyWebType copyWebType, long copyWebInfoId = 0)
        {
            WebInfo site = new WebInfo { Title = Api.Unique("站点"), Status = true, CopyWebType = copyWebType, CopyWebInfoId = copyWebInfoId };
            // Inserted straight through the data layer rather than an API; the test later uses
            // site.ID as the new site's id.
            Assert.True(MySystemDataServiceBase<WebInfo>.WriteContext.InsertEntity(site));
            return site;
        }

        [Fact]
        public void DataCopiesGetTheFormsAndFieldsPlainSitesNothing()
        {
            string title = Api.Unique("复制站点");
            long formId = Api.NewForm(title);
            WebInfo source = Api.Stored<WebInfo>(m => m.ID == 1).Single();
            WebInfo data = NewSite(CopyWebType.Data);
            WebInfo plain = NewSite(CopyWebType.None);

            new WebFormCopyWebInfo().Copy(data, source);
            new WebFormCopyWebInfo().Copy(plain, source);

            WebFormType copy = Api.Stored<WebFormType>(m => m.WebInfoId == data.ID && m.Title == title).Single();
            Assert.NotEqual(formId, copy.ID);
            // NewForm passes IsAppend=true, so the source form has the two fields comment and
            // title. The copy gets fields of its own with the same names, while the source keeps
            // its two.
            Assert.Equal(new[] { "comment", "title" }, Api.Stored<WebFormParam>(m => m.WebFormTypeId == copy.ID).Select(m => m.Name).OrderBy(n => n));
            Assert.Equal(2, Api.Stored<WebFormParam>(m => m.WebFormTypeId == formId).Count);
            Assert.Empty(Api.Stored<WebFormType>(m => m.WebInfoId == plain.ID));
            Assert.Contains(copy.ID, Api.Ids(Api.Post("/api/manager/" + data.ID + "/WebForm_ApiManager/WebFormTypeList", "Name=")));
        }
    }
}
