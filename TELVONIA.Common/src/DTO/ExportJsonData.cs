/*
 * Export payload with public fields: an item identifier, a template identifier, and two
 * string-keyed content maps.
 */
using System.Collections.Generic;
namespace TELVONIA.Common.DTO
{
    public class ExportJsonData
    {
        public string ProjectPackageItemguid;
        public string ContractTemplateAguid;
        public Dictionary<string, string> contractKeyContent;
        public Dictionary<string, string> biddingKeyContent;
    }
}
