namespace TELVONIA.Common
{
    public class TextFormat
    {
        /// <summary>
        /// 基线
        /// </summary>
        public int Baseline { get; set; }
        /// <summary>
        /// 粗体
        /// </summary>
        public bool Bold { get; set; }
        /// <summary>
        /// 字体名称
        /// </summary>
        public string FontName { get; set; }
        /// <summary>
        /// 字体大小
        /// </summary>
        public int FontSize { get; set; }
        /// <summary>
        /// 文字前景颜色
        /// </summary>
        public System.Drawing.Color ForeColor { get; set; }
        /// <summary>
        /// 斜体
        /// </summary>
        public bool Italic { get; set; }
        /// <summary>
        /// 文字背景色
        /// </summary>
        public System.Drawing.Color TextBackColor { get; set; }
        /// <summary>
        /// 字体下划线
        /// </summary>
        public int Underline { get; set; }
        /// <summary>
        /// 删除线
        /// </summary>
        public bool Strikeout { get; set; }
        /// <summary>
        /// 上标
        /// </summary>
        public bool? Superscript { get; set; }
        /// <summary>
        /// 下标
        /// </summary>
        public bool? Subscript { get; set; }
    }
}
