using System;

namespace TELVONIA.Common
{
    public class FontSize
    {
        /// <summary>
        /// 大小名称
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// 大小
        /// </summary>
        public float Value { get; set; }
        /// <summary>
        /// 层级
        /// </summary>
        public int Order { get; set; }
        /// <summary>
        /// 标记
        /// </summary>
        public string Tag { get; set; }
    }
}
