using System;

namespace Lanravia
{
    /// <summary>
    /// A site of the system; serializable so it can be held in the cache.
    /// </summary>
    [Serializable]
    public class WebInfo : IModels
    {
        public long ID { get; set; }
        public string Title { get; set; } = string.Empty;
        /// <summary>
        /// An unavailable site answers 404 on every back-office page.
        /// </summary>
        public bool Status { get; set; }
        public Lanravia.Enum.CopyWebType CopyWebType { get; set; } = Lanravia.Enum.CopyWebType.None;
        /// <summary>
        /// The site whose data this site reads; itself or 0 for a site keeping its own data.
        /// </summary>
        public long CopyWebInfoId { get; set; }
        public Lanravia.Enum.LanguageType Language { get; set; } = Lanravia.Enum.LanguageType.zh_cn;
        /// <summary>
        /// Translations of the list search texts, one "text=translation" a line.
        /// </summary>
        public string ListSearchTranslate { get; set; } = string.Empty;
        public string ListButtonTranslate { get; set; } = string.Empty;
        public string ListGridTranslate { get; set; } = string.Empty;
        public string AlertTranslate { get; set; } = string.Empty;
        public string AddEditTranslate { get; set; } = string.Empty;
    }
}
