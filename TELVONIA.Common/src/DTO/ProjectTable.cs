/*
 * Holds the name filters, sort order and paging state for a contract list, together with the
 * current page of ContractDTO rows.
 */
using System.Collections.Generic;

namespace TELVONIA.Common.DTO
{
    public class ProjectTable
    {
        public string ProjectName { get; set; }
        public string ItemName { get; set; }
        public List<ContractDTO> List { get; set; }
        /// <summary>
        /// The selection is stored as one string, not as a list.
        /// </summary>
        public string SelectedItems { get; set; }

        public string Orderby { get; set; }
        public int Page { get; set; }
        public int Limit { get; set; }
        public int TotalCount { get; set; }
    }
}
