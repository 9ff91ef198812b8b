/*
 * Renders the admin pages for submitted form records and for form parameters. Every action
 * resolves the site from cache by webId and returns a 404 when Check404 rejects it, then fills a
 * List or Add page model with SystemUIHelper markup. The header scripts are built in a fixed
 * order: the iframe script, then the required scripts merged with the page's own, then a not-found
 * alert when one is needed. Opening an unviewed record marks it viewed. Parameter edit and add
 * forms post to actions of WebForm_ApiManager.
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
        #region 表单记录管理列表
        /// <summary>
        /// 表单记录管理列表
        /// </summary>
        /// <param name="webId">网站管理id</param>
        /// <param name="webInfoChannelTypeId">栏目类别Id</param>
        /// <returns></returns>
        [HttpGet, Models.PageAdminValidate("WebFormLogList", true, true), Description("表单记录管理列表")]
        public ActionResult WebFormLogList(long webId, long webInfoChannelTypeId = 0)
        {
            var model = WebInfoManager.GetModelbyCacheId(webId);
            //是否存在
            if (!WebInfoManager.Check404(model))
            {
                return new HttpNotFoundResult();
            }
            var pagemodel = new ListModel(model, "表单记录管理列表");
            // webInfoChannelTypeId defaults to 0 when the request leaves it out. It is passed
            // straight to the grid together with webId.
            var pageHtml = SystemUIHelper.ToHtml(WebFormLogManager.GetGrid(webId, webInfoChannelTypeId)
                .SetLanguage(model.Language, model.ListSearchTranslate, model.ListButtonTranslate,
                    model.ListGridTranslate, model.AlertTranslate));
            pagemodel.Content = new HtmlString(pageHtml.Value);

            //运行的顶部脚本
            var pagesb = new StringBuilder();
            pagesb.Append(ScriptHelper.GetInIframeScript(pagemodel.GetSysUrl("main")));
            // The grid's own scripts from the pair's Key are merged into the common required list
            // and emitted as one script-path block.
            pagesb.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(pageHtml.Key)));
            pagemodel.ScriptCss = new HtmlString(pagesb.ToString());
            return View("~/Views/Manager/List.cshtml", pagemodel);
        }
        #endregion

        #region 查看表单记录管理
        /// <summary>
        /// 查看表单记录管理
        /// </summary>
        /// <param name="webId">网站管理id</param>
        /// <param name="webInfoChannelTypeId">栏目类别Id</param>
        /// <returns></returns>
        [HttpGet, Models.PageAdminValidate("WebFormLogView", true, true), Description("查看表单记录管理")]
        public ActionResult WebFormLogView(long webId, long webInfoChannelTypeId = 0)
        {
            var model = WebInfoManager.GetModelbyCacheId(webId);
            //是否存在
            if (!WebInfoManager.Check404(model))
            {
                return new HttpNotFoundResult();
            }
            var pagemodel = new AddModel(model, "查看表单记录管理");
            //运行的顶部脚本
            var pagesb = new StringBuilder();
            pagesb.Append(ScriptHelper.GetInIframeScript(pagemodel.GetSysUrl("main")));
            var id = GetHelper.GetLong("id");
            // The lookup takes both webId and the "id" request value, so the record is resolved
            // within the current site.
            var info = WebFormLogManager.GetModelbyId(webId, id);
            if (info != null)
            {
                //判断查看状态
                if (!info.IsView)
                {
                    WebFormLogManager.ViewbyId(webId, webInfoChannelTypeId, info.ID);
                }
                // ToViewHtml renders the record read-only. The view validator is built from webId,
                // the channel type id and "1", the same arguments as in the fallback branch.
                var pageHtml = SystemUIHelper.ToViewHtml(WebFormLogManager.GetViewFormValidator(webId, webInfoChannelTypeId, "1"), info);
                //添加内容
                pagemodel.FormItemList = new HtmlString(pageHtml.Value);
                pagesb.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(pageHtml.Key)));
            }
            else
            {
                //找不到回传表单
                info = new Models.WebFormLog();
                // The fallback renders a blank WebFormLog with the same view validator, so the
                // page still lays out before the not-found alert shows.
                var pageHtml = SystemUIHelper.ToViewHtml(WebFormLogManager.GetViewFormValidator(webId, webInfoChannelTypeId, "1"), info);
                //添加内容
                pagemodel.FormItemList = new HtmlString(pageHtml.Value);
                pagesb.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(pageHtml.Key)));
                // The alert is appended last, after the form scripts, and only in the not-found
                // case.
                pagesb.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            pagemodel.ScriptCss = new HtmlString(pagesb.ToString());
            return View("~/Views/Manager/Add.cshtml", pagemodel);
        }
        #endregion


        #region 表单参数设置
        /// <summary>
        /// 表单参数设置
        /// </summary>
        /// <param name="webId">网站管理id</param>
        /// <returns></returns>
        [HttpGet, Models.PageAdminValidate("WebFormParamList", true, false), Description("表单参数设置")]
        public ActionResult WebFormParamList(long webId)
        {
            var model = WebInfoManager.GetModelbyCacheId(webId);
            //是否存在
            if (!WebInfoManager.Check404(model))
            {
                return new HttpNotFoundResult();
            }
            var pagemodel = new ListModel(model, "表单参数设置");
            // The parameter grid is built per webId only; unlike the record list it takes no
            // channel type.
            var pageHtml = SystemUIHelper.ToHtml(WebFormParamManager.GetGrid(webId)
                .SetLanguage(model.Language, model.ListSearchTranslate, model.ListButtonTranslate,
                    model.ListGridTranslate, model.AlertTranslate));
            pagemodel.Content = new HtmlString(pageHtml.Value);

            //运行的顶部脚本
            var pagesb = new StringBuilder();
            pagesb.Append(ScriptHelper.GetInIframeScript(pagemodel.GetSysUrl("main")));
            pagesb.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(pageHtml.Key)));
            pagemodel.ScriptCss = new HtmlString(pagesb.ToString());
            return View("~/Views/Manager/List.cshtml", pagemodel);
        }

        #region 表单参数配置
        /// <summary>
        /// 表单参数配置
        /// </summary>
        /// <param name="webId">网站管理Id</param>
        /// <returns></returns>
        [HttpGet, Models.PageAdminValidate("WebFormParamEdit", true, false), Description("表单参数配置")]
        public ActionResult WebFormParamEdit(long webId)
        {
            var model = WebInfoManager.GetModelbyCacheId(webId);
            //是否存在
            if (!WebInfoManager.Check404(model))
            {
                return new HttpNotFoundResult();
            }
            var pagemodel = new AddModel(model, "表单参数配置");
            //运行的顶部脚本
            var pagesb = new StringBuilder();
            pagesb.Append(ScriptHelper.GetInIframeScript(pagemodel.GetSysUrl("main")));
            // The site check is part of the lookup here: the real data site id is passed with the
            // request "id", so a parameter from another site returns null and reaches the
            // not-found branch.
            var info = WebFormParamManager.GetModelbyId(
                    GetHelper.GetLong("id"),
                    WebInfoManager.GetRealDataWebId(webId));
            if (info != null)
            {
                var pageHtml = SystemUIHelper.ToSetHtml(
                    WebFormParamManager.GetFormValidator(webId, "1")
                    .SetPostFormValidator("WebForm_ApiManager", "WebFormParamEdit", "", "", "", false, "")
                    .SetLanguage(model.Language, model.AddEditTranslate), info);
                //添加内容
                pagemodel.FormItemList = new HtmlString(pageHtml.Value);
                pagesb.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(pageHtml.Key)));
            }
            else
            {
                //找不到回传表单
                info = new WebFormParam();
                // With no match, a blank WebFormParam fills the same form so the alert can show
                // over a complete page.
                var pageHtml = SystemUIHelper.ToSetHtml(
                    WebFormParamManager.GetFormValidator(webId, "1")
                    .SetPostFormValidator("WebForm_ApiManager", "WebFormParamEdit", "", "", "", false, "")
                    .SetLanguage(model.Language, model.AddEditTranslate), info);
                //添加内容
                pagemodel.FormItemList = new HtmlString(pageHtml.Value);
                pagesb.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(pageHtml.Key)));
                pagesb.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            pagemodel.ScriptCss = new HtmlString(pagesb.ToString());
            return View("~/Views/Manager/Add.cshtml", pagemodel);
        }
        #endregion

        #region 添加表单参数
        /// <summary>
        /// 添加表单参数
        /// </summary>
        /// <param name="webId">网站管理Id</param>
        /// <returns></returns>
        [HttpGet, Models.PageAdminValidate("WebFormParamAdd", true, false), Description("添加表单参数")]
        public ActionResult WebFormParamAdd(long webId)
        {
            var model = WebInfoManager.GetModelbyCacheId(webId);
            //是否存在
            if (!WebInfoManager.Check404(model))
            {
                return new HttpNotFoundResult();
            }
            var pagemodel = new AddModel(model, "添加表单参数");
            //运行的顶部脚本
            var pagesb = new StringBuilder();
            pagesb.Append(ScriptHelper.GetInIframeScript(pagemodel.GetSysUrl("main")));
            var info = new WebFormParam();
            // The new parameter's WebFormTypeId is preset from the request value "lid", which ties
            // the added parameter to a form type before the form is rendered.
            info.WebFormTypeId = GetHelper.GetLong("lid");
            // The same validator as edit is used, but the form posts to WebFormParamAdd, and no
            // not-found alert applies because the record is always new.
            var pageHtml = SystemUIHelper.ToSetHtml(WebFormParamManager.GetFormValidator(webId, "1")
                    .SetPostFormValidator("WebForm_ApiManager", "WebFormParamAdd", "", "", "", false, "")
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
