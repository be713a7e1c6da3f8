using System;

namespace TELVONIA.Common.DTO
{
    /// <summary>
    /// Describes one template for listing: its identifier, name, description, version, message ID
    /// and category labels, plus a selection flag.
    /// </summary>
    public class TemplateDTO
    {
        public string Aguid { get; set; }
        public string TemplateName { get; set; }
        public string TemplateDescription { get; set; }
        public string Version { get; set; }
        public string MessageID { get; set; }
        public string CategoryText { get; set; }
        public string SubCategoryText { get; set; }
        public bool isSelected { get; set; }
    }
}
