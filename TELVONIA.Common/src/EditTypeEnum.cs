namespace TELVONIA.Common
{
    public enum EditTypeEnum
    {
        /// <summary>
        /// 添加
        /// </summary>
        Add = 0,

        /// <summary>
        /// 删除
        /// </summary>
        Delete = 1
    }
}
