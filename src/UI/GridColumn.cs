namespace Lanravia
{
    /// <summary>
    /// A grid column: its header, the row value it shows and its layout.
    /// </summary>
    public class GridColumn
    {
        public GridColumn(string display, string name, GridServiceFun fun, bool sortable, string align, int width, bool hide = false, bool isHtml = false, string cssClass = "")
        {
            Display = display;
            Name = name;
            Fun = fun;
            Sortable = sortable;
            Align = align;
            Width = width;
            Hide = hide;
            IsHtml = isHtml;
            CssClass = cssClass ?? string.Empty;
        }
        public string Display { get; private set; }
        public string Name { get; private set; }
        public GridServiceFun Fun { get; private set; }
        public bool Sortable { get; private set; }
        public string Align { get; private set; }
        public int Width { get; private set; }
        public bool Hide { get; private set; }
        /// <summary>
        /// Whether the value is shown as markup rather than as text.
        /// </summary>
        public bool IsHtml { get; private set; }
        public string CssClass { get; private set; }
    }
}
