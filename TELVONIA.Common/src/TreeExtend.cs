/*
 * Public-field wrapper for one tree node: its depth and number string, the XML node, its chapter
 * or section info, node type, and file flags, title and path. FilePath and FileType start as empty
 * strings.
 */
namespace TELVONIA.Common
{
    /// <summary>
    /// 树形目录结构数据包装类（用于转换单节点在treeview条件下的深度和编号）
    /// </summary>
   public class TreeExtend
    {
        public int deep;
        public string number;
        public System.Xml.XmlNode node;
        public ChapterInfo ci;
        public SectionInfo si;
        public TreeNodeType nodeType;
        //文件名称与附件名称相同
        public bool isFileAttach;
        //是否是文件
        public bool isFile;
        public string FileTitle;
        public string FilePath = "";
        public string FileType = "";


    }
}
