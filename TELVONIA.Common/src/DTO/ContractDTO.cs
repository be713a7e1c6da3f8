/*
 * Carries one contract row for a list: the names and identifiers of its project, item and contract
 * template, plus its version and description.
 */
using System;
namespace TELVONIA.Common.DTO
{
    public class ContractDTO
    {
        public int ID { get; set; }
        public string ProjectAguid { get; set; }
        public string ProjectType { get; set; }
        public string Name { get; set; }
        public string ItemAguid { get; set; }
        public string ItemName { get; set; }
        public string ContractTemplateName { get; set; }
        public string ContractTemplateAguid { get; set; }
        public string TemplateDescription { get; set; }
        public string Version{ get; set; }
        /// <summary>
        /// 记录总数
        /// </summary>
        public int TotalCount { get; set; }
        public int RowNumber { get; set; }
        public bool isSelected { get; set; }
    }
}
