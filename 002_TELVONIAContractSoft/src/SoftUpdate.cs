/*
 * The update check Program.checkUpdateLoad runs at start: it reads the update manifest from the
 * service at appSettings CheckUpdateNode ({"Programs":[{"Name":..,"Version":..}]}) and tells
 * whether it lists a newer version of one program than the exe's assembly version.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;
using TELVONIA.Common;

namespace TELVONIA.ContractSoft.Service
{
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
        /// True when the manifest lists programName with a newer version than the exe. No
        /// CheckUpdateNode, or the program not listed, gives false; an unreachable service or a
        /// broken manifest throws.
        /// </summary>
        public bool IsUpdate
        {
            get
            {
                if (string.IsNullOrWhiteSpace(AutoUpdateCommon.Nodes))
                {
                    return false;
                }
                string manifest;
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(AutoUpdateCommon.Nodes);
                    request.Timeout = 5000;
                    using (WebResponse response = request.GetResponse())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        manifest = reader.ReadToEnd();
                    }
                }
                catch (WebException ex)
                {
                    throw new Exception("检查更新失败：" + ex.Message, ex);
                }
                JToken program = (JObject.Parse(manifest)["Programs"] ?? new JArray())
                    .FirstOrDefault(x => (string)x["Name"] == programName);
                if (program == null)
                {
                    return false;
                }
                return IsNewer((string)program["Version"], AssemblyName.GetAssemblyName(exePath).Version);
            }
        }

        /// <summary>
        /// Missing parts count as 0, so "1.2" equals 1.2.0.0; a version that does not parse is
        /// never newer.
        /// </summary>
        public static bool IsNewer(string listedVersion, Version runningVersion)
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
