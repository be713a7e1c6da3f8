/*
 * Builds backend endpoint URLs by joining a base address from app.config appSettings with fixed
 * ContractEditor API paths. The appSettings key that supplies the base is named by netWorkNode in
 * settings.json. That file is re-read from disk on every call, so editing it switches servers
 * without a restart.
 */
using System;
using System.IO;
using System.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TELVONIA.Common
{
    public class ApiHelper
    {
        public static string UserAccount = string.Empty;

        /// <summary>
        /// Reads settings.json from the application base directory, round-trips it through JObject
        /// to a string, then deserializes it into Settings. A missing file makes OpenText throw
        /// FileNotFoundException.
        /// </summary>
        private static Settings GetSettingsInfo()
        {
            string json = "";

            using (StreamReader file = System.IO.File.OpenText(AppDomain.CurrentDomain.BaseDirectory + "settings.json"))
            using (JsonTextReader reader = new JsonTextReader(file))
            {
                json = JObject.ReadFrom(reader).ToString();
            }

            return JsonConvert.DeserializeObject<Settings>(json);
        }

        public static string GetProjectItemListConnections()
        {
            string netName = GetSettingsInfo().netWorkNode;
            // Example: netWorkNode "Test", with appSettings Test set to base B, gives
            // B/api/ContractEditor/GetProjectItemList. If the key is absent, AppSettings returns
            // null and only the path remains.
            return ConfigurationManager.AppSettings[netName] + "/api/ContractEditor/GetProjectItemList";
        }
        public static string GetContractTemplateStreamConnections()
        {
            string netName = GetSettingsInfo().netWorkNode;
            return ConfigurationManager.AppSettings[netName] + "/api/ContractEditor/ContractTemplateStream";
        }
        public static string GetContractTemplateListConnections()
        {
            string netName = GetSettingsInfo().netWorkNode;
            return ConfigurationManager.AppSettings[netName] + "/api/ContractEditor/GetContractTemplateList";
        }
        public static string GetContractContentConnections()
        {
            string netName = GetSettingsInfo().netWorkNode;
            return ConfigurationManager.AppSettings[netName] + "/api/ContractEditor/GetContractContent";
        }
        public static string UpdateContractContentConnections()
        {
            string netName = GetSettingsInfo().netWorkNode;
            return ConfigurationManager.AppSettings[netName] + "/api/ContractEditor/UpdateContractContent";
        }
        public static string QRConnections()
        {
            // Uses the fixed QRWebUrl key and does not read settings.json.
            return ConfigurationManager.AppSettings["QRWebUrl"] + "/index.aspx";
        }
    }
}
