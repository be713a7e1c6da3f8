using Newtonsoft.Json;

namespace TELVONIA.Common
{
    public enum CompressResultEnum
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,
        /// <summary>
        /// 压缩包已经存在
        /// </summary>
        ZipHasExist = 1,
        /// <summary>
        /// 参数错误
        /// </summary>
        ParameterError = 2,
        /// <summary>
        /// 待压缩文件不存在
        /// </summary>
        FileNotFound = 3,
        /// <summary>
        /// 压缩失败
        /// </summary>
        Error = 4
    }
}
