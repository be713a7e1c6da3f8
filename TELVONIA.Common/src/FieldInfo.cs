/*
 * Describes one editable domain in a template: its id, the control used to edit it (text box,
 * check box, combo box or text domain), its required, read-only and range settings, chart
 * settings, entry order, default value, label and combo-box options. Most settings are kept as
 * strings, not typed values.
 */
using System.Collections.Generic;

namespace TELVONIA.Common
{
    public class FieldInfo
    {
        public string id { get; set; }
        public ControlType domainType { get; set; }  //域的编辑类型
        public string FieldType { get; set; }
        public string domainName { get; set; }  //域的名称
        public string isRequired { get; set; }  //域是否必填
        public string chartType { get; set; }  //图表类型
        public string chartFormat { get; set; }//图表格式 自定义的为1	 横向合并 2
        public string maxValue { get; set; }  //域的最大值，只有在是数值时才有可能存在。
        public string minValue { get; set; }  //域的最小值，只有在是数值时才有可能存在。
        public bool isReadonly { get; set; }//是否只读
        public int number { get; set; }//录入时的序号 重要
        public string defaultValue { get; set; }//默认值
        public string displayName { get; set; }//显示名称（标签）
        public string inputType { get; set; }//输入类型
        public List<string> comboBoxItem { get; set; }//域的选项，用xml保存值，这里拿出来解析
    }

    /// <summary>
    /// Edit control kinds for a domain; TemplateManager writes the chosen member's name as text
    /// into the template XML.
    /// </summary>
    public enum ControlType
    {
        textBox,
        checkBox,
        comboBox,
        textDomain
    }
}
