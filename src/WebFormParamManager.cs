/*
 * Serves as the static admin-side service for form field rows (WebFormParam). It builds the list
 * grid and the add/edit validator, runs insert, update, delete and copy through
 * WebFormParamServices, and wraps MySystemDataServiceBase queries. Lookups that take a webId first
 * resolve it with WebInfoManager.GetRealDataWebId, then filter rows by their form's WebInfoId, so
 * a site works only with fields of its own forms. Insert and Update check the model with the same
 * validator that drives the edit page, then reject a name already used in the same form. On
 * success they call RemoveCache, which drops the entries built by GetModelbyCacheId and
 * GetCacheList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Lanravia.Enum;
using Lanravia.BLL;
using Lanravia.Models;
using Lanravia.DAL;
using Lanravia.MySystemData;

namespace Lanravia
{
    /// <summary>
	/// WebFormParam管理类
    /// </summary>
    public class WebFormParamManager
    {
        #region 初始化配置
        /// <summary>
        /// 配置
        /// </summary>
        private static string Command = "WebFormParam";
        #endregion

        #region 页面JSON配置
        /// <summary>
		/// WebFormParam表格
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid(long webId)
        {
            // Resolves the site once. The form-name map, the search dropdown and the row filtering
            // elsewhere in this class all rely on this resolved ID, not on the raw webId.
            long thisWebId = WebInfoManager.GetRealDataWebId(webId);
            // Maps form ID to form name for the column below, so each row needs no per-row lookup.
            Dictionary<long, string> mlist = WebFormTypeManager.GetDictionaryList(thisWebId);
            Dictionary<string, string> dlist = UI.GetDoNetControlList();
            UIContextBase.FlexiGrid grid = UIContextBase.SimpleGrid("WebForm_ApiManager", Command + "List")
                .SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<WebFormParam>(m =>
                {
                    return m.ID;
                }), false, "left", 50, false, false, ""))
                .AddGridColumn(new GridColumn("所属表单", "WebFormTypeId", GridServiceFun.Creat<WebFormParam>(m =>
                {
                    // Shows the owning form's name. A WebFormTypeId missing from mlist, for
                    // example a form of another site, falls back to the empty string passed as the
                    // second argument.
                    return mlist.GetStringValue(m.WebFormTypeId, "");
                }), false, "left", 200, false, false, ""))
                .AddGridColumn(new GridColumn("标题", "Title", GridServiceFun.Creat<WebFormParam>(m =>
                {
                    return m.Title;
                }), false, "left", 100, false, false, ""))
                .AddGridColumn(new GridColumn("名称", "Name", GridServiceFun.Creat<WebFormParam>(m =>
                {
                    return m.Name;
                }), false, "left", 100, false, false, ""))
                .AddGridColumn(new GridColumn("必填", "IsRequired", GridServiceFun.Creat<WebFormParam>(m =>
                {
                    // Boolean flags are shown as a word or left blank, so an unchecked flag gives
                    // an empty cell.
                    return m.IsRequired ? "必填" : "";
                }), false, "left", 50, false, false, ""))
                .AddGridColumn(new GridColumn("列表显示", "IsListShow", GridServiceFun.Creat<WebFormParam>(m =>
                {
                    return m.IsListShow ? "显示" : "";
                }), false, "left", 80, false, false, ""))
                .AddGridColumn(new GridColumn("排序", "Pid", GridServiceFun.Creat<WebFormParam>(m =>
                {
                    // Pid is the sort value; GetCacheList orders fields by it.
                    return m.Pid;
                }), false, "left", 60, false, false, ""))
                .AddGridColumn(new GridColumn("控件", "DoNetControl", GridServiceFun.Creat<WebFormParam>(m =>
                {
                    // The enum value is turned into its name string because dlist is keyed by
                    // string.
                    return dlist.GetStringValue(m.DoNetControl.ToString(), "");
                }), false, "left", 100, false, false, ""))
            ;
            //权限检测
            Lanravia.Models.AuthorizeIdentity<Lanravia.Models.PermissionsAdmin> princ = Lanravia.AuthorizeIHelper.GetPrincipal<Lanravia.Models.PermissionsAdmin>();
            // With no signed-in admin, the grid is returned with its columns and search only: no
            // edit, add, copy or delete buttons.
            if (princ != null && princ.UserModel != null)
            {
                //显示修改按钮
                if (AdminHelper.CheckMenus(princ.UserModel, Command + "Edit").success)
                {
                    // The edit column is added only if the user has the Edit menu right; the link
                    // uses the {id} placeholder together with the ID returned by the lambda.
                    grid.AddGridColumnButton(new GridColumnButton("WebForm_Manager", GridColumnButtonType.Link, "修改", "Edit_ID",
                        GridServiceFun.Creat<WebFormParam>(m =>
                        {
                            return m.ID;
                        }), "edit", Command + "Edit?id={id}", "", false, "center", 60, false, false));
                }
                //显示增加按钮
                if (AdminHelper.CheckMenus(princ.UserModel, Command + "Add").success)
                {
                    // Add and Copy share one permission check: the user needs the Add menu right
                    // for either.
                    grid.AddGridButton(new GridButton("WebForm_Manager", GridButtonType.Link, "Add", "添加", Command + "Add", "add", " "));
                    // The Copy button also needs isDeBug set in the cached site config, so
                    // ordinary runs never show it even to users with the Add right.
                    if (WebConfigManager.GetConfigByCache().isDeBug)
                    {
                        grid.AddGridButton(new GridButton("WebForm_ApiManager", GridButtonType.LinkSid, "Post", "复制", Command + "Copy", "post", " "));
                    }
                }
                //显示删除按钮
                if (AdminHelper.CheckMenus(princ.UserModel, Command + "Delete").success)
                {
                    // Delete posts the selected IDs (LinkSid, the same type as Copy) instead of
                    // opening a page.
                    grid.AddGridButton(new GridButton("WebForm_ApiManager", GridButtonType.LinkSid, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }
            //列表搜索表单
            grid.AddGridSearch(new GridSearch(DoNetControl.select, false, "WebFormTypeId", "请选择表单", "", long.MaxValue, WebFormTypeManager.GetWebFormTypeList(thisWebId), ""))
                .AddGridSearch(new GridSearch(DoNetControl.input, true, "Title", "表单参数标题", "", 0, "", ""))
                .AddGridSearch(new GridSearch(DoNetControl.input, true, "Name", "表单参数名", "", 0, "", ""))
                ;
            // Columns, buttons and search fields are all set on this one grid object before it is
            // returned.
            return grid;
        }

        /// <summary>
        /// WebFormParam表单校验(增加，修改)
        /// </summary>
        /// <param name="webId"></param>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(long webId, string groupName)
        {
            // The form-type select lists only forms of the resolved site, which is why Insert and
            // Update pass their webId into this method.
            long realId = WebInfoManager.GetRealDataWebId(webId);
            UIContextBase.FormValidator formValidator = UIContextBase.SimpleFormValidator("基本信息", "WebFormParamGetFormValidator")
                  .SetGroup(groupName)
                  .AddFormValidatorItem(op =>
                  {
                      // A length check with minimum "1" makes the select mandatory; int.MaxValue +
                      // "" only turns the upper bound into text.
                      op.Creat("所属表单", "WebFormTypeId", DoNetControl.select)
                          .SetDefaultValue("")
                          .SetParam(WebFormTypeManager.GetWebFormTypeList(realId))
                          .SetOnShow("请选择所属表单", "请选择所属表单", "请选择所属表单", null)
                          .SetInputValidator(new InputValidator(FormValidType.length, "1", int.MaxValue + "", "请选择所属表单"))
                      ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      op.Creat("标题", "Title", DoNetControl.input)
                          .SetDefaultValue("")
                          .SetOnShow("请输入标题", "请输入标题", "标题不能留空", null)
                          .SetInputValidator(new InputValidator(FormValidType.length, "1", "100", "标题请输入1-100字符"))
                        ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      // Name is chosen from WebFormLogManager.GetColumnList rather than typed
                      // freely. Insert and Update also reject a Name already used in the same
                      // form.
                      op.Creat("字段名", "Name", DoNetControl.select)
                          .SetDefaultValue("")
                          .SetOnShow("请选择字段名", "请选择字段名", "请选择字段名", null)
                          .SetParam(WebFormLogManager.GetColumnList())
                          .SetInputValidator(new InputValidator(FormValidType.length, "1", int.MaxValue + "", "请选择字段名"))
                        ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      // The control list is the same one GetGrid uses for its control column, so
                      // the grid shows the label of the value chosen here.
                      op.Creat("控件", "DoNetControl", DoNetControl.select)
                          .SetDefaultValue("")
                          .SetParam(UI.GetDoNetControlList())
                          .SetOnShow("请选择控件", "请选择控件", "请选择控件", null)
                          .SetInputValidator(new InputValidator(FormValidType.length, "1", int.MaxValue + "", "请选择控件"))
                        ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      // Numeric range from 0 to long.MaxValue; a blank or negative sort value
                      // fails the check.
                      op.Creat("排序", "Pid", DoNetControl.input)
                          .SetDefaultValue("")
                          .SetOnShow("请输入排序", "请输入排序", "排序不能留空", null)
                          .SetInputValidator(new InputValidator(FormValidType.num, "0", long.MaxValue + "", "排序请输入[0-" + long.MaxValue + "]之间的数字"))
                        ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      // A minimum of "0" makes the item optional, so only the length cap of 200
                      // applies.
                      op.Creat("参数", "Param", DoNetControl.input)
                          .SetDefaultValue("")
                          .SetOnShow("请输入参数", "请输入参数", "", null)
                          .SetInputValidator(new InputValidator(FormValidType.length, "0", "200", "参数请输入200字符以内"))
                        ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      op.Creat("默认提示", "OnShow", DoNetControl.input)
                          .SetDefaultValue("")
                          .SetOnShow("请输入默认提示", "请输入默认提示", "", null)
                          .SetInputValidator(new InputValidator(FormValidType.length, "0", "500", "默认提示请输入500字符以内"))
                        ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      // The three checkboxes use a length check from 0, so leaving them unticked
                      // passes.
                      op.Creat("禁止操作", "IsDisabled", DoNetControl.checkbox)
                          .SetDefaultValue("")
                          .SetOnShow("请选择是否禁止操作", "请选择是否禁止操作", "", null)
                          .SetInputValidator(new InputValidator(FormValidType.length, "0", int.MaxValue + "", "请选择是否禁止操作"))
                        ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      op.Creat("必填项", "IsRequired", DoNetControl.checkbox)
                          .SetDefaultValue("")
                          .SetOnShow("请选择是否必填项", "请选择是否必填项", "", null)
                          .SetInputValidator(new InputValidator(FormValidType.length, "0", int.MaxValue + "", "请选择是否必填项"))
                        ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      op.Creat("列表显示", "IsListShow", DoNetControl.checkbox)
                          .SetDefaultValue("")
                          .SetOnShow("请选择是否列表显示", "请选择是否列表显示", "", null)
                          .SetInputValidator(new InputValidator(FormValidType.length, "0", int.MaxValue + "", "请选择是否列表显示"))
                        ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      // Unlike MinLength and MaxLength below, the validation type is required,
                      // with a minimum length of 1.
                      op.Creat("限制类型", "FormValidType", DoNetControl.select)
                          .SetDefaultValue("")
                          .SetParam(UI.GetFormValidTypeList())
                          .SetOnShow("请选择限制类型", "请选择限制类型", "请选择限制类型", null)
                          .SetInputValidator(new InputValidator(FormValidType.length, "1", int.MaxValue + "", "请选择限制类型"))
                        ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      // MinLength and MaxLength are checked only as text of up to 100 characters,
                      // not as numbers or against each other.
                      op.Creat("最小值", "MinLength", DoNetControl.input)
                          .SetDefaultValue("")
                          .SetOnShow("请输入最小值", "请输入最小值", "", null)
                          .SetInputValidator(new InputValidator(FormValidType.length, "0", "100", "最小值请选择100字符以内"))
                        ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      op.Creat("最大值", "MaxLength", DoNetControl.input)
                          .SetDefaultValue("")
                          .SetOnShow("请输入最大值", "请输入最大值", "", null)
                          .SetInputValidator(new InputValidator(FormValidType.length, "0", "100", "最大值请选择100字符以内"))
                        ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      op.Creat("校验错误提示", "LengthError", DoNetControl.input)
                          .SetDefaultValue("")
                          .SetOnShow("请输入校验错误提示", "请输入校验错误提示", "", null)
                          .SetInputValidator(new InputValidator(FormValidType.length, "0", "500", "校验错误提示请输入500字符以内"))
                        ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      // ValidList is optional here, but Insert and Update add a rule on top: any
                      // value other than RegexEnum.None requires ValidError.
                      op.Creat("正则验证", "ValidList", DoNetControl.select)
                          .SetDefaultValue("")
                          .SetParam(UI.GetValidTypeList())
                          .SetOnShow("请选择正则验证", "请选择正则验证", "", null)
                          .SetInputValidator(new InputValidator(FormValidType.length, "0", int.MaxValue + "", "请选择正则验证"))
                        ;
                  })
                  .AddFormValidatorItem(op =>
                  {
                      op.Creat("正则错误提示", "ValidError", DoNetControl.input)
                          .SetDefaultValue("")
                          .SetOnShow("请输入正则错误提示", "请输入正则错误提示", "", null)
                          .SetInputValidator(new InputValidator(FormValidType.length, "0", "500", "正则错误提示请输入500字符以内"))
                        ;
                  })
                  ;
            // Built fresh on every call; Update calls this twice, once to check the input and once
            // to get the item list for copying values.
            return formValidator;
        }
        #endregion

        #region 缓存
        /// <summary>
        /// 清除缓存
        /// </summary>
        public static void RemoveCache()
        {
            // Prefix removal clears every key built from Command and "_". For example,
            // "WebFormParam_15" from GetModelbyCacheId and "WebFormParam_GetCacheList_3" from
            // GetCacheList are both removed. Keys that start with WebFormTypeManager.Command are
            // cleared too.
            CacheHelper.RemoveStart(Command + "_");
            CacheHelper.RemoveStart(WebFormTypeManager.Command);
        }
        #endregion

        #region 增
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model">WebFormParam实体</param>
        /// <returns></returns>
        public static ResultModel Insert(WebFormParam model, long webId)
        {
            ResultModel result = new ResultModel(Command);
            // A null model stops here with code 10000, before validation touches it.
            if (model == null)
            {
                result.Set(false, 10000, "获取信息失败！");
                return result;
            }
            // Validation replaces result with the validator's own ResultModel, and the
            // Set(Command) call after it puts this class's command back before the remaining
            // checks.
            result = GetFormValidator(webId, "1").Check(model);
            if (!result.success)
            {
                return result;
            }
            result.Set(Command);
            //正则表达式判断
            if (model.ValidList != RegexEnum.None && string.IsNullOrWhiteSpace(model.ValidError))
            {
                // Example: ValidList set to any value other than None, with ValidError empty or
                // only spaces, returns code 10002 and nothing is saved.
                result.Set(false, 10002, "请输入正则错误提示!");
                return result;
            }
            // The duplicate check is per form. The same Name may exist in another form, but not
            // twice under one WebFormTypeId.
            if (GetModelbyName(model.WebFormTypeId, model.Name) != null)
            {
                result.Set(false, 10003, "该表单已存在该字段信息!");
                return result;
            }
            // Add time and client IP are set on the server just before the insert and are not
            // taken from the request.
            model.AddTime = TimeHelper.Now;
            model.AddIp = IPUrlHelper.GetIP();
            // The service's return value becomes the model's ID. A value of 0 or less is treated
            // as failure and leaves the cache untouched.
            model.ID = WebFormParamServices.Insert(model);
            if (model.ID > 0)
            {
                RemoveCache();
                result.Set(true, 10004, "操作成功！", model);
            }
            else
            {
                result.Set(false, 10005, "操作失败！");
            }
            return result;
        }
        #endregion

        #region 改
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model">WebFormParam实体</param>
        /// <returns></returns>
        public static ResultModel Update(WebFormParam model, long webId)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, 10000, "获取信息失败！");
                return result;
            }
            result = GetFormValidator(webId, "1").Check(model);
            if (!result.success)
            {
                return result;
            }
            result.Set(Command);
            //正则表达式判断
            if (model.ValidList != RegexEnum.None && string.IsNullOrWhiteSpace(model.ValidError))
            {
                result.Set(false, 10002, "请输入正则错误提示!");
                return result;
            }
            // A row with the same form and name is allowed only when it is the row being edited,
            // matched by ID.
            WebFormParam model1 = GetModelbyName(model.WebFormTypeId, model.Name);
            if (model1 != null && model1.ID != model.ID)
            {
                result.Set(false, 10001, "该表单已存在该字段信息!");
                return result;
            }
            // Loads the stored row scoped to the resolved site, so an ID that belongs to another
            // site's form gives "not found" (2002).
            model1 = GetModelbyId(model.ID, WebInfoManager.GetRealDataWebId(webId));
            if (model1 == null)
            {
                result.Set(false, 2002, "未找到该信息！");
                return result;
            }
            // Copies values from the incoming model onto the stored row, driven by the validator's
            // items; model1, not model, is what gets saved and returned.
            UI.SetChangeValue(model1, model, GetFormValidator(webId, "1").GetFormValidatorItemArray());
            if (WebFormParamServices.Update(model1))
            {
                RemoveCache();
                result.Set(true, 10002, "操作成功！", model1);
            }
            else
            {
                result.Set(false, 10003, "操作失败！");
            }
            return result;
        }
        #endregion

        #region 查
        /// <summary>
        /// 根据ID获取数据
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static WebFormParam GetModelbyId(long ID)
        {
            // Unscoped lookup by ID alone; the two-argument overload adds the site check through
            // the owning form.
            return WebFormParamServices.GetModelbyId(ID);
        }
        /// <summary>
        /// 根据ID获取数据
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static WebFormParam GetModelbyId(long id, long webId)
        {
            // A count of 1 ordered by ID gives at most one row. The filter goes through
            // WebFormType to match the owning site, so a row whose form is in another site returns
            // null.
            IList<WebFormParam> models = WebFormParamManager.GetAllList(1, li => li.ID == id && li.WebFormType.WebInfoId == webId, m => m.ID);
            if (models != null && models.Count() > 0)
            {
                return models[0];
            }
            return null;
        }
        /// <summary>
        /// 根据表单ID和字段名获取数据
        /// </summary>
        /// <returns></returns>
        public static WebFormParam GetModelbyName(long lid, string name)
        {
            // Used by Insert and Update for the duplicate-name check; lid is the form ID and the
            // match on Name is exact.
            IList<WebFormParam> models = WebFormParamManager.GetAllList(1, li => li.WebFormTypeId == lid && li.Name == name, m => m.ID);
            if (models != null && models.Count() > 0)
            {
                return models[0];
            }
            return null;
        }
        /// <summary>
        /// 有缓存:根据ID获取数据
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static WebFormParam GetModelbyCacheId(long id)
        {
            // Example: id 15 gives the key "WebFormParam_15", which matches the prefix that
            // RemoveCache clears.
            string key = Command + "_" + id;
            WebFormParam model = (WebFormParam)CacheHelper.Get(key);
            if (model == null)
            {
                model = GetModelbyId(id);
                // Only found rows are cached, so an unknown ID goes to the database on every call.
                if (model != null)
                {
                    CacheHelper.Set(key, model);
                }
            }
            return model;
        }
        #endregion

        #region 删
        /// <summary>
        /// 根据ID删除数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id, long webId)
        {
            ResultModel result = new ResultModel(Command);
            // Scoped by site first; an ID from another site's form is reported as missing with
            // code 3000.
            WebFormParam model = GetModelbyId(id, WebInfoManager.GetRealDataWebId(webId));
            if (model == null)
            {
                result.Set(false, 3000, "该条信息不存在！");
                return result;
            }
            // Also requires the owning form to load through the form-type cache; if it does not,
            // the result is the same 3000 message as a missing field.
            if (WebFormTypeManager.GetModelbyCacheId(model.WebFormTypeId)==null)
            {
                result.Set(false, 3000, "该条信息不存在！");
                return result;
            }
            // Deletes by the bare ID; the site scoping was already done by the lookups above.
            if (WebFormParamServices.DeletebyId(id))
            {
                RemoveCache();
                result.Set(true, 3002, "操作成功！成功删除了1条数据！");
            }
            else
            {
                result.Set(false, 3003, "操作失败！");
            }
            return result;
        }

        /// <summary>
        /// 根据ID列表删除数据
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist, long webId)
        {
            ResultModel result = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 4000, "请选择要删除的信息！"); return result;
            }
            // The site's forms set which IDs may be deleted. If the dictionary is null,
            // formTypeIds stays empty and the query below matches nothing.
            Dictionary<long, string> formTypeDic = WebFormTypeManager.GetDictionaryList(WebInfoManager.GetRealDataWebId(webId));
            List<long> formTypeIds = new List<long>();
            if (formTypeDic != null)
            {
                foreach (KeyValuePair<long, string> itemForm in formTypeDic)
                {
                    formTypeIds.Add(itemForm.Key);
                }
            }
            // Keeps only requested IDs whose form belongs to this site. IDs that fail the filter
            // are dropped without notice, and if none remain the result is the same 4000 as an
            // empty request.
            IList<WebFormParam> models = WebFormParamManager.GetAllList(0, li => formTypeIds.Contains(li.WebFormTypeId) && idlist.Contains(li.ID));
            if (models == null || models.Count == 0)
            {
                result.Set(false, 4000, "请选择要删除的信息！"); return result;
            }
            List<long> deleteList = new List<long>();
            foreach (WebFormParam li in models)
            {
                // Only IDs confirmed by the scoped query go to the delete call, never idlist
                // itself.
                deleteList.Add(li.ID);
            }
            if (WebFormParamServices.DeleteList(deleteList))
            {
                RemoveCache();
                result.Set(true, 3004, "操作成功！");
            }
            else
            {
                result.Set(false, 3005, "操作失败！");
            }
            return result;
        }

        /// <summary>
        /// 根据ID列表复制数据
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel CopyList(IList<long> idlist, long webId)
        {
            ResultModel result = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 5000, "请选择要复制的信息！"); return result;
            }
            long realId = WebInfoManager.GetRealDataWebId(webId);
            // The join through WebFormType limits copying to fields of the resolved site's forms.
            IList<WebFormParam> models = WebFormParamManager.GetAllList(0, li => idlist.Contains(li.ID) && li.WebFormType.WebInfoId == realId);
            if (models == null || models.Count == 0)
            {
                result.Set(false, 5002, "请选择要复制的信息！"); return result;
            }
            List<WebFormParam> newModels = new List<WebFormParam>();
            foreach (WebFormParam li in models)
            {
                // Each row is copied onto a fresh object with CopyToModel. Unlike Insert, this
                // path runs no validator and no duplicate-name check before saving.
                newModels.Add(li.CopyToModel(new WebFormParam()));
            }
            // All copies are saved in one InsertList call, and the cache is cleared only if that
            // call returns true.
            if (WebFormParamServices.InsertList(newModels))
            {
                RemoveCache();
                result.Set(true, 5003, "操作成功！");
            }
            else
            {
                result.Set(false, 5004, "操作失败！");
            }
            return result;
        }

        #endregion

        #region 查询列表

        /// <summary>
        /// 分页:根据条件查询列表
        /// </summary>
        /// <param name="pageSize">每页大小</param>
        /// <param name="pageIndex">当前页</param>
        /// <param name="doCount">总数量</param>
        /// <param name="LinqWhere">查询条件</param>
        /// <returns></returns>  
        public static IList<WebFormParam> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<WebFormParam, object>> linqOrder = null, bool isDesc = false
            , Expression<Func<WebFormParam, bool>> linqWhere = null)
        {
            // Paged query passed through unchanged; doCount receives the total number of matches.
            return MySystemDataServiceBase<WebFormParam>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary>
        /// 分页:根据条件查询列表
        /// </summary>
        /// <param name="pageSize">每页大小</param>
        /// <param name="pageIndex">当前页</param>
        /// <param name="doCount">总数量</param>
        /// <param name="LinqWhere">查询条件</param>
        /// <returns></returns>  
        public static IList<WebFormParam> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<System.Func<WebFormParam, object>>, bool> linqOrder, Expression<Func<WebFormParam, bool>> linqWhere = null)
        {
            // Same paged query, with ordering given as a dictionary of expressions to bool flags
            // and passed on unchanged.
            return MySystemDataServiceBase<WebFormParam>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// 不分页:根据条件查询列表
        /// </summary>
        /// <param name="count">数量:0则不限</param>
        /// <param name="Count"></param>
        /// <param name="LinqWhere">查询条件</param>
        /// <returns></returns> 
        public static IList<WebFormParam> GetAllList(int count = 0, Expression<Func<WebFormParam, bool>> linqWhere = null, Expression<Func<WebFormParam, object>> linqOrder = null, bool isDesc = false)
        {
            // This class calls it with count 0 for whole lists and with count 1 for single-row
            // lookups.
            return MySystemDataServiceBase<WebFormParam>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        /// <summary>
        /// 不分页:根据条件查询列表
        /// </summary>
        /// <param name="count">数量:0则不限</param>
        /// <param name="Count"></param>
        /// <param name="LinqWhere">查询条件</param>
        /// <returns></returns>  
        public static IList<WebFormParam> GetAllList(int count, Expression<Func<WebFormParam, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<System.Func<WebFormParam, object>>, bool> linqOrder)
        {
            // Dictionary-ordering variant of the unpaged query, passed through unchanged.
            return MySystemDataServiceBase<WebFormParam>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 有缓存:根据栏目ID获取列表
        /// </summary>
        /// <param name="lid"></param>
        /// <returns></returns>
        public static IList<WebFormParam> GetCacheList(long lid)
        {
            // Example: lid 3 gives "WebFormParam_GetCacheList_3". A lid of 0 or less adds no form
            // filter, so its key holds fields of every form.
            string key = Command + "_GetCacheList_" + lid;
            IList<WebFormParam> models = (IList<WebFormParam>)CacheHelper.Get(key);
            if (models == null)
            {
                // Starts from an always-true predicate so a condition can be added with And only
                // when lid is positive.
                Expression<Func<WebFormParam, bool>> linqWhere = MyExtensions.True<WebFormParam>();
                if (lid > 0)
                {
                    linqWhere = linqWhere.And(m => m.WebFormTypeId == lid);
                }
                // Sorted ascending by Pid, the same sort value shown in the grid.
                models = GetAllList(0, linqWhere, m => m.Pid);
                // An empty result is not cached, so a form with no fields is queried again on each
                // call.
                if (models != null && models.Count > 0)
                {
                    CacheHelper.Set(key, models);
                }
            }
            return models;
        }
        #endregion

        #region 统计
        /// <summary>
        /// 总记录数
        /// </summary>
        /// <param name="category"></param>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static long GetCount(Expression<Func<WebFormParam, bool>> linqWhere = null)
        {
            // The filter is passed through unchanged to the data layer's count.
            return MySystemDataServiceBase<WebFormParam>.GetCount(linqWhere);
        }
        #endregion
    }
}
