/*
 * Public-field record for one section: group flag, group name and GUID, number, name, GUID,
 * selection state, an untyped field fag, and the table editing type.
 */
namespace TELVONIA.Common
{
    public class SectionInfo
    {
        public bool hasSectionGroup;
        public string sectionGroup;
        public string sectionGroupGuid;
        public string number;
        public string name;
        public string guid;
         
        public bool isSelected;
        public object fag;
        //正文编辑器 表格编辑类型
        public FormZTBTypeEnum formZTBType;
    }
}
