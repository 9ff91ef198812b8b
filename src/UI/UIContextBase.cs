namespace Lanravia
{
    /// <summary>
    /// Builders of the back-office grid and form; the markup comes from SystemUIHelper.
    /// </summary>
    public static partial class UIContextBase
    {
        /// <summary>
        /// A grid whose rows are posted for to the list API controller/action.
        /// </summary>
        public static FlexiGrid SimpleGrid(string controller, string action)
        {
            return new FlexiGrid(controller, action);
        }
        /// <summary>
        /// An empty form under a group title and a name.
        /// </summary>
        public static FormValidator SimpleFormValidator(string title, string name)
        {
            return new FormValidator(title, name);
        }
    }
}
