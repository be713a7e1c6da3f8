/*
 * Describes one attachment file: its identifier, stored path, title, name and extension, plus two
 * type fields and the ztbtype value. Flag marks the file as existing, deleted or newly added, so
 * one list can carry all three kinds.
 */
using System;

namespace TELVONIA.Common
{
    public class AttachFile
    {
        /// <summary>
        /// guid
        /// </summary>
        public string Guid { get; set; }
        /// <summary>
        /// 路径
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string FileTitle { get; set; }
        /// <summary>
        /// 文件
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 扩展名
        /// </summary>
        public string Extension { get; set; }
        /// <summary>
        /// 文件类型
        /// </summary>
        public int FileType { get; set; }

        public string Type { get; set; }
        //0 原有文件 1删除的文件 2新增的文件
        public int Flag { get; set; }
        /// <summary>
        /// 公示公告传入的字段
        /// </summary>
        public string ztbtype { get; set; }
    }
}
