namespace TELVONIA.Common
{
    /// <summary>
    /// 项目符号
    /// </summary>
    public class BulletsFormat
    {
        /// <summary>
        /// 编号符
        /// </summary>
        public char BulletCharacter { get; set; }

        /// <summary>
        /// 编号的大小
        /// </summary>
        public int BulletSize { get; set; }

        /// <summary>
        /// 数字的字符后缀
        /// </summary>
        public char CharAfterNumber { get; set; }

        /// <summary>
        /// 数字的字符前缀
        /// </summary>
        public char CharBeforeNumber { get; set; }

        /// <summary>
        /// 数字起始值
        /// </summary>
        public int FirstNumber { get; set; }

        /// <summary>
        /// 编号符字体
        /// </summary>
        public string FontName { get; set; }

        /// <summary>
        /// 编号的缩进
        /// </summary>
        public int HangingIndent { get; set; }

        /// <summary>
        /// 编号格式
        /// </summary>
        public int FormatCharacter { get; set; }

        /// <summary>
        /// 编号的左缩进
        /// </summary>
        public int LeftIndent { get; set; }

        /// <summary>
        /// 列表级别
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 数字的格式
        /// </summary>
        public int NumberFormat { get; set; }
       
        /// <summary>
        /// 子层级编号是否重新编号
        /// </summary>
        public bool RestartNumbering { get; set; }

        /// <summary>
        /// 数字后的文本
        /// </summary>
        public string TextAfterNumber { get; set; }

        /// <summary>
        /// 数字前的文本
        /// </summary>
        public string TextBeforeNumber { get; set; }

        /// <summary>
        /// 列表类型
        /// </summary>
        public int ListType { get; set; }
    }
}
