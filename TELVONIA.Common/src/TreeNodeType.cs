/*
 * Kinds of tree node, numbered explicitly 0 to 12, so each value stays the same even if members
 * are reordered.
 */
namespace TELVONIA.Common
{
    public enum TreeNodeType
    {
        Cover = 0,
        Chapter = 1,
        Section = 2,
        HTML = 3,
        QFB = 4,
        AttachFile = 5,
        GCLQD = 6,
        PersonFJ = 7,
        ProjectFJ = 8,
        TZFJ = 9,
        BJHZ = 10,
        File = 11,
        XML = 12
    }
}
