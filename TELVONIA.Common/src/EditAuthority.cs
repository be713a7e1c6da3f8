/*
 * Lists edit, delete, insert above, insert below, and a not-editable state, numbered 0 to 4.
 */
namespace TELVONIA.Common
{
    public enum EditAuthority
    {
        edit = 0,
        delete = 1,
        insertAbove = 2,
        insertBelow = 3,
        notEditable = 4
    }
}
