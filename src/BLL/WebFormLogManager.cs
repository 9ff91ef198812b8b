/*
 * Handles the entries visitors post to a site's web forms. Insert validates a posted entry against
 * the form's cached add-form validator, fills its system columns, tries the notification mail
 * through SendEmail, and stores the row with its mail outcome. UploadFormFile stores a visitor's
 * attachment under a per-day folder with a random name. GetGrid builds the back-office list of one
 * form's entries from the fields that form marks IsListShow, adding View and Delete buttons only
 * for an admin holding that form's check keys. GetModelbyId, ViewbyId and DeleteList only act on
 * entries whose form belongs to the site id that WebInfoManager.GetRealDataWebId returns.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text;
using System.Web;
using System.Web.Hosting;
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.MySystemData;

namespace Lanravia.BLL
{
    /// <summary>
    /// Entries visitors submit to the web forms: the visitor post and upload, and the back-office
    /// list, view and delete of one form's entries.
    /// </summary>
    public class WebFormLogManager
    {
        /// <summary>
        /// Used as the ResultModel name and as the prefix of the grid's action paths, e.g.
        /// "WebFormLogList/7", "WebFormLogView/7" and "WebFormLogDelete/7" for form 7.
        /// </summary>
        private static string Command = "WebFormLog";

        /// <summary>
        /// File types the server would run as code; they are not taken as uploads.
        /// </summary>
        private static readonly string[] CodeExtensions = { ".aspx", ".asax", ".ascx", ".ashx", ".asmx", ".axd", ".master", ".svc", ".cshtml", ".vbhtml", ".config", ".cs", ".vb", ".dll", ".exe", ".asp", ".php", ".jsp", ".cgi", ".pl", ".py", ".sh" };

        /// <summary>
        /// The columns of an entry that a form field can bind to.
        /// </summary>
        public static Dictionary<string, string> GetColumnList()
        {
            // These columns are filled by Insert and SendEmail, not by the visitor, so no form
            // field is offered them.
            string[] system = { "ID", "WebFormTypeId", "addTime", "addIp", "IsView", "SendEmailStatus", "EmailMsg" };
            // Each remaining column name is both key and value, e.g. a column "Phone" gives the
            // pair "Phone" to "Phone".
            return WebFormLogServices.GetDataColumn().Keys.Where(k => !system.Contains(k)).ToDictionary(k => k, k => k);
        }

        /// <summary>
        /// The entries grid of a form: its fields marked IsListShow, the time and read state.
        /// </summary>
        public static UIContextBase.FlexiGrid GetGrid(long webId, long webFormTypeId)
        {
            UIContextBase.FlexiGrid grid = UIContextBase.SimpleGrid("WebForm_ApiManager", Command + "List/" + webFormTypeId)
                .SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<WebFormLog>(m => m.ID), false, "left", 50));
            // A null field list counts as empty, so a form with no fields still gets the ID, time
            // and state columns.
            foreach (WebFormParam param in WebFormParamManager.GetCacheList(webFormTypeId) ?? new List<WebFormParam>())
            {
                if (param.IsListShow)
                {
                    string name = param.Name;
                    // The cell text is read from the entry by the field's name when each row is
                    // rendered.
                    grid.AddGridColumn(new GridColumn(param.Title, name, GridServiceFun.Creat<WebFormLog>(m => UIContextBase.FormValidator.GetValueText(m, name)), false, "left", 150));
                }
            }
            grid.AddGridColumn(new GridColumn("提交时间", "addTime", GridServiceFun.Creat<WebFormLog>(m => TimeHelper.FormatTime(m.addTime)), false, "center", 130))
                .AddGridColumn(new GridColumn("状态", "IsView", GridServiceFun.Creat<WebFormLog>(m => m.IsView ? "已读" : "未读"), false, "center", 60));

            // With no signed-in admin, the grid is built without the View and Delete buttons.
            AuthorizeIdentity<PermissionsAdmin> princ = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (princ != null && princ.UserModel != null)
            {
                // The check keys are per form, e.g. form 7 needs "webformlogview_7"; CheckMenus
                // also accepts "*" and ignores case.
                if (AdminHelper.CheckMenus(princ.UserModel, "webformlogview_" + webFormTypeId).success)
                {
                    grid.AddGridColumnButton(new GridColumnButton("WebForm_Manager", GridColumnButtonType.ToPageForm, "查看", "View_ID",
                        GridServiceFun.Creat<WebFormLog>(m => m.ID), "view", Command + "View/" + webFormTypeId + "?id={id}"));
                }
                if (AdminHelper.CheckMenus(princ.UserModel, "webformlogdelete_" + webFormTypeId).success)
                {
                    grid.AddGridButton(new GridButton("WebForm_ApiManager", GridButtonType.ToAjax, "Delete", "删除", Command + "Delete/" + webFormTypeId, "delete", " "));
                }
            }
            // The read-state search sends the strings "false" or "true"; the others are free text
            // for a keyword and a time range.
            grid.AddGridSearch(new GridSearch(DoNetControl.input, true, "title", "关键字", "", 0, "", ""))
                .AddGridSearch(new GridSearch(DoNetControl.select, false, "IsView", "查看状态", "", 0, new Dictionary<string, string> { { "false", "未读" }, { "true", "已读" } }, ""))
                .AddGridSearch(new GridSearch(DoNetControl.input, true, "MinTime", "开始时间", "", 0, "", ""))
                .AddGridSearch(new GridSearch(DoNetControl.input, true, "MaxTime", "结束时间", "", 0, "", ""));
            return grid;
        }

        /// <summary>
        /// The read-only form an entry is shown with.
        /// </summary>
        public static UIContextBase.FormValidator GetViewFormValidator(long webId, long webFormTypeId, string groupName)
        {
            return WebFormTypeManager.GetCacheGetViewFormValidator(webId, webFormTypeId, groupName);
        }

        /// <summary>
        /// Stores a visitor's entry after checking it against the form's fields, and sends the
        /// notification mail when the form asks for it; the answer carries the form's Success or
        /// Fail text.
        /// </summary>
        public static ResultModel Insert(WebFormLog model, long webInfoId, long webFormTypeId)
        {
            ResultModel result = new ResultModel(Command);
            // A post that did not bind to an entry is refused before any validation.
            if (model == null)
            {
                return result.Set(false, 10000, "获取信息失败！");
            }
            // Validation uses the form's add validator for group "1"; a failed check is returned
            // unchanged, so the visitor sees its message.
            result = WebFormTypeManager.GetCacheGetAddFormValidator(webInfoId, webFormTypeId, "1").Check(model);
            if (!result.success)
            {
                return result;
            }
            result.Set(Command);
            WebFormType form = WebFormTypeManager.GetModelbyCacheId(webFormTypeId);
            // Whatever the visitor posted for the system columns is overwritten: ID 0 so a new row
            // is inserted, and only WebFormTypeId links the entry to its form.
            model.ID = 0;
            model.WebFormTypeId = webFormTypeId;
            model.WebFormType = null;
            model.addTime = TimeHelper.Now;
            model.addIp = IPUrlHelper.GetIP();
            model.IsView = false;
            // The mail is tried before the insert so that SendEmailStatus and EmailMsg are stored
            // with the row; a failed mail does not stop the insert.
            SendEmail(form, model);
            // Insert returns the new ID; a value of 0 or less is treated as a failed insert and
            // answered with the form's Fail text.
            model.ID = WebFormLogServices.Insert(model);
            if (model.ID > 0)
            {
                return result.Set(true, 10002, form.Success, model);
            }
            return result.Set(false, 10003, form.Fail);
        }

        /// <summary>
        /// Mails the entry's fields to each address of the form's Email lines, and records the
        /// outcome in SendEmailStatus and EmailMsg.
        /// </summary>
        private static void SendEmail(WebFormType form, WebFormLog model)
        {
            // Cleared first so a value posted by the visitor is never stored as the mail message.
            model.EmailMsg = string.Empty;
            if (!form.IsSendEmail)
            {
                model.SendEmailStatus = SendEmailStatus.未发送;
                return;
            }
            try
            {
                // The sender comes from the smtp section of the config; SmtpClient built with no
                // arguments also takes its host settings from that section.
                SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                StringBuilder body = new StringBuilder();
                foreach (WebFormParam param in WebFormParamManager.GetCacheList(form.ID) ?? new List<WebFormParam>())
                {
                    // One line per form field, e.g. "Name：value", in the order of the cached field
                    // list.
                    body.AppendLine(param.Title + "：" + UIContextBase.FormValidator.GetValueText(model, param.Name));
                }
                body.AppendLine("提交时间：" + TimeHelper.FormatTime(model.addTime) + "  IP：" + model.addIp);
                using (MailMessage mail = new MailMessage { From = new MailAddress(smtp.From), Subject = form.Title, Body = body.ToString(), BodyEncoding = Encoding.UTF8, SubjectEncoding = Encoding.UTF8 })
                using (SmtpClient client = new SmtpClient())
                {
                    foreach (string address in form.Email.Split('\n').Select(a => a.Trim()).Where(a => a.Length > 0))
                    {
                        mail.To.Add(address);
                    }
                    client.Send(mail);
                }
                model.SendEmailStatus = SendEmailStatus.发送成功;
            }
            catch (Exception ex)
            {
                model.SendEmailStatus = SendEmailStatus.发送失败;
                model.EmailMsg = ex.Message;
            }
        }

        /// <summary>
        /// Saves a visitor's file under ~/Upload/WebForm/{day}/; the answer's content is the
        /// address it is served at.
        /// </summary>
        public static ResultModel UploadFormFile(HttpPostedFile file)
        {
            ResultModel result = new ResultModel("UploadFormFile");
            if (file == null || string.IsNullOrEmpty(file.FileName))
            {
                return result.Set(false, 10000, "请选择要上传的文件！");
            }
            // Lowercased so ".ASPX" matches the list; a name with no extension gives an empty
            // string, which is not in the list.
            string extension = Path.GetExtension(file.FileName).ToLowerInvariant();
            if (CodeExtensions.Contains(extension))
            {
                return result.Set(false, 10001, "不允许上传该类型的文件！");
            }
            // One folder per day, named by the date as yyyyMMdd; CreateDirectory does nothing when
            // it already exists.
            string folder = "/Upload/WebForm/" + TimeHelper.Now.ToString("yyyyMMdd") + "/";
            string physical = HostingEnvironment.MapPath("~" + folder);
            Directory.CreateDirectory(physical);
            // The visitor's file name is dropped: a 32-hex-digit GUID plus the extension keeps two
            // uploads from ever sharing a name.
            string name = Guid.NewGuid().ToString("N") + extension;
            file.SaveAs(Path.Combine(physical, name));
            // The content is the site-relative address, "/Upload/WebForm/" then the day folder and
            // the generated name.
            return result.Set(true, 0, "上传成功！", folder + name);
        }

        /// <summary>
        /// An entry of a form of the site, or null.
        /// </summary>
        public static WebFormLog GetModelbyId(long webId, long id)
        {
            // Entries are matched against the site id this call returns, not the one passed in.
            webId = WebInfoManager.GetRealDataWebId(webId);
            // The site is checked through the entry's form, so an id of another site's entry gives
            // null.
            IList<WebFormLog> list = MySystemDataServiceBase<WebFormLog>.GetAllList(1, li => li.ID == id && li.WebFormType.WebInfoId == webId, m => m.ID);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// Marks an entry of the form as read.
        /// </summary>
        public static ResultModel ViewbyId(long webId, long webFormTypeId, long id)
        {
            webId = WebInfoManager.GetRealDataWebId(webId);
            ResultModel result = new ResultModel(Command);
            // The form id is checked too, so an entry id of another form is reported as not found.
            IList<WebFormLog> list = MySystemDataServiceBase<WebFormLog>.GetAllList(1, li => li.ID == id && li.WebFormTypeId == webFormTypeId && li.WebFormType.WebInfoId == webId, m => m.ID);
            if (list.Count == 0)
            {
                return result.Set(false, 2002, "未找到该信息！");
            }
            // An entry that is already read is still written again with IsView true.
            list[0].IsView = true;
            return WebFormLogServices.Update(list[0]) ? result.Set(true, 10002, "操作成功！") : result.Set(false, 10003, "操作失败！");
        }

        /// <summary>
        /// Deletes those of the ids that are entries of the form of the site.
        /// </summary>
        public static ResultModel DeleteList(long webId, long webFormTypeId, IList<long> idlist)
        {
            webId = WebInfoManager.GetRealDataWebId(webId);
            ResultModel result = new ResultModel(Command);
            // A null or empty id list is refused before any query is made.
            if (idlist == null || idlist.Count == 0)
            {
                return result.Set(false, 4000, "请选择要删除的信息！");
            }
            // Ids that are not entries of this form on this site are dropped here, e.g. ids 5, 6
            // and 9 where only 5 and 6 match deletes those two and reports success.
            IList<WebFormLog> list = MySystemDataServiceBase<WebFormLog>.GetAllList(0, li => li.WebFormTypeId == webFormTypeId && li.WebFormType.WebInfoId == webId && idlist.Contains(li.ID));
            if (list.Count == 0)
            {
                return result.Set(false, 4000, "请选择要删除的信息！");
            }
            if (WebFormLogServices.DeleteList(list.Select(m => m.ID).ToList()))
            {
                return result.Set(true, 3004, "操作成功！");
            }
            return result.Set(false, 3005, "操作失败！");
        }

        /// <summary>
        /// 分页:根据条件查询列表
        /// </summary>
        public static IList<WebFormLog> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<WebFormLog, object>>, bool> linqOrder, Expression<Func<WebFormLog, bool>> linqWhere = null)
        {
            // A paged query: doCount receives the total count of matching rows, and a null filter
            // matches every entry.
            return MySystemDataServiceBase<WebFormLog>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
    }
}
