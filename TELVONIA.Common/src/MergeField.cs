/*
 * Declares MergeField, an assembly-internal class with no members.
 */
namespace TELVONIA.Common
{
    class MergeField
    {
    }
}
