/*
 * Plain holder for one project: several path strings, the original file name, a template GUID, a
 * saved flag, and the tab's file name backed by _projectName.
 */
namespace TELVONIA.Common
{
    public class ProjectInfo
    {
        private string _projectName;

        public string path { get; set; }
        public string realPath { get;set;}
        public string fileAsName { get; set; } // 文件原名称
        public string doubleClickPath { get; set; }

        public string templateGuid { get; set; }
        /// <summary>
        /// 保存状态 是否已保存
        /// </summary>
        public bool isSaved { get; set; }
        /// <summary>
        /// 对应当前tab文件名称
        /// </summary>
        public string ProjectName { get => _projectName; set => _projectName = value; }
    }
}
