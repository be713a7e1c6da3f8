/*
 * Three program states with fixed values: Init 0, Edit 1, ReadOnly 2.
 */
namespace TELVONIA.Common
{
    public enum ProgramState
    {
        Init = 0,
        Edit = 1,
        ReadOnly = 2
    }
}
