/*
 * A plain class holding three private strings: an event name, a user IP, and a message.
 */
namespace TELVONIA.Common.Log.Extensions
{
    public class CustomPatternMessage
    {
        private string _eventName;
        private string _userIP;
        private string _message;
    }
}
