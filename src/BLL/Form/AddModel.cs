using System.Web;

namespace Lanravia.BLL.Form
{
    /// <summary>
    /// The model of a back-office form page (~/Views/Manager/Add.cshtml).
    /// </summary>
    public class AddModel : ListModel
    {
        public AddModel(WebInfo webInfo, string title) : base(webInfo, title)
        {
        }
        /// <summary>
        /// The form's markup.
        /// </summary>
        public IHtmlString FormItemList { get; set; } = new HtmlString(string.Empty);
    }
}
