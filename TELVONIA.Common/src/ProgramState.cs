namespace TELVONIA.Common
{
    public enum ProgramState
    {
        Init = 0,
        Edit = 1,
        ReadOnly = 2,
        Ready = Init,
        Open = Edit,
        Design = Open,
        Close = ReadOnly
    }
}
