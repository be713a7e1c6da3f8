/*
 * A generic response envelope with a success flag, a message, and typed payload data.
 */
namespace TELVONIA.Common.DTO
{
    public class ApiResult<T>
    {
        public bool success { get; set; }
        public string message { get; set; }
        public T data { get; set; }
    }
}
