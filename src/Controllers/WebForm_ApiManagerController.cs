/*
 * Admin endpoints that manage three things per site: submitted form records, the parameters of
 * each form, and the forms themselves. Every action is gated by ApiAdminValidateAttribute with a
 * permission name. The list actions and form creation translate the route webId through
 * WebInfoManager.GetRealDataWebId, so queries and new forms use the site whose data is really
 * stored. List actions read page and rp from the post, build a filter by ANDing optional
 * conditions onto MyExtensions.True, and wrap the rows with a grid definition through
 * SystemUIHelper.ToResultJson. Write actions call the matching manager, log the outcome through
 * PermissionsLogManager whether it succeeds or fails, and localize the result with
 * SetCurrentPostLang.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    /// <summary>
    /// The controller keeps no state of its own. Each action starts from a ResultModel holding its
    /// action name, code 0 and success false, then replaces or sets it from input checks or from
    /// the manager's result.
    /// </summary>
    public class WebForm_ApiManagerController : MyApiController
    {

        #region 表单记录接口操作
        /// <summary>
        /// The route ids alone fix which site and form are searched; the body model only adds
        /// optional filters.
        /// </summary>
        [HttpPost]
        [ApiAdminValidateAttribute("WebFormLogList", true)]
        [Description("获取表单记录列表")]
        public ResultModel WebFormLogList(long webId, long webInfoChannelTypeId, [FromBody]GetWebFormLogListModel model)
        {

            ResultModel rss = new ResultModel("WebFormLogList", 0, false);
            // page defaults to 1 and is raised to 1 when lower. rp defaults to 23 when absent, but
            // any value below 1 or above 2000 becomes 20: rp=0 or rp=5000 gives 20, while rp=100
            // is kept.
            int page = PostHelper.GetInt("page", 1);
            int reqs = PostHelper.GetInt("rp", 23);
            if (page < 1) page = 1;
            if (reqs < 1 || reqs > 2000) reqs = 20;
            long total = 0;
            // Starting from an always-true predicate lets each filter below be ANDed on only when
            // supplied; with none supplied, only the site and form scope applies.
            Expression<Func<WebFormLog, bool>> where = MyExtensions.True<WebFormLog>();
            // A non-blank title matches a record if any of title, text1 through text8 or comment
            // contains it, so one search box covers every text field.
            if (!string.IsNullOrWhiteSpace(model.title))
                where = where.And(li => li.title.Contains(model.title) || li.text1.Contains(model.title) || li.text2.Contains(model.title) || li.text3.Contains(model.title) || li.text4.Contains(model.title) || li.text5.Contains(model.title) || li.text6.Contains(model.title) || li.text7.Contains(model.title) || li.text8.Contains(model.title) || li.comment.Contains(model.title));
            if (model.IsView != null)
                where = where.And(li => li.IsView == model.IsView);
            // Both time bounds are inclusive and independent, so MinTime alone returns every
            // record added at or after that time.
            if (model.MinTime != null)
                where = where.And(li => li.addTime >= model.MinTime);
            if (model.MaxTime != null)
                where = where.And(li => li.addTime <= model.MaxTime);
            //关联查询
            long realId = WebInfoManager.GetRealDataWebId(webId);
            where = where.And(li => li.WebFormType.WebInfoId == realId && li.WebFormTypeId == webInfoChannelTypeId);


            // Records must be of the route's form and belong to a form whose WebInfoId is the
            // resolved data site, so a site id paired with another site's form id yields no rows.
            // The call returns one page of reqs rows ordered by addTime then ID, each flagged
            // true, and writes the full match count to total.
            IList<WebFormLog> result = WebFormLogManager.GetAllList(reqs, page, out total, new Dictionary<Expression<Func<WebFormLog, object>>, bool> { { m => m.addTime, true }, { m => m.ID, true } }, where);

            // GetGrid takes both the site and the form id, and ToResultJson combines that grid
            // with page, total and the rows into the returned content.
            rss.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(WebFormLogManager.GetGrid(webId, webInfoChannelTypeId), page, total, result));
            return rss.SetCurrentPostLang();
        }

        [HttpPost]
        [ApiAdminValidateAttribute("WebFormLogDelete", true)]
        [Description("删除表单记录")]
        public ResultModel WebFormLogDelete(long webId, long webInfoChannelTypeId)
        {
            ResultModel rss = new ResultModel("WebFormLogDeleteAPI", 0, false);
            // The signed-in admin is fetched first because each log entry below records its ID,
            // UserName and Name.
            var adminAuthorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Ids come from the posted id field split on commas. A null or empty list stops with
            // code 10000 before any delete or log entry.
            var models = PostHelper.GetLongList("id", ',');
            if (models == null || models.Count == 0)
                rss.Set(false, 10000, "请选择要操作的信息", null);
            else {
                string logTitle = "删除表单记录[ID:" + JsonHelper.ToJsonString(models) + "]资料";
                // Deletion is scoped by the route site and the form id. Note the argument order:
                // ids come last here but first in the parameter and form DeleteList calls.
                rss = WebFormLogManager.DeleteList(webId, webInfoChannelTypeId, models);
                if (rss.success) {
                    // The id list is logged with the message. On success content is blanked; on
                    // failure the manager's showMessage is appended to the log text instead.
                    PermissionsLogManager.Insert(PermissionsLogType.WebFormLogLogType.WebFormLogList, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, "成功" + logTitle, models);
                    rss.content = "";
                }
                else
                    PermissionsLogManager.Insert(PermissionsLogType.WebFormLogLogType.WebFormLogList, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, logTitle + "失败:" + rss.showMessage, models);
            }
            return rss.SetCurrentPostLang();
        }

        /// <summary>
        /// 获取表单记录列表列表参数模型
        /// </summary>
        public class GetWebFormLogListModel
        {
            /// <summary>
            /// 记录标题
            /// </summary>
            public string title { get; set; }
            /// <summary>
            /// 是否审核通过
            /// </summary>
            public bool? IsView { get; set; }
            /// <summary>
            /// 最小时间
            /// </summary>
            public DateTime? MinTime { get; set; }
            /// <summary>
            /// 最大时间
            /// </summary>
            public DateTime? MaxTime { get; set; }
            /// <summary>
            /// 是否导出
            /// </summary>
            public bool? excel { get; set; }

        }
        #endregion


        #region 表单参数接口操作
        /// <summary>
        /// Unlike the record list, the form id is optional and comes from the body: a WebFormTypeId
        /// of 0 or less lists the parameters of every form on the resolved site.
        /// </summary>
        [HttpPost]
        [ApiAdminValidateAttribute("WebFormParamList", false)]
        [Description("获取表单参数列表")]
        public ResultModel WebFormParamList(long webId, [FromBody]GetWebFormParamListModel model)
        {

            ResultModel rss = new ResultModel("WebFormParamList", 0, false);
            // Same paging rules as the record list: page below 1 becomes 1, and rp outside 1..2000
            // becomes 20.
            int page = PostHelper.GetInt("page", 1);
            int reqs = PostHelper.GetInt("rp", 23);
            if (page < 1) page = 1;
            if (reqs < 1 || reqs > 2000) reqs = 20;
            long total = 0;
            Expression<Func<WebFormParam, bool>> where = MyExtensions.True<WebFormParam>();

            long realId = WebInfoManager.GetRealDataWebId(webId);

            where = where.And(li => li.WebFormType.WebInfoId == realId);
            if (model.WebFormTypeId > 0)
                where = where.And(li => li.WebFormTypeId == model.WebFormTypeId);
            if (!String.IsNullOrWhiteSpace(model.Title))
                where = where.And(li => li.Title.Contains(model.Title));
            if (!String.IsNullOrWhiteSpace(model.Name))
                where = where.And(li => li.Name.Contains(model.Name));
            // Parameters are ordered by WebFormTypeId then Pid, both flagged false, so the
            // parameters of one form stay together in the page.
            IList<WebFormParam> result = WebFormParamManager.GetAllList(reqs, page, out total, new Dictionary<Expression<Func<WebFormParam, object>>, bool> { { m => m.WebFormTypeId, false }, { m => m.Pid, false } }, where);

            // This grid depends only on the site, because rows of several forms can appear
            // together.
            rss.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson<WebFormParam>(WebFormParamManager.GetGrid(webId), page, total, result));
            return rss.SetCurrentPostLang();
        }

        [HttpPost]
        [ApiAdminValidateAttribute("WebFormParamEdit", false)]
        [Description("编辑表单参数信息")]
        public ResultModel WebFormParamEdit(long webId)
        {
            ResultModel rss = new ResultModel("WebFormParamEditAPI", 0, false);
            var adminAuthorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            WebFormParam model = new WebFormParam();
            // id defaults to 0 when not posted. It is set before the log title is built, so the
            // title shows it even when Update fails.
            model.ID = PostHelper.GetLong("id", 0);
            string logTitle = "修改表单参数信息[ID:" + model.ID + "]";
            // The other fields are filled from the post using the validator array GetFormValidator
            // returns for this site with mode "1".
            model.GetPostValue(WebFormParamManager.GetFormValidator(webId, "1").formValidatorArray);
            rss = WebFormParamManager.Update(model, webId);
            if (rss.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebFormParamLogType.WebFormParam, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, "成功" + logTitle);
                rss.content = "location";
            }
            else
                PermissionsLogManager.Insert(PermissionsLogType.WebFormParamLogType.WebFormParam, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, logTitle + "失败:" + rss.showMessage);
            return rss.SetCurrentPostLang();
        }

        [HttpPost]
        [ApiAdminValidateAttribute("WebFormParamAdd", false)]
        [Description("添加表单参数信息")]
        public ResultModel WebFormParamAdd(long webId)
        {
            ResultModel rss = new ResultModel("WebFormParamAddAPI", 0, false);
            var adminAuthorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // No id is read, so the new model keeps its default ID. The log title is built after
            // GetPostValue so that it carries the posted Name.
            WebFormParam model = new WebFormParam();

            model.GetPostValue(WebFormParamManager.GetFormValidator(webId, "1").formValidatorArray);


            string logTitle = "添加表单参数信息[" + model.Name + "]";
            rss = WebFormParamManager.Insert(model, webId);
            if (rss.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebFormParamLogType.WebFormParam, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, "成功" + logTitle);
                // On success, content points at the parameter's form: for example, WebFormTypeId
                // 42 gives "?lid=42".
                rss.content = "?lid=" + model.WebFormTypeId;
            }
            else
                PermissionsLogManager.Insert(PermissionsLogType.WebFormParamLogType.WebFormParam, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, logTitle + "失败:" + rss.showMessage);
            return rss.SetCurrentPostLang();
        }

        [HttpPost]
        [ApiAdminValidateAttribute("WebFormParamDelete", false)]
        [Description("删除表单参数信息")]
        public ResultModel WebFormParamDelete(long webId)
        {
            ResultModel rss = new ResultModel("WebFormParamDeleteAPI", 0, false);
            var adminAuthorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Same id parsing as the other deletes: an empty or missing list returns code 10000
            // without calling DeleteList.
            var models = PostHelper.GetLongList("id", ',');
            if (models == null || models.Count == 0)
                rss.Set(false, 10000, "请选择要操作的信息", null);
            else {
                string logTitle = "删除表单参数参数信息[ID:" + JsonHelper.ToJsonString(models) + "]资料";
                rss = WebFormParamManager.DeleteList(models, webId);
                if (rss.success) {
                    PermissionsLogManager.Insert(PermissionsLogType.WebFormParamLogType.WebFormParam, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, "成功" + logTitle);
                    rss.content = "";
                }
                else
                    PermissionsLogManager.Insert(PermissionsLogType.WebFormParamLogType.WebFormParam, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, logTitle + "失败:" + rss.showMessage);
            }
            return rss.SetCurrentPostLang();
        }

        /// <summary>
        /// Copy is gated by the WebFormParamAdd permission name, so it needs the same right as
        /// adding a parameter. Both outcomes are logged under the parameter log type.
        /// </summary>
        [HttpPost]
        [ApiAdminValidateAttribute("WebFormParamAdd", false)]
        [Description("复制栏目参数")]
        public ResultModel WebFormParamCopy(long webId)
        {
            ResultModel rss = new ResultModel("WebFormParamCopyAPI", 0, false);
            var adminAuthorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // The ids are parameter ids, and CopyList receives them with the route webId.
            var models = PostHelper.GetLongList("id", ',');
            if (models == null || models.Count == 0)
                rss.Set(false, 10000, "请选择要操作的信息", null);
            else
            {
                string logTitle = "复制栏目参数[ID:" + JsonHelper.ToJsonString(models) + "]资料";
                // Like delete, CopyList takes only the ids whose forms belong to this site.
                rss = WebFormParamManager.CopyList(models, webId);
                if (rss.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebFormParamLogType.WebFormParam, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, "成功" + logTitle);
                    rss.content = "";
                }
                else
                    PermissionsLogManager.Insert(PermissionsLogType.WebFormParamLogType.WebFormParam, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, logTitle + "失败:" + rss.showMessage);
            }
            return rss.SetCurrentPostLang();
        }

        /// <summary>
        /// 获取表单参数列表列表参数模型
        /// </summary>
        public class GetWebFormParamListModel
        {
            /// <summary>
            /// 记录标题
            /// </summary>
            public String Title { get; set; }

            /// <summary>
            /// 记录参数名称
            /// </summary>
            public String Name { get; set; }
            /// <summary>
            /// 对应栏目ID
            /// </summary>
            public long WebFormTypeId { get; set; }
        }
        #endregion



        #region 表单信息接口操作
        /// <summary>
        /// Lists the forms of the resolved site; page and rp are read and clamped with the same
        /// rules as the other lists.
        /// </summary>
        [HttpPost]
        [ApiAdminValidateAttribute("WebFormTypeList", false)]
        [Description("获取表单信息列表")]
        public ResultModel WebFormTypeList(long webId, [FromBody]GetWebFormTypeListModel model)
        {

            ResultModel rss = new ResultModel("WebFormTypeList", 0, false);
            int page = PostHelper.GetInt("page", 1);
            int reqs = PostHelper.GetInt("rp", 23);
            if (page < 1) page = 1;
            if (reqs < 1 || reqs > 2000) reqs = 20;
            Expression<Func<WebFormType, bool>> where = MyExtensions.True<WebFormType>();

            long realId = WebInfoManager.GetRealDataWebId(webId);
            where = where.And(li => li.WebInfoId == realId);
            // The posted Name filter is matched against the form's Title.
            if (!String.IsNullOrWhiteSpace(model.Name))
                where = where.And(li => li.Title.Contains(model.Name));


            // The list call passes 0 as its first argument and orders by ID flagged true.
            // ToResultJson then receives total 0 and a grid from the parameterless GetGrid.
            var result = WebFormTypeManager.GetAllList(0, where, m => m.ID, true);
            rss.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson<WebFormType>(WebFormTypeManager.GetGrid(), page, 0, result));
            return rss.SetCurrentPostLang();
        }

        [HttpPost]
        [ApiAdminValidateAttribute("WebFormTypeEdit", false)]
        [Description("编辑表单信息信息")]
        public ResultModel WebFormTypeEdit(long webId)
        {
            ResultModel rss = new ResultModel("WebFormTypeEditAPI", 0, false);
            var adminAuthorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            WebFormType model = new WebFormType();
            // id defaults to 0 when not posted and goes into the log title before Update runs.
            model.ID = PostHelper.GetLong("id", 0);
            string logTitle = "修改表单信息信息[ID:" + model.ID + "]";
            // Edit calls GetFormValidator with false as its third argument, while add passes true.
            model.GetPostValue(WebFormTypeManager.GetFormValidator(webId, "1", false).formValidatorArray);
            rss = WebFormTypeManager.Update(model, webId);
            if (rss.success) {
                PermissionsLogManager.Insert(PermissionsLogType.WebFormTypeLogType.WebFormType, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, "成功" + logTitle);
                rss.content = "location";
            }
            else
                PermissionsLogManager.Insert(PermissionsLogType.WebFormTypeLogType.WebFormType, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, logTitle + "失败:" + rss.showMessage);
            return rss.SetCurrentPostLang();
        }

        [HttpPost]
        [ApiAdminValidateAttribute("WebFormTypeAdd", false)]
        [Description("添加表单信息信息")]
        public ResultModel WebFormTypeAdd(long webId)
        {
            ResultModel rss = new ResultModel("WebFormTypeAddAPI", 0, false);
            var adminAuthorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            WebFormType model = new WebFormType();

            // Add calls GetFormValidator with true as its third argument, where edit passes false.
            model.GetPostValue(WebFormTypeManager.GetFormValidator(webId, "1", true).formValidatorArray);

            // The owner is set from the route's resolved data site after reading the post, so a
            // posted WebInfoId does not take effect.
            model.WebInfoId = WebInfoManager.GetRealDataWebId(webId);
            // The log title is taken after the post is read, so it carries the posted Title.
            string logTitle = "添加表单信息信息[" + model.Title + "]";
            rss = WebFormTypeManager.Insert(model, webId);
            if (rss.success) {
                PermissionsLogManager.Insert(PermissionsLogType.WebFormTypeLogType.WebFormType, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, "成功" + logTitle);
                rss.content = "location";
            }
            else
                PermissionsLogManager.Insert(PermissionsLogType.WebFormTypeLogType.WebFormType, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, logTitle + "失败:" + rss.showMessage);
            return rss.SetCurrentPostLang();
        }

        [HttpPost]
        [ApiAdminValidateAttribute("WebFormTypeDelete", false)]
        [Description("删除表单信息信息")]
        public ResultModel WebFormTypeDelete(long webId)
        {
            ResultModel rss = new ResultModel("WebFormTypeDeleteAPI", 0, false);
            var adminAuthorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // An empty or missing id list returns code 10000 without deleting or logging.
            var models = PostHelper.GetLongList("id", ',');
            if (models == null || models.Count == 0)
                rss.Set(false, 10000, "请选择要操作的信息", null);
            else {
                string logTitle = "删除表单信息信息[ID:" + JsonHelper.ToJsonString(models) + "]资料";
                // DeleteList receives the id list and the route webId, not the resolved data site.
                rss = WebFormTypeManager.DeleteList(models, webId);
                if (rss.success) {
                    PermissionsLogManager.Insert(PermissionsLogType.WebFormTypeLogType.WebFormType, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, "成功" + logTitle);
                    rss.content = "";
                }
                else
                    PermissionsLogManager.Insert(PermissionsLogType.WebFormTypeLogType.WebFormType, adminAuthorize.UserModel.ID, adminAuthorize.UserModel.UserName, adminAuthorize.UserModel.Name, logTitle + "失败:" + rss.showMessage);
            }
            return rss.SetCurrentPostLang();
        }

        /// <summary>
        /// 获取表单信息列表列表参数模型
        /// </summary>
        public class GetWebFormTypeListModel
        {

            /// <summary>
            /// 记录标题
            /// </summary>
            public String Name { get; set; }
        }
        #endregion

    }
}
