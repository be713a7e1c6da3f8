/*
 * Pairs a status string with a string-to-string map of field data.
 */
using System.Collections.Generic;

namespace TELVONIA.Common.DTO
{
    public class FieldDataDTO
    {
        public string Status { get; set; }
        public Dictionary<string, string> Data { get; set; }
    }
}
