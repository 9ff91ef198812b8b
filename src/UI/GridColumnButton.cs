using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// A button in each grid row; Url is a page of Controller, "{id}" standing for the row's value.
    /// </summary>
    public class GridColumnButton : GridColumn
    {
        public GridColumnButton(string controller, GridColumnButtonType type, string display, string name, GridServiceFun fun, string icon, string url,
            string cssClass = "", bool sortable = false, string align = "center", int width = 60, bool hide = false, bool isHtml = false)
            : base(display, name, fun, sortable, align, width, hide, isHtml, cssClass)
        {
            Controller = controller;
            Type = type;
            Icon = icon;
            Url = url;
        }
        public string Controller { get; private set; }
        public GridColumnButtonType Type { get; private set; }
        public string Icon { get; private set; }
        public string Url { get; private set; }
    }
}
