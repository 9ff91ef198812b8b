using System.Web;

namespace Lanravia.BLL.Form
{
    /// <summary>
    /// The model of a back-office list page (~/Views/Manager/List.cshtml).
    /// </summary>
    public class ListModel
    {
        public ListModel(WebInfo webInfo, string title)
        {
            WebInfo = webInfo;
            Title = title;
        }
        public WebInfo WebInfo { get; private set; }
        public string Title { get; set; }
        /// <summary>
        /// The page's markup.
        /// </summary>
        public IHtmlString Content { get; set; } = new HtmlString(string.Empty);
        /// <summary>
        /// The script and style tags of the page's head.
        /// </summary>
        public IHtmlString ScriptCss { get; set; } = new HtmlString(string.Empty);
        /// <summary>
        /// Address of a back-office page of this site, e.g. "main" gives /manager/1/main.
        /// </summary>
        public string GetSysUrl(string name)
        {
            return "/manager/" + WebInfo.ID + "/" + name;
        }
    }
}
