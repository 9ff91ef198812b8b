namespace Lanravia
{
    /// <summary>
    /// The settings of Web.config's appSettings that the module reads.
    /// </summary>
    public class WebConfigModel
    {
        /// <summary>
        /// Debug mode: shows the developer tools, such as copying form fields.
        /// </summary>
        public bool isDeBug { get; set; }
    }
}
