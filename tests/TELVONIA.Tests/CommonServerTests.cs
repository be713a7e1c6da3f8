/*
 * Checks HttpHelp against the contract server configured for the tests, and checks ApiHelper's URL
 * building. The HttpHelp facts share the Server collection, so xUnit runs them one after another.
 * The token reaches the server either added by Get itself or put by the caller into the form or
 * JSON body, and replies are read as JSON or as template zip streams. One fact posts contract
 * content and reads it back, so server data changes between facts. ApiHelperTests rewrites
 * settings.json to switch the network node and restores it in finally.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using Ionic.Zip;
using Newtonsoft.Json.Linq;
using TELVONIA.Common;
using Xunit;
using _SoltaNo.Base.Help;

namespace TELVONIA.Tests
{
    [Collection("Server")]
    public class HttpHelpTests
    {
        private const string Item = "7c6a59a8-2e56-402e-8d3f-8987676f398c";
        private const string Template = "1d46811e-ec64-49d3-b6ff-b92a9723949b";

        /// <summary>
        /// Rewinds the stream, opens the archive with the package key, and lists each entry as its
        /// name and whether it yields at least one byte, sorted ordinally.
        /// </summary>
        private static string[] ZipNames(MemoryStream stream)
        {
            stream.Position = 0;
            using (ZipFile zip = ZipFile.Read(stream))
            {
                zip.Password = TXBuilder.packageKey;
                return zip.Entries.Select(e => e.FileName + ":" + (e.OpenReader().ReadByte() >= 0)).OrderBy(n => n, StringComparer.Ordinal).ToArray();
            }
        }

        [Fact]
        public void GetSendsParametersWithTheToken()
        {
            Dictionary<string, string> param = new Dictionary<string, string> { { "ItemName", "二标段" } };
            // Get adds the token on its own, leaving the caller's dictionary without a token key,
            // so a second call with the same dictionary returns the same reply.
            JObject list = JObject.Parse(HttpHelp.Get(ApiHelper.GetProjectItemListConnections(), param));
            Assert.True((bool)list["success"]);
            Assert.Equal("施工合同二标段", (string)list["data"]["Data"].Single()["ItemName"]);
            Assert.False(param.ContainsKey("token"));
            Assert.Equal(list.ToString(), JObject.Parse(HttpHelp.Get(ApiHelper.GetProjectItemListConnections(), param)).ToString());
            // The value containing an ampersand reaches the server as one name, which matches no
            // item.
            JObject both = JObject.Parse(HttpHelp.Get(ApiHelper.GetProjectItemListConnections(), new Dictionary<string, string> { { "ItemName", "一标段&二标段" } }));
            Assert.Equal(0, (int)both["data"]["Total"]);
            // With no parameters the reply reports failure.
            JObject refused = JObject.Parse(HttpHelp.Get(ApiHelper.GetProjectItemListConnections()));
            Assert.False((bool)refused["success"]);
        }

        [Fact]
        public void BothPostFormsSendJsonBodies()
        {
            // The dictionary form carries the token in the body; Limit 1 returns one row while
            // Total still counts both items.
            JObject list = JObject.Parse(HttpHelp.Post(ApiHelper.GetProjectItemListConnections(), new Dictionary<string, string> { { "token", HttpHelp.token }, { "Limit", "1" } }));
            Assert.Equal(2, (int)list["data"]["Total"]);
            Assert.Single(list["data"]["Data"]);
            string body = new JObject { ["token"] = HttpHelp.token, ["packageItemAguid"] = Item }.ToString();
            // The string form posts the JSON text as given; an empty object gets an Error status.
            JObject content = JObject.Parse(HttpHelp.Post(ApiHelper.GetContractContentConnections(), body));
            Assert.Equal("滨江市城市建设投资有限公司", (string)content["Data"]["fbr"]);
            Assert.Equal("Error", (string)JObject.Parse(HttpHelp.Post(ApiHelper.GetContractContentConnections(), "{}"))["Status"]);
        }

        [Fact]
        public void PostXFormStoresWhatGetReadsBack()
        {
            JObject posted = new JObject
            {
                ["ProjectPackageItemguid"] = "76a3a767-968a-495f-b891-e1c39ad8d9dd",
                ["ContractTemplateAguid"] = Template,
                ["contractKeyContent"] = new JObject { ["fbr"] = "滨江 建设&公司+1" }
            };
            // Form fields must arrive intact even with spaces, & and + in the value, as the
            // read-back by Get shows.
            JObject reply = JObject.Parse(HttpHelp.PostXForm(ApiHelper.UpdateContractContentConnections(),
                new Dictionary<string, string> { { "token", HttpHelp.token }, { "ContractContent", posted.ToString() }, { "empty", "" } }));
            Assert.Equal("Success", (string)reply["Status"]);
            JObject read = JObject.Parse(HttpHelp.Get(ApiHelper.GetContractContentConnections(), new Dictionary<string, string> { { "packageItemAguid", "76a3a767-968a-495f-b891-e1c39ad8d9dd" } }));
            Assert.Equal("滨江 建设&公司+1", (string)read["Data"]["fbr"]);
            // For an unknown template the server's error text is returned, not thrown.
            string missing = HttpHelp.PostXForm(ApiHelper.GetContractTemplateStreamConnections(), new Dictionary<string, string> { { "token", HttpHelp.token }, { "tempalteAguid", "none" } });
            Assert.Contains("模板不存在", missing);
        }

        [Fact]
        public void PostFileAndGetFileReturnTheTemplatePackage()
        {
            string[] expected = { "建设工程施工合同_1.0.tx:True", "建设工程施工合同_1.0.xml:True" };
            string url = ApiHelper.GetContractTemplateStreamConnections();
            // The three ways of fetching the template stream must return the same two entries,
            // each with content.
            Assert.Equal(expected, ZipNames(HttpHelp.PostFile(url, new Dictionary<string, object> { { "token", HttpHelp.token }, { "tempalteAguid", Template } })));
            Assert.Equal(expected, ZipNames(HttpHelp.PostFile(url, null, "{\"token\":\"" + HttpHelp.token + "\",\"tempalteAguid\":\"" + Template + "\"}")));
            Assert.Equal(expected, ZipNames(HttpHelp.GetFile(url + "?tempalteAguid=" + Template + "&token=" + HttpHelp.token)));
            // For a missing template GetFile still returns the body, which holds the error text.
            MemoryStream missing = HttpHelp.GetFile(url + "?tempalteAguid=none&token=" + HttpHelp.token);
            Assert.Contains("模板不存在", System.Text.Encoding.UTF8.GetString(missing.ToArray()));
        }

        [Fact]
        public void HttpDownloadFileWritesTheResponse()
        {
            string url = ApiHelper.GetContractTemplateStreamConnections() + "?tempalteAguid=" + Template + "&token=" + HttpHelp.token;
            string path = Path.Combine(Paths.NewFolder(), "t.zip");
            // The target is prefilled with 100000 characters, yet afterwards it must read as a
            // two-entry zip.
            File.WriteAllText(path, new string('x', 100000));
            Assert.True(HttpHelp.HttpDownloadFile(url, string.Empty, path));
            Assert.Equal(2, ZipNames(new MemoryStream(File.ReadAllBytes(path))).Length);
            // An error response for an unknown template surfaces as a WebException.
            Assert.Throws<WebException>(() => HttpHelp.HttpDownloadFile(url.Replace(Template, "none"), string.Empty, path));
        }
    }

    public class ApiHelperTests
    {
        [Fact]
        public void UrlsJoinTheNodeThatSettingsJsonNames()
        {
            // settings.json in the output folder selects the network node; its text is written
            // back in finally.
            string settings = Path.Combine(Paths.Output, "settings.json");
            string before = File.ReadAllText(settings);
            // Each contract URL is the node's base address from app settings, then
            // /api/ContractEditor/, then the action name.
            string local = ConfigurationManager.AppSettings["Local"] + "/api/ContractEditor/", standby = ConfigurationManager.AppSettings["Standby"] + "/api/ContractEditor/";
            try
            {
                Assert.Equal(local + "GetProjectItemList", ApiHelper.GetProjectItemListConnections());
                Assert.Equal(local + "ContractTemplateStream", ApiHelper.GetContractTemplateStreamConnections());
                Assert.Equal(local + "GetContractTemplateList", ApiHelper.GetContractTemplateListConnections());
                Assert.Equal(local + "GetContractContent", ApiHelper.GetContractContentConnections());
                Assert.Equal(local + "UpdateContractContent", ApiHelper.UpdateContractContentConnections());
                Assert.Equal(ConfigurationManager.AppSettings["QRWebUrl"] + "/index.aspx", ApiHelper.QRConnections());
                // Switching netWorkNode to Standby changes the contract URLs without a restart,
                // but the QR URL stays the same.
                File.WriteAllText(settings, "{ \"netWorkNode\": \"Standby\" }");
                Assert.Equal(standby + "GetContractContent", ApiHelper.GetContractContentConnections());
                Assert.Equal(ConfigurationManager.AppSettings["QRWebUrl"] + "/index.aspx", ApiHelper.QRConnections());
            }
            finally
            {
                File.WriteAllText(settings, before);
            }
        }
    }
}
