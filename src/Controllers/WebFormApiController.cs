/*
 * Public endpoints for site visitors: one stores a form submission, but only after checking that
 * the form type exists and is enabled. The other passes the file posted in the "Filedata" field to
 * WebFormLogManager.UploadFormFile. Both return a localized ResultModel.
 */
using System.Linq.Expressions;
using System.Web;
using Lanravia.Models;
using Lanravia.BLL;
using Lanravia;
using System.ComponentModel;
using System.Web.Http;
using System.Web.Security;
namespace Lanravia.Controllers
{
    public class WebFormApiController : MyApiController
    {
      

     

        #region 前台表单操作

        [HttpPost]
        [Description("提交表单")]
        [Route("api/web/form/{webInfoChannelTypeId:long}")]
        public ResultModel WebFormLogAdd(long webInfoChannelTypeId, [FromBody]WebFormLog model)
        {
            ResultModel rss = new ResultModel("WebFormLogAdd", 0, false);

            // A missing or disabled form returns code 1000 without calling Insert. Otherwise the
            // submission is stored under the form's own WebInfoId, not under a site id taken from
            // the route.
            WebFormType form = WebFormTypeManager.GetModelbyCacheId(webInfoChannelTypeId);
            if (form == null || form.Status == false)
            {
                //不存在
                rss.Set(false, 1000, "未找到该表单信息！", null);
            }
            else
            {
                rss = WebFormLogManager.Insert(model, form.WebInfoId, webInfoChannelTypeId);

                if (rss.success) {
                    rss.content = "location";
                }
            }
            // The result is localized with the language carried in the posted model.
            return rss.Set(model.lang);
        }

        [HttpPost]
        [Route("api/web/FormFile")]
        [Description("上传文件")]
        public ResultModel UserFile() {
            // The file is read from the current request's Files collection rather than from a
            // bound parameter, so a request without a "Filedata" field passes null on.
            HttpPostedFile file = System.Web.HttpContext.Current.Request.Files["Filedata"];
            return WebFormLogManager.UploadFormFile(file).SetCurrentPostLang();

        }
        #endregion


    }
}
