/*
 * Holds one contract chapter: its id, number and name, its edit-permission list, and its start,
 * end and index integers.
 */
using System.Collections.Generic;

namespace TELVONIA.Common
{
    public class ChapterInfo 
    {
        public string id { get; set; }
        public int number { get; set; }
        public string chapterName { get; set; }
        public List<EditAuthority> operationAuthority { get; set; }
        public int start { get; set; }
        public int end { get; set; }
        public int index { get; set; }
    }
}
