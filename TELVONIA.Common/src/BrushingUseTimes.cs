namespace TELVONIA.Common
{
    /// <summary>
    /// 格式刷使用次数
    /// </summary>
    public enum BrushingUseTimes
    {
        /// <summary>
        /// 不使用格式刷
        /// </summary>
        None =0,
        /// <summary>
        /// 单次使用
        /// </summary>
        Onece=1,
        /// <summary>
        /// 不限制使用
        /// </summary>
        Always=2
    }
}
