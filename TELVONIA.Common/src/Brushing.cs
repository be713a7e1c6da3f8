namespace TELVONIA.Common
{
    /// <summary>
    /// 格式刷信息：是否开启、类型、使用次数及吸取到的段落、项目符号和字符格式
    /// </summary>
    public class Brushing
    {
        /// <summary>
        /// 是否进入刷子模式
        /// </summary>
        public bool inBrushing { get; set; }
        /// <summary>
        /// 刷子类型，取值见 BrushingType
        /// </summary>
        public int BrushingType { get; set; }
        /// <summary>
        /// 刷子使用次数
        /// </summary>
        public BrushingUseTimes BrushingUseTimes { get; set; }
        /// <summary>
        /// 段落格式
        /// </summary>
        public ParaFormat ParaFormat { get; set; }
        /// <summary>
        /// 项目符号格式
        /// </summary>
        public BulletsFormat BulletsFormat { get; set; }
        /// <summary>
        /// 字符格式
        /// </summary>
        public TextFormat TextFormat { get; set; }
    }

    /// <summary>
    /// 刷子类型
    /// </summary>
    public static class BrushingType
    {
        /// <summary>
        /// 格式刷：吸取格式，下一次鼠标抬起时刷到选中内容上
        /// </summary>
        public const int FormatPainter = 0;
        /// <summary>
        /// 只吸取格式（复制格式），不进入刷子模式
        /// </summary>
        public const int CopyFormat = 1;
    }
}
