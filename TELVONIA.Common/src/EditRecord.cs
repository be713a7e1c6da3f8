/*
 * Records one edit: its EditTypeEnum kind, its content type, its start and temporary start
 * indices, its length and an info string.
 */
namespace TELVONIA.Common
{
    /// <summary>
    /// 修改记录
    /// </summary>
    public class EditRecord
    {
        public EditTypeEnum EditType { get; set; }
        public int TempStartIndex { get; set; }
        public int StartIndex { get; set; }
        public ContentTypeEnum ContentType { get; set; }
        public int Length { get; set; }
        public string Info { get; set; }
    }
}
