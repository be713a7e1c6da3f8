/*
 * One entry of a toolbar combo: Key is the value the code works with (for the style combo the full
 * paragraph style name) and Text is what the combo shows (the name shortened for display).
 */
namespace TELVONIA.FormUI
{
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
