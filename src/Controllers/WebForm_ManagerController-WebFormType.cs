/*
 * Renders the admin pages for a site's form definitions: a grid list, an edit form for an existing
 * record and a blank add form. Every action first resolves the site from cache by webId and
 * returns a 404 when Check404 rejects it. A page model is then filled with markup from
 * SystemUIHelper and a header script block. The edit and add forms post to actions of
 * WebForm_ApiManager, and pages are rendered through the shared Manager List or Add views.
 */
using Lanravia.BLL;
using Lanravia.BLL.Form;
using Lanravia.Enum;
using System;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace Lanravia.Controllers
{
    /// <summary>
    /// 表单管理后台
    /// </summary>
    public partial class WebForm_ManagerController : Models.ManagerDefaultController
    {
        #region 表单信息设置
        /// <summary>
        /// 表单信息设置
        /// </summary>
        /// <param name="webId">网站管理id</param>
        /// <returns></returns>
        [HttpGet, Models.PageAdminValidate("WebFormTypeList", true, false), Description("表单信息设置")]
        public ActionResult WebFormTypeList(long webId)
        {
            // The site is loaded first because its language and translation settings drive the
            // grid text below.
            var model = WebInfoManager.GetModelbyCacheId(webId);
            //是否存在
            if (!WebInfoManager.Check404(model))
            {
                return new HttpNotFoundResult();
            }
            var pagemodel = new ListModel(model, "表单信息设置");
            // ToHtml returns a pair: Value is the grid markup placed into the page content, and
            // Key is the list of scripts that markup needs.
            var pageHtml = SystemUIHelper.ToHtml(WebFormTypeManager.GetGrid()
                .SetLanguage(model.Language, model.ListSearchTranslate, model.ListButtonTranslate,
                    model.ListGridTranslate, model.AlertTranslate));
            pagemodel.Content = new HtmlString(pageHtml.Value);

            //运行的顶部脚本
            var pagesb = new StringBuilder();
            // The iframe script for the system "main" url is appended before the grid's scripts,
            // so it comes first in the header block.
            pagesb.Append(ScriptHelper.GetInIframeScript(pagemodel.GetSysUrl("main")));
            // The grid's own scripts are merged into the common required list with
            // Lanravia_AddRangeOrCover, giving one script-path block.
            pagesb.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(pageHtml.Key)));
            pagemodel.ScriptCss = new HtmlString(pagesb.ToString());
            return View("~/Views/Manager/List.cshtml", pagemodel);
        }

        #region 表单信息配置
        /// <summary>
        /// 表单信息配置
        /// </summary>
        /// <param name="webId">网站管理Id</param>
        /// <returns></returns>
        [HttpGet, Models.PageAdminValidate("WebFormTypeEdit", true, false), Description("表单信息配置")]
        public ActionResult WebFormTypeEdit(long webId)
        {
            var model = WebInfoManager.GetModelbyCacheId(webId);
            //是否存在
            if (!WebInfoManager.Check404(model))
            {
                return new HttpNotFoundResult();
            }
            var pagemodel = new AddModel(model, "表单信息配置");
            //运行的顶部脚本
            var pagesb = new StringBuilder();
            pagesb.Append(ScriptHelper.GetInIframeScript(pagemodel.GetSysUrl("main")));
            // The record id comes from the request value "id". It is shown only when its WebInfoId
            // equals the real data site id for webId, so a record from another site goes to the
            // not-found branch, the same as a missing id.
            var info = WebFormTypeManager.GetModelbyId(GetHelper.GetLong("id"));
            if (info != null && info.WebInfoId== WebInfoManager.GetRealDataWebId(webId))
            {
                var pageHtml = SystemUIHelper.ToSetHtml(
                    WebFormTypeManager.GetFormValidator(webId, "1", false)
                    .SetPostFormValidator("WebForm_ApiManager", "WebFormTypeEdit", "", "", "", false, "")
                    .SetLanguage(model.Language, model.AddEditTranslate), info);
                //添加内容
                pagemodel.FormItemList = new HtmlString(pageHtml.Value);
                pagesb.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(pageHtml.Key)));
            }
            else
            {
                //找不到回传表单
                info = new WebFormType();
                // With no usable record, a blank WebFormType still renders the form, so the page
                // layout stays intact.
                var pageHtml = SystemUIHelper.ToSetHtml(
                    WebFormTypeManager.GetFormValidator(webId, "1", false)
                    .SetPostFormValidator("WebForm_ApiManager", "WebFormTypeEdit", "", "", "", false, "")
                    .SetLanguage(model.Language, model.AddEditTranslate), info);
                //添加内容
                pagemodel.FormItemList = new HtmlString(pageHtml.Value);
                pagesb.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(pageHtml.Key)));
                // The alert script is appended after the form scripts, so the user is told the
                // record was not found.
                pagesb.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            pagemodel.ScriptCss = new HtmlString(pagesb.ToString());
            return View("~/Views/Manager/Add.cshtml", pagemodel);
        }
        #endregion

        #region 添加表单信息
        /// <summary>
        /// 添加表单信息
        /// </summary>
        /// <param name="webId">网站管理Id</param>
        /// <returns></returns>
        [HttpGet, Models.PageAdminValidate("WebFormTypeAdd", true, false), Description("添加表单信息")]
        public ActionResult WebFormTypeAdd(long webId)
        {
            var model = WebInfoManager.GetModelbyCacheId(webId);
            //是否存在
            if (!WebInfoManager.Check404(model))
            {
                return new HttpNotFoundResult();
            }
            var pagemodel = new AddModel(model, "添加表单信息");
            //运行的顶部脚本
            var pagesb = new StringBuilder();
            pagesb.Append(ScriptHelper.GetInIframeScript(pagemodel.GetSysUrl("main")));
            var info = new WebFormType();
            // The form is built from a blank WebFormType, with true as the third GetFormValidator
            // argument where edit passes false, and it posts to WebFormTypeAdd instead of
            // WebFormTypeEdit.
            var pageHtml = SystemUIHelper.ToSetHtml(WebFormTypeManager.GetFormValidator(webId, "1", true)
                    .SetPostFormValidator("WebForm_ApiManager", "WebFormTypeAdd", "", "", "", false, "")
                    .SetLanguage(model.Language, model.AddEditTranslate), info);
            //添加内容
            pagemodel.FormItemList = new HtmlString(pageHtml.Value);
            pagesb.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(pageHtml.Key)));
            pagemodel.ScriptCss = new HtmlString(pagesb.ToString());
            return View("~/Views/Manager/Add.cshtml", pagemodel);
        }
        #endregion
        #endregion
    }
}
