namespace TELVONIA.Common
{
    public enum EditAuthority
    {
        edit = 0,
        delete = 1,
        insertAbove = 2,
        insertBelow = 3,
        notEditable = 4,
        Additional = edit,
        删除 = delete,
        添加同级新章节 = insertAbove,
        添加下级章节 = insertBelow
    }
}
