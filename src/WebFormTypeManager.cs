/*
 * Manages web form types for a site: it builds the admin grid and edit form, validates and saves
 * inserts, updates and deletes, and builds cached validators from each form's field list. Insert
 * and Update first run the object through GetFormValidator's Check, then require the title to be
 * unique within the site returned by WebInfoManager.GetRealDataWebId, and only then write through
 * the DAL. Cache keys start with Command plus "_", and every successful write calls RemoveCache,
 * which drops those keys and the "WebFormParam_" ones. An insert with IsAppend set also stores two
 * default fields and three permission menu entries for each matching site.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Linq.Expressions;
using Lanravia.Enum;
using Lanravia.MySystemData;
using Lanravia.Models;
using Lanravia;

namespace Lanravia
{
    public class WebFormTypeManager
    {
        /// <summary>
        /// Route template for posting a form; the placeholder text must match the Replace in
        /// GetWebPostUrl exactly, or it is left in the URL.
        /// </summary>
        public const string WebPostRoute = "api/web/form/{webInfoChannelTypeId:long}";

        /// <summary>
        /// Prefix for cache keys, grid and validator names, and the menu permission keys checked in
        /// GetGrid (Command + "Edit", "Add", "Delete").
        /// </summary>
        public static string Command { get { return "WebFormType"; } }
        
        public static string GetWebPostUrl(long webFormId)
        {
            // Example: webFormId 12 gives "/api/web/form/12".
            return "/" + WebFormTypeManager.WebPostRoute.Replace("{webInfoChannelTypeId:long}", webFormId + "");
        }
        /// <summary>
        /// 获得表格控件 
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
             // Read once and captured by the WebInfoId column lambda, so each row resolves its
             // site name from the id as a string, with "" passed as the fallback.
             Dictionary<string, string> weblist = WebInfoManager.GetWebInfoList();
             Dictionary<string, string> dcCtype = Lanravia.BLL.RazorCshtmlManager .GetDictionaryTo();

             // Paging is turned off, so the grid shows every returned row at once.
             UIContextBase.FlexiGrid grid = UIContextBase.SimpleGrid("WebForm_ApiManager", Command + "List")
                .SetUsePager(false)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat <WebFormType>(m =>m.ID), false, "left", 50))
                .AddGridColumn(new GridColumn("网站目录", "WebInfoId", GridServiceFun.Creat<WebFormType>(m => weblist.GetStringValue(m.WebInfoId + "", "")), false, "left", 200))
                .AddGridColumn(new GridColumn("表单名称", "Title", GridServiceFun.Creat<WebFormType>(m => m.Title), false, "left", 200))
                .AddGridColumn(new GridColumn("状态", "Status", GridServiceFun.Creat<WebFormType>(m => m.Status ? "正常" : "关闭"), false, "center", 80))
                .AddGridColumn(new GridColumn("发送通知", "IsSendEmail", GridServiceFun.Creat<WebFormType>(m => m.IsSendEmail ? "通知" : "关闭"), false, "center", 80))
                .AddGridColumn(new GridColumn("更新时间", "lastTime", GridServiceFun.Creat<WebFormType>(m => TimeHelper.FormatTime(m.LastTime)), false, "center", 120))
                .AddGridColumn(new GridColumn("更新IP", "lastIp", GridServiceFun.Creat<WebFormType>(m => m.LastIp), false, "center", 100));

            // Action buttons are added only when an admin principal with a user model is found;
            // without one the grid still has its columns and search box but no buttons.
            AuthorizeIdentity<Lanravia.Models.PermissionsAdmin> adminAuthorize = AuthorizeIHelper.GetPrincipal<Lanravia.Models.PermissionsAdmin>();
            if (adminAuthorize != null && adminAuthorize.UserModel != null)
            {
                // Each button has its own menu check, so an admin may see Edit but not Add or
                // Delete.
                if (AdminHelper.CheckMenus(adminAuthorize.UserModel, Command + "Edit").success)
                {
                    // Row button that opens the edit page; {id} in the URL is paired with the
                    // row's ID through the selector passed just before it.
                    grid.AddGridColumnButton(new GridColumnButton("WebForm_Manager", GridColumnButtonType.ToPageForm, "修改", "Edit_ID"
                        , GridServiceFun.Creat<WebFormType>(m => m.ID)
                        , "edit", Command + "Edit?id={id}"));
                }
                if (AdminHelper.CheckMenus(adminAuthorize.UserModel, Command + "Add").success)
                {
                    // Toolbar button that opens the add page.
                    grid.AddGridButton(new GridButton("WebForm_Manager", GridButtonType.ToPageForm, "Add", "添加"
                        , Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(adminAuthorize.UserModel, Command + "Delete").success)
                {
                    // The delete button uses an Ajax call against the API grid name, not a page
                    // navigation.
                    grid.AddGridButton(new GridButton("WebForm_ApiManager", GridButtonType.ToAjax, "Delete", "删除"
                         , Command + "Delete", "delete", " "));
                }
            }

            // Adds a required text search box on the "Name" key.
            grid.AddGridSearch(new GridSearch(DoNetControl.Text, true, "Name", "表单名称", "", 0, "", ""));

            return grid;
        }
        /// <summary>
        /// 获取添加对象的后台表单样式
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(long webId, string groupName, bool isInsert)
        {
            // Maps the site id to its real data site.
            webId = WebInfoManager.GetRealDataWebId(webId);
            //表单信息
            UIContextBase.FormValidator formValidator = UIContextBase.SimpleFormValidator("基本信息", Command + "_GetFormValidator").SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    // Title is required and limited to 1–100 characters.
                    op.Creat("表单名称", "Title", DoNetControl.Text)//创建一个表单名称项目
                    .SetDefaultValue("")//默认值
                    .SetOnShow("请输入表单名称", "请输入表单名称", "表单名称不能留空", null)//表单提示相关信息
                    .SetInputValidator(new InputValidator(FormValidType.Fixedlength, "1", "100", "表单名称请输入1-100字符", true, true));//添加表单表单验证类型参数
                })
                .AddFormValidatorItem(op =>
                {
                    // For radio items, the first SetOnShow argument carries the "|"-separated
                    // choices.
                    op.Creat("状态", "Status", DoNetControl.Radio)
                    .SetDefaultValue("")//默认值
                    .SetOnShow("正常|关闭", "请选择状态", "", null)//表单提示相关信息
                     .SetInputValidator(new InputValidator(FormValidType.Fixedlength, "0", "100", "请选择状态", true, true));//添加表单表单验证类型参数
                })
                .AddFormValidatorItem(op =>
                {
                    // An upper bound of long.MaxValue, passed as text, sets no practical length
                    // limit.
                    op.Creat("表单说明", "Content", DoNetControl.EditorValue)
                    .SetDefaultValue("")//默认值
                    .SetOnShow("请输入表单说明", "请输入表单说明", "", null)//表单提示相关信息
                    .SetInputValidator(new InputValidator(FormValidType.Fixedlength, "0", long.MaxValue + "", "表单说明输入" + long.MaxValue + "字符以内", true, true));//添加表单表单验证类型参数
                })
                .AddFormValidatorItem(op =>
                {
                    // Success and fail messages are each capped at 200 characters.
                    op.Creat("成功提示", "Success", DoNetControl.TextArea)
                     .SetDefaultValue("")
                     .SetOnShow("请输入成功提示", "请输入成功提示", "请输入成功提示", null)
                     .SetInputValidator(new InputValidator(FormValidType.Fixedlength, "0", "200", "成功提示输入200字符以内", true, true));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("失败提示", "Fail", DoNetControl.TextArea)
                     .SetDefaultValue("")
                     .SetOnShow("请输入失败提示", "请输入失败提示", "请输入失败提示", null)
                     .SetInputValidator(new InputValidator(FormValidType.Fixedlength, "0", "200", "失败提示输入200字符以内", true, true));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("发送通知", "IsSendEmail", DoNetControl.Radio)
                     .SetDefaultValue("")
                     .SetOnShow("发送通知|不发送", "请选择是否发送通知", "", null)
                     .SetInputValidator(new InputValidator(FormValidType.Fixedlength, "0", "100", "请选择是否发送通知", true, true));
                })
                .AddFormValidatorItem(op =>
                {
                    // The prompt asks for one address per line; only the length is validated here.
                    op.Creat("邮箱地址", "Email", DoNetControl.TextArea)
                     .SetDefaultValue("")
                     .SetOnShow("请输入要发送的邮箱地址，每行一个", "请输入要发送的邮箱地址，每行一个", "", null)
                     .SetInputValidator(new InputValidator(FormValidType.Fixedlength, "0", long.MaxValue + "", "邮箱地址请输入" + long.MaxValue + "字符以内", true, true));
                });
            // The IsAppend choice appears only on the insert form, so the update validator, and
            // the comparison built from it, never include it; it has no input validator.
            if (isInsert)
            {
                formValidator.AddFormValidatorItem(op =>
                {
                    op.Creat("添加默认参数", "IsAppend", DoNetControl.Radio)
                    .SetDefaultValue("")//默认值
                    .SetOnShow("添加默认参数|不添加", "请选择是否添加默认参数", "", null);//表单提示相关信息
                });
            }

            return formValidator;
        }
        /// <summary>
        /// Clears both prefixes, because cached validators are built from field lists, and a change
        /// to a form type must not leave stale dictionaries or validators behind.
        /// </summary>
        public static void RemoveCache()
        {
            CacheHelper.RemoveStart(Command + "_");//清空缓存
            CacheHelper.RemoveStart("WebFormParam_");//清空缓存
        }
        /// <summary>
        /// Validates, checks title uniqueness, stamps the add and last-change fields, inserts, then
        /// optionally seeds default fields and menus before clearing the caches.
        /// </summary>
        public static ResultModel Insert(WebFormType model, long webId)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, 10000, "获取信息失败！");
                return result;
            }
            // Check replaces the result object; a failed check is returned as is, with its own
            // message.
            result = WebFormTypeManager.GetFormValidator(webId, "1", true).Check(model);//验证类型
            if (result.success == false)
                return result;

            #region 字段添加验证
            result.Set(WebFormTypeManager.Command);
            // Titles must be unique per data site; any existing form with the same title blocks
            // the insert.
            webId = WebInfoManager.GetRealDataWebId(webId);
            // The lookup uses the real data site id, so uniqueness holds per data site, not per
            // requested site id.
            WebFormType oldModel = WebFormTypeManager.GetModelbyTitle(webId, model.Title);//用名称获取一个模型
            if (oldModel != null)
            {
                result.Set(false, 10001, "已存在该名称的表单信息!", null);
                return result;
            }
            #endregion
            // Add and last-change time and IP start out equal for a new record.
            model.AddTime = TimeHelper.Now;
            model.AddIp = IPUrlHelper.GetIP();
            model.LastTime = model.AddTime;
            model.LastIp = model.AddIp;
            // The DAL's returned ID becomes the model's ID; a value of zero or less is treated as
            // a failed insert.
            model.ID = Lanravia.DAL.WebFormTypeServices.Insert(model);

            if (model.ID > 0)
            {
                #region 执行额外添加
                // Seeding needs the new ID, so it happens only after a successful insert, and
                // menus go to every site found by GetDefaultPermissionsMenuList.
                if (model.IsAppend)
                {
                    //添加默认信息
                    Lanravia.DAL.WebFormParamServices.InsertList(WebFormTypeManager.GetDefaultWebFormParamList(model.ID));
                    //添加默认权限
                    Lanravia.DAL.PermissionsMenuServices.Insert(WebFormTypeManager.GetDefaultPermissionsMenuList(model.ID, webId, model.Title));
                    // The permission menu cache is cleared separately, because RemoveCache covers
                    // only this manager's and the field prefixes.
                    Lanravia.BLL.PermissionsMenuManager.RemoveCache();
                }
                #endregion

                // Runs after any seeding, so cached validators and dictionaries are rebuilt with
                // the new fields.
                WebFormTypeManager.RemoveCache();//清空缓存

                result.Set(true, 10002, "操作成功！", model);
                return result;
            }
            result.Set(false, 10003, "操作失败！");
            return result;
        }
        /// <summary>
        /// Validates, checks the title, reloads the stored record, copies the changed values onto
        /// it, and saves the stored record, not the incoming model.
        /// </summary>
        public static ResultModel Update(WebFormType model, long webId)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, 10000, "获取信息失败！");
                return result;
            }
            // isInsert false leaves out the IsAppend item.
            result = WebFormTypeManager.GetFormValidator(webId, "1", false).Check(model);//验证类型
            if (result.success == false)
                return result;

            #region 字段验证修改
            result.Set(WebFormTypeManager.Command);
            WebFormType oldModel = WebFormTypeManager.GetModelbyTitle(WebInfoManager.GetRealDataWebId(webId), model.Title);//用名称获取一个模型
            // A matching title is allowed only when it belongs to the record being updated.
            if (oldModel != null && oldModel.ID != model.ID)
            {
                result.Set(false, 10001, "已存在该名称的表单信息!");
                return result;
            }
            #endregion
            // Reloaded from the DAL; an ID belonging to another data site is reported as not
            // found, just like a missing one.
            oldModel = WebFormTypeManager.GetModelbyId(model.ID);
            if (oldModel == null || oldModel.WebInfoId != WebInfoManager.GetRealDataWebId(webId))
            {
                result.Set(false, 2002, "未找到该信息！");
                return result;
            }
            //新旧对比
            UI.SetChangeValue(oldModel, model
                , WebFormTypeManager.GetFormValidator(webId, "1", false).GetFormValidatorItemArray()//对比的验证信息
                , null//不需要单独对比的字段列表
                , true
                );
            // Only the last-change time and IP are refreshed; AddTime and AddIp keep their stored
            // values.
            oldModel.LastTime = TimeHelper.Now;
            oldModel.LastIp = IPUrlHelper.GetIP();
            // The cache is cleared only after a successful save; a failed save leaves it
            // untouched.
            if (Lanravia.DAL.WebFormTypeServices.Update(oldModel))
            {
                WebFormTypeManager.RemoveCache();//清空缓存

                result.Set(true, 10002, "操作成功！", oldModel);
                return result;
            }
            result.Set(false, 10003, "操作失败！");
            return result;



        }
        /// <summary>
        /// 根据ID获取一个模型
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns></returns>
        public static WebFormType GetModelbyId(long ID)
        {
            return Lanravia.DAL.WebFormTypeServices.GetModelbyId(ID);
        }
        /// <summary>
        /// 根据Title获取一个模型
        /// </summary>
        /// <param name="webId">站点</param>
        /// <param name="title">名称</param>
        /// <returns></returns>
        public static WebFormType GetModelbyTitle(long webId, string title)
        {
            // Exact title match within one site, limited to one row ordered by ID ascending, so
            // the lowest matching ID is returned.
            IList<WebFormType> list = WebFormTypeManager.GetAllList(1, li => li.WebInfoId == webId && li.Title == title, m => m.ID);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }
        /// <summary>
        /// 缓存获取模型
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns></returns>
        public static WebFormType GetModelbyCacheId(long id)
        {
            // Key is "WebFormType_" + id, which RemoveCache clears by prefix. A null result is not
            // cached, so a missing id reaches the database on every call.
            WebFormType model = (WebFormType)CacheHelper.Get(WebFormTypeManager.Command + "_" + id);
            if (model == null)
            {
                model = WebFormTypeManager.GetModelbyId(id);
                if (model != null)
                {
                    CacheHelper.Set(WebFormTypeManager.Command + "_" + id, model);
                }
            }
            return model;
        }
        /// <summary>
        /// 根据ID删除一个模型
        /// </summary>
        /// <param name="ID">ID</param>
        public static ResultModel DeletebyId(long id, long webId)
        {
            ResultModel result = new ResultModel(Command);
            // The record must exist and belong to the real data site of webId before it is
            // deleted.
            WebFormType webCType = WebFormTypeManager.GetModelbyId(id);
            if (webCType == null || webCType.WebInfoId != WebInfoManager.GetRealDataWebId(webId))
            {
                result.Set(false, 3000, "该条信息不存在！");
                return result;
            }
            // Only the single id is passed to the DAL.
            if (Lanravia.DAL.WebFormTypeServices.DeletebyId(id))
            {
                WebFormTypeManager.RemoveCache();//清空缓存

                result.Set(true, 3002, "操作成功！成功删除了1条数据！");
                return result;
            }
            result.Set(false, 3003, "操作失败！");
            return result;
        }

        /// <summary>
        /// 根据ID列表删除 一个类型 或多个
        /// </summary>
        /// <param name="ids">ID列表</param>
        public static ResultModel DeleteList(IList<long> idlist, long webId)
        {
            ResultModel result = new ResultModel(Command);

            // A null or empty list fails with code 4000 before any query runs.
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 4000, "请选择要删除的信息！");
                return result;
            }
            webId = WebInfoManager.GetRealDataWebId(webId);
            // Keeps only the requested ids that belong to this data site. Example: ids {5, 7, 9}
            // where 7 is another site's record deletes 5 and 9 and still reports success.
            IList<WebFormType> infoList = WebFormTypeManager.GetAllList(0, li => li.WebInfoId == webId && idlist.Contains(li.ID));
            if (infoList == null || infoList.Count == 0)
            {
                result.Set(false, 4000, "请选择要删除的信息！");
                return result;
            }
            // Built from the rows that were found, so ids that were not found never reach the DAL.
            List<long> deleteList = new List<long>();
            foreach (WebFormType one in infoList)
            {
                deleteList.Add(one.ID);
            }

            // One DAL call removes all confirmed ids; on failure the caches are not cleared.
            if (Lanravia.DAL.WebFormTypeServices.DeleteList(deleteList))
            {
                WebFormTypeManager.RemoveCache();//清空缓存

                result.Set(true, 3004, "操作成功！");
                return result;
            }
            result.Set(false, 3005, "操作失败！");
            return result;
        }


        /// <summary>
        /// The paged overloads return the total matching count through doCount.
        /// </summary>
        public static IList<WebFormType> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<WebFormType, Object>> linqOrder = null, bool isDesc = false, Expression<Func<WebFormType, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<WebFormType>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary>
        /// Here ordering takes a dictionary that pairs each key expression with a bool flag, for
        /// ordering by more than one key.
        /// </summary>
        public static IList<WebFormType> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<WebFormType, Object>>, bool> linqOrder, Expression<Func<WebFormType, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<WebFormType>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// Thin pass-throughs to the generic data service; GetModelbyTitle and DeleteList use this
        /// overload.
        /// </summary>
        public static IList<WebFormType> GetAllList(int count = 0, Expression<Func<WebFormType, bool>> linqWhere = null, Expression<Func<WebFormType, Object>> linqOrder = null, bool isDesc = false)
        {
            return MySystemDataServiceBase<WebFormType>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        public static IList<WebFormType> GetAllList(int count, Expression<Func<WebFormType, bool>> linqWhere, Dictionary<Expression<Func<WebFormType, Object>>, bool> linqOrder)
        {
            return MySystemDataServiceBase<WebFormType>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// Same data as GetDictionaryList, with the keys as strings for UI lists; returns an empty
        /// dictionary when there are no forms.
        /// </summary>
        public static Dictionary<string, string> GetWebFormTypeList(long  webId)
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            Dictionary<long, string> tlist = GetDictionaryList(webId);
            if (tlist != null && tlist.Count > 0)
            {
                foreach (var one in tlist)
                {
                    list.Add(one.Key + "", one.Value);
                }
            }
            return list;
        }
        public static Dictionary<long, string> GetDictionaryList(long webId)
        {
            // Cached per webId under "WebFormType_GetDictionaryList_" + webId, for example "..._3"
            // for site 3.
            Dictionary<long, string> list = (Dictionary<long, string>)CacheHelper.Get(WebFormTypeManager.Command + "_GetDictionaryList_" + webId);
            if (list == null)
            {
                list = new Dictionary<long, string>();

                // Starts from an always-true predicate so the site filter can be added only when
                // needed; a webId of zero or less lists the forms of every site.
                Expression<Func<WebFormType, bool>> where = MyExtensions.True<WebFormType>();
                if (webId > 0)
                {
                    where = where.And(li => li.WebInfoId == webId);
                }
                // Ordered by ID ascending, so the dictionary keeps insertion order by ID.
                IList<WebFormType> tlist = WebFormTypeManager.GetAllList(0, where, m => m.ID);
                if (tlist != null && tlist.Count > 0)
                {
                    foreach (var one in tlist)
                    {
                        // Add throws on a duplicate key; IDs come from distinct rows.
                        list.Add(one.ID, one.Title);
                    }
                    // Only a non-empty result is cached, so a site with no forms is queried on
                    // every call.
                    CacheHelper.Set(WebFormTypeManager.Command + "_GetDictionaryList_" + webId, list);
                }
            }
            return list;
        }
        /// <summary>
        /// Builds an editable validator from the form's field list, in list order, and caches it
        /// per webId, form Id and group name.
        /// </summary>
        public static UIContextBase.FormValidator GetCacheGetAddFormValidator(long webId, long Id, string groupName)
        {
            UIContextBase.FormValidator formValidator = (UIContextBase.FormValidator)CacheHelper.Get(Command + "_GetCacheGetAddFormValidator_" + webId + "_" + Id + "_" + groupName);//尝试从缓存中获取一个表单验证
            if (formValidator == null)
            {
                // The validator name includes the form Id, so different forms get distinct names.
                formValidator = UIContextBase.SimpleFormValidator("基本信息", WebFormTypeManager.Command + "_CacheGetAddFormValidator_" + Id).SetGroup(groupName);//创建表单验证
                //获取一个字段列表
                IList<WebFormParam> paramList = WebFormParamManager.GetCacheList(Id);
                // A null field list yields an empty validator, which is still cached below.
                if (paramList != null)
                {
                    foreach (WebFormParam paraOne in paramList)
                    {
                        formValidator.AddFormValidatorItem(op =>
                        {
                            // A blank hint falls back to the title plus "是必填项"; the required
                            // message uses it only when IsRequired is set.
                            string onShow = string.IsNullOrWhiteSpace(paraOne.OnShow) ? (paraOne.Title + "是必填项") : paraOne.OnShow;
                            // Example of the parameter step below: Param
                            // "site={webId}&f={WebFormTypeId}" with webId 3 and Id 8 becomes
                            // "site=3&f=8"; a null Param becomes "".
                            op.Creat(paraOne.Title, paraOne.Name, paraOne.DoNetControl)
                            .SetDefaultValue("")//默认值
                            .SetParam((paraOne.Param ?? "").Replace("{webId}", webId + "").Replace("{WebFormTypeId}", Id + ""))
                            .SetDisable(paraOne.IsDisabled)
                            .SetOnShow(onShow, onShow, paraOne.IsRequired ? onShow : "", null);//表单提示相关信息

                            // The length check is added only when at least one bound is non-blank;
                            // its error text falls back to the stored OnShow, not to the computed
                            // hint.
                            if (!string.IsNullOrWhiteSpace(paraOne.MinLength) || !string.IsNullOrWhiteSpace(paraOne.MaxLength))
                            {
                                op.SetInputValidator(new InputValidator(paraOne.FormValidType, paraOne.MinLength ?? "", paraOne.MaxLength ?? "", string.IsNullOrWhiteSpace(paraOne.LengthError) ? paraOne.OnShow : paraOne.LengthError, true, true));//添加表单表单验证类型参数
                            }
                            // A single regex rule is attached only when a pattern is chosen, with
                            // its own error text.
                            if (paraOne.ValidList != RegexEnum.None)
                            {
                                op.SetRegexValidator(new RegexValidator(new RegexEnum[] { paraOne.ValidList }, paraOne.ValidError));
                            }
                        });
                    }
                }

                // Stays cached until RemoveCache clears it by the "WebFormType_" prefix.
                CacheHelper.Set(Command + "_GetCacheGetAddFormValidator_" + webId + "_" + Id + "_" + groupName, formValidator);
            }
            return formValidator;
        }
        /// <summary>
        /// Read-only counterpart of the add validator, cached under its own key, with the same
        /// parameter substitution and hint fallback.
        /// </summary>
        public static UIContextBase.FormValidator GetCacheGetViewFormValidator(long webId, long Id, string groupName)
        {
            UIContextBase.FormValidator formValidator = (UIContextBase.FormValidator)CacheHelper.Get(Command + "_GetCacheGetViewFormValidator_" + webId + "_" + Id + "_" + groupName);//尝试从缓存中获取一个表单验证
            if (formValidator == null)
            {
                formValidator = UIContextBase.SimpleFormValidator("基本信息", WebFormTypeManager.Command + "_CacheGetViewFormValidator_" + Id).SetGroup(groupName);//创建表单验证
                //获取一个字段列表
                IList<WebFormParam> paramList = WebFormParamManager.GetCacheList(Id);
                if (paramList != null)
                {
                    foreach (WebFormParam paraOne in paramList)
                    {
                        formValidator.AddFormValidatorItem(op =>
                        {
                            // Text, TextArea, SingleImage, Photos, SingleFile, EditorValue, Map
                            // and Radio are shown as labels; any other control type is kept as
                            // stored.
                            DoNetControl controlType = paraOne.DoNetControl;
                            if (paraOne.DoNetControl == DoNetControl.Text)
                            {
                                controlType = DoNetControl.Label;
                            }
                            else if (paraOne.DoNetControl == DoNetControl.TextArea)
                            {
                                controlType = DoNetControl.Label;
                            }
                            else if (paraOne.DoNetControl == DoNetControl.SingleImage)
                            {
                                controlType = DoNetControl.Label;
                            }
                            else if (paraOne.DoNetControl == DoNetControl.Photos)
                            {
                                controlType = DoNetControl.Label;
                            }
                            else if (paraOne.DoNetControl == DoNetControl.SingleFile)
                            {
                                controlType = DoNetControl.Label;
                            }
                            else if (paraOne.DoNetControl == DoNetControl.EditorValue)
                            {
                                controlType = DoNetControl.Label;
                            }
                            else if (paraOne.DoNetControl == DoNetControl.Map)
                            {
                                controlType = DoNetControl.Label;
                            }
                            else if (paraOne.DoNetControl == DoNetControl.Radio)
                            {
                                controlType = DoNetControl.Label;
                            }
                            string onShow = string.IsNullOrWhiteSpace(paraOne.OnShow) ? (paraOne.Title + "是必填项") : paraOne.OnShow;
                            // Every item is disabled and read-only, and unlike the add version it
                            // always gets a length check, even when both bounds are blank.
                            op.Creat(paraOne.Title, paraOne.Name, controlType)
                            .SetDefaultValue("")//默认值
                            .SetParam((paraOne.Param ?? "").Replace("{webId}", webId + "").Replace("{WebFormTypeId}", Id + ""))
                            .SetDisable(true)
                            .SetReadOnly(true)
                            .SetOnShow(onShow, onShow, paraOne.IsRequired ? onShow : "", null)//表单提示相关信息
                            .SetInputValidator(new InputValidator(paraOne.FormValidType, paraOne.MinLength ?? "", paraOne.MaxLength ?? "", string.IsNullOrWhiteSpace(paraOne.LengthError) ? paraOne.OnShow : paraOne.LengthError, true, true));//添加表单表单验证类型参数
                            if (paraOne.ValidList != RegexEnum.None)
                            {
                                op.SetRegexValidator(new RegexValidator(new RegexEnum[] { paraOne.ValidList }, paraOne.ValidError));
                            }
                        });
                    }
                }
                // Cached even when the field list is null, in which case the validator is empty.
                CacheHelper.Set(Command + "_GetCacheGetViewFormValidator_" + webId + "_" + Id + "_" + groupName, formValidator);
            }
            return formValidator;
        }
        /// <summary>
        /// A null filter is passed through as is to the data service.
        /// </summary>
        public static long GetCount(Expression<Func<WebFormType, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<WebFormType>.GetCount(linqWhere);
        }


        /// <summary>
        /// Builds three permission menu entries for the form for each site whose CopyWebInfoId
        /// equals webId and whose CopyWebType is not Copy. Nothing is stored here; Insert saves the
        /// list.
        /// </summary>
        public static List<Lanravia.Models.PermissionsMenu> GetDefaultPermissionsMenuList(long webCtID,long webId,string title)
        {
            List<Lanravia.Models.PermissionsMenu> list = new List<Lanravia.Models.PermissionsMenu>();
            DateTime date = TimeHelper.Now;
            string ip = IPUrlHelper.GetIP();
            IList<WebInfo> webList = WebInfoManager.GetAllList(0, li => li.CopyWebType != CopyWebType.Copy && li.CopyWebInfoId == webId);
            if (webList != null)
            {
                foreach (var web in webList)
                {
                    // Zero is kept when the site has no menu with check key "webformmananger".
                    long parentId = 0;//父类菜单ID
                    Lanravia.Models.PermissionsMenu parentModel = Lanravia.BLL.PermissionsMenuManager.GetModelbyCheckKey(web.ID, "webformmananger");
                    if (parentModel != null)
                    {
                        parentId = parentModel.ID;
                    }

                    // Sum of time parts: month × 1000000 + day × 10000 + hour × 100 + minute, plus
                    // the year itself without a multiplier. Each site's three entries share this
                    // value.
                    long PID = TimeHelper.Now.Year + TimeHelper.Now.Month * 1000000 + TimeHelper.Now.Day * 10000 + TimeHelper.Now.Hour * 100 + TimeHelper.Now.Minute;

                    // List page (shown in the menu), view page (hidden) and delete (hidden). Each
                    // check key ends in the form type ID, so every form has its own permissions;
                    // the delete entry reuses the list URL.
                    list.AddRange(new List<Lanravia.Models.PermissionsMenu>()
                    {
                        new Lanravia.Models.PermissionsMenu(){ParentId=parentId,LeftId=190,RightId=191,
                            Title=title+"管理",IconCode="",Url="webform_manager/webformloglist/"+webCtID,CheckKey="webformloglist_"+webCtID,IsOpenNew=false,Leveled=2,PId=PID,
                            Count=0,Status=true,IsDisplay=true,IsVerify=true,
                            AddTime=date,AddIp=ip,LastTime=date,LastIp=ip,
                            WebInfoId=web.ID,PermissionsList=""
                        },//菜单权限

                         new Lanravia.Models.PermissionsMenu(){ParentId=parentId,LeftId=192,RightId=193,
                            Title="查看"+title,IconCode="",Url="webform_manager/webformlogview/"+webCtID,CheckKey="webformlogview_"+webCtID,IsOpenNew=false,Leveled=2,PId=PID,
                            Count=0,Status=true,IsDisplay=false,IsVerify=true,
                            AddTime=date,AddIp=ip,LastTime=date,LastIp=ip,
                            WebInfoId=web.ID,PermissionsList=""
                        }
                       ,//菜单权限

                        new Lanravia.Models.PermissionsMenu(){ParentId=parentId,LeftId=196,RightId=197,
                            Title="删除"+title,IconCode="",Url="webform_manager/webformloglist/"+webCtID,CheckKey="webformlogdelete_"+webCtID,IsOpenNew=false,Leveled=2,PId=PID,
                            Count=0,Status=true,IsDisplay=false,IsVerify=true,
                            AddTime=date,AddIp=ip,LastTime=date,LastIp=ip,
                            WebInfoId=web.ID,PermissionsList=""
                        }

                                                                    //菜单权限
                    });

                }
            }

            return list;
        }
        /// <summary>
        /// Returns two fields sharing one timestamp and IP: "title", required with 1–50 characters,
        /// and "comment", an optional editor with no practical length limit.
        /// </summary>
        public static List<WebFormParam> GetDefaultWebFormParamList(long webCtID)
        {
            DateTime date = TimeHelper.Now;
            string ip = IPUrlHelper.GetIP();
            return new List<WebFormParam>()
            {
                new WebFormParam(){WebFormTypeId=webCtID,Name="title",Title="联系人",DoNetControl=DoNetControl.Text,Pid=100,Param="",OnShow="请输入联系人",IsDisabled=false,IsRequired=true,FormValidType=FormValidType.Fixedlength,MinLength="1",MaxLength="50",LengthError="联系人请输入50字符以内",ValidList=RegexEnum.None,ValidError="",AddTime=date,AddIp=ip},
                new WebFormParam(){WebFormTypeId=webCtID,Name="comment",Title="内容",DoNetControl=DoNetControl.EditorValue,Pid=1000,Param="",OnShow="请输入内容",IsDisabled=false,IsRequired=false,FormValidType=FormValidType.Fixedlength,MinLength="0",MaxLength=long.MaxValue+"",LengthError="内容请输入"+long.MaxValue+"字符以内",ValidList=RegexEnum.None,ValidError="",AddTime=date,AddIp=ip},
            };
        }
    }
}
