/*
 * Classifies a content block as an application field, table, image, text, or chart table.
 */
namespace TELVONIA.Common
{
    public enum ContentTypeEnum
    {
        ApplicationField = 0,  // 应用域
        Table = 1,             // 表格
        Image = 2,             // 图片
        Text = 3,              // 文本
        ChartTable = 4
    }
}
