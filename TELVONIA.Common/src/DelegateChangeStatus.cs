/*
 * A callback type that takes one bool named show and returns nothing.
 */
namespace TELVONIA.Common
{
    public delegate void DelegateChangeStatus(bool show);
}
