using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using _SoltaNo.Base.Help;
using TELVONIA.Common;

namespace TELVONIA.ContractSoft.Service
{
    /// <summary>
    /// 检查更新：读取更新服务（appSettings 的 CheckUpdateNode）的版本清单 {"Programs":[{"Name":..,"Version":..}]}
    /// </summary>
    public class SoftUpdate
    {
        private readonly string exePath;
        private readonly string programName;

        public SoftUpdate(string exePath, string programName)
        {
            this.exePath = exePath;
            this.programName = programName;
        }

        /// <summary>
        /// 清单中该程序的版本高于程序集版本时为 true；未配置更新服务或清单中没有该程序时为 false
        /// </summary>
        public bool IsUpdate
        {
            get
            {
                if (string.IsNullOrWhiteSpace(AutoUpdateCommon.Nodes))
                {
                    return false;
                }
                JToken program = (JObject.Parse(HttpHelp.Get(AutoUpdateCommon.Nodes))["Programs"] ?? new JArray())
                    .FirstOrDefault(x => (string)x["Name"] == programName);
                if (program == null)
                {
                    return false;
                }
                return IsNewer((string)program["Version"], AssemblyName.GetAssemblyName(exePath).Version);
            }
        }

        /// <summary>
        /// 缺少的版本号部分按 0 计（"1.2" 即 1.2.0.0）；无法解析的版本不算新版本
        /// </summary>
        private static bool IsNewer(string listedVersion, Version runningVersion)
        {
            Version listed;
            if (!Version.TryParse(listedVersion, out listed))
            {
                return false;
            }
            return Normalize(listed) > Normalize(runningVersion);
        }

        private static Version Normalize(Version v)
        {
            return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
        }
    }
}
