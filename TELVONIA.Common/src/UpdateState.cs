namespace TELVONIA.Common
{
    /// <summary>
    /// 更新页面状态
    /// </summary>
    public delegate void UpdateState();
}
