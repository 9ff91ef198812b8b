namespace Lanravia
{
    /// <summary>
    /// A module's part of the site copy: the wider program calls Copy for each module when a site
    /// is made from another one.
    /// </summary>
    public abstract class ICopyWebInfo
    {
        /// <summary>
        /// 复制站点数据
        /// </summary>
        /// <param name="newWebInfo">新站点</param>
        /// <param name="oldWebInfo">源站点</param>
        public abstract void Copy(WebInfo newWebInfo, WebInfo oldWebInfo);
    }
}
