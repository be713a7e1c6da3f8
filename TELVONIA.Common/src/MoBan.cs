using System.Collections.Generic;

namespace TELVONIA.Common
{
    /// <summary>
    /// 模板类型
    /// </summary>
    public class MoBan
    {
        public string guid { get; set; }
        /// <summary>
        /// 模板名称
        /// </summary>
        public string templateName { get; set; }
        /// <summary>
        /// 模板类型
        /// </summary>
        public string templateType { get; set; }
        /// <summary>
        /// 模板描述
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// 模板章节
        /// </summary>
        public List<ChapterInfo> chapterInfoList { get; set; }
        /// <summary>
        /// 文档版本号
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// 自定义域
        /// </summary>
        public List<CustomDomain> customDomainList { get; set; }
        /// <summary>
        /// 模板路径
        /// </summary>
        public string zipPath { get; set; }
        /// <summary>
        /// 项目类型 项目审核/处置评估/事件核查
        /// </summary>
        public string projectType { get; set; }
        /// <summary>
        /// 是否经过【发版前自检】
        /// </summary>
        public bool hasValidated { get; set; }

    }
}
