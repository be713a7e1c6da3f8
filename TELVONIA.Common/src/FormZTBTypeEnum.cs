/*
 * Values are 0, 1 and 2. ZBTOTB is a value of its own, not a combination of flags.
 */
namespace TELVONIA.Common
{
    /// <summary>
    /// 招标、投标类型
    /// </summary>
    public enum FormZTBTypeEnum
    {
        ZB = 0,
        TB = 1,
        ZBTOTB = 2
    }
}
