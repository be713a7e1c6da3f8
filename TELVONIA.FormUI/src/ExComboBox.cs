namespace TELVONIA.FormUI
{
    /// <summary>
    /// 工具栏下拉框的一项（样式下拉框中 Key 为完整样式名，Text 为显示的简称）
    /// </summary>
    public class ExComboBox
    {
        /// <summary>
        /// 键值
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// 显示文本
        /// </summary>
        public string Text { get; set; }

        public ExComboBox(string key, string text)
        {
            Key = key;
            Text = text;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
