using TXTextControl;
using System.Drawing;

namespace TELVONIA.Common
{
    public class ParaFormat
    {
        /// <summary>
        /// 绝对行距
        /// </summary>
        public int AbsoluteLineSpacing { get; set; }
        /// <summary>
        /// 行对齐方式
        /// </summary>
        public int Alignment { get; set; }
        /// <summary>
        /// 底部与下一段落之间的距离
        /// </summary>
        public int BottomDistance { get; set; }
        /// <summary>
        /// 段落不分页
        /// </summary>
        public bool KeepLinesTogether { get; set; }
        /// <summary>
        /// 将下一段落与该段落置于同一页
        /// </summary>
        public bool KeepWithNext { get; set; }
        /// <summary>
        /// 从左边距开始的缩进
        /// </summary>
        public int LeftIndent { get; set; }
        /// <summary>
        /// 行距（行距风格：最小、固定、多倍）
        /// </summary>
        public int LineSpacing { get; set; }
        /// <summary>
        /// 在当前段落前插入分页符
        /// </summary>
        public bool PageBreakBefore { get; set; }
        /// <summary>
        /// 从右边距开始的缩进
        /// </summary>
        public int RightIndent { get; set; }
        /// <summary>
        /// 该段落的边框（？距离）
        /// </summary>
        public int FrameDistance { get; set; }
        /// <summary>
        /// 只用于该段落的第一行的缩进
        /// </summary>
        public int HangingIndent { get; set; }
        /// <summary>
        /// 从段落开始为两端对齐
        /// </summary>
        public Justification Justification { get; set; }
        /// <summary>
        /// 定义制表符的位置
        /// </summary>
        public int[] TabPositions { get; set; }
        /// <summary>
        /// 定义制表符的类型
        /// </summary>
        public TabType[] TabTypes { get; set; }
        /// <summary>
        /// 顶部到前方段落之间的距离
        /// </summary>
        public int TopDistance { get; set; }
        /// <summary>
        /// 该段落的线宽（？）
        /// </summary>
        public int FrameLineWidth { get; set; }
        /// <summary>
        /// 该段落的颜色（？）
        /// </summary>
        public Color FrameLineColor { get; set; }
        /// <summary>
        /// 该段落的边框（？样式）
        /// </summary>
        public Frame Frame { get; set; }
        /// <summary>
        /// 段落的最小行数
        /// </summary>
        public int WidowOrphanLines { get; set; }
        /// <summary>
        /// 文本方向
        /// </summary>
        public Direction Direction { get; set; }
        /// <summary>
        /// 段落的背景色
        /// </summary>
        public Color BackColor { get; set; }
        /// <summary>
        /// 该段落的（？样式）
        /// </summary>
        public int FrameStyle { get; set; }

        public string FormattingStyle { get; set; }
    }
}
