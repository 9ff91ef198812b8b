using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// A toolbar button of the grid: opens a page of Controller, or posts the chosen rows' ids to
    /// an API of it.
    /// </summary>
    public class GridButton
    {
        public GridButton(string controller, GridButtonType type, string name, string display, string action, string icon, string cssClass)
        {
            Controller = controller;
            Type = type;
            Name = name;
            Display = display;
            Action = action;
            Icon = icon;
            CssClass = (cssClass ?? string.Empty).Trim();
        }
        public string Controller { get; private set; }
        public GridButtonType Type { get; private set; }
        public string Name { get; private set; }
        public string Display { get; private set; }
        public string Action { get; private set; }
        public string Icon { get; private set; }
        public string CssClass { get; private set; }
    }
}
