namespace TELVONIA.Common
{
    /// <summary>
    /// 展示显示插入图片委托
    /// </summary>
    /// <param name="isInsertPicture">是否插入图片</param>
    public delegate void DelegateShowInsertPicture(bool isInsertPicture);
}
