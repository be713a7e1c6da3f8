namespace TELVONIA.Common
{
    public enum ControlType
    {
        textDomain = 0
    }
}
