/*
 * Describes one editable field in a contract template: its id, number, input and control type,
 * name, display name and default value. It also carries read-only and required flags, chart type
 * and format, min and max values, and the list of drop-down values.
 */
using System.Collections.Generic;

namespace TELVONIA.Common
{
    public class CustomDomain
    {
        public string id { get; set; }

        public string inputType { get; set; }

        public int number { get; set; }

        public ControlType domainType { get; set; }

        public bool isReadonly { get; set; }

        public string domainName { get; set; }

        public string defaultValue { get; set; }

        public string displayName { get; set; }
        /// <summary>
        /// isRequired is kept as a string rather than a bool.
        /// </summary>
        public string isRequired { get; set; }
        /// <summary>
        /// 图表种类
        /// </summary>
        public string chartType { get; set; }
        /// <summary>
        /// 文本样式
        /// </summary>
        public string chartFormat { get; set; }
        /// <summary>
        /// 银行起  
        /// </summary>
        public string maxValue { get; set; }
        /// <summary>
        /// 银行止
        /// </summary>
        public string minValue { get; set; }
        /// <summary>
        /// 类型2下拉框值
        /// </summary>
        public List<string> comboBoxItem { get; set; }
    }
}
