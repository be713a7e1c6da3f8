/*
 * Stand-in for the contract backend (web API ContractEditor) and the update service, which can't
 * be had here: an HttpListener on 127.0.0.1 (also named localhost) answering from the files of a Store.
 *   mono ContractServer.exe [port] [storeDir]                      serve (port 18080, store ./store beside the exe)
 *   mono ContractServer.exe package <itemGuid> <out.zip> [storeDir]  write an item's planning package
 * /api/ContractEditor/* needs the token HttpHelp sends (appSettings Token).
 *   GET|POST /api/ContractEditor/GetProjectItemList    ProjectName, ItemName (part of), Page, Limit
 *            -> ApiResult<PageData<ContractDTO>> {success, message, data:{Total, CurrentPage, PageSize, Data}}
 *   GET|POST /api/ContractEditor/ContractTemplateStream tempalteAguid -> zip (password PackageKey)
 *   GET|POST /api/ContractEditor/GetContractContent    packageItemAguid -> FieldDataDTO {Status, Data}
 *   POST     /api/ContractEditor/UpdateContractContent ContractContent (ExportJsonData) -> {Status, Message}
 *   GET      /update                                    the update manifest {"Programs":[{"Name","Version"}]}
 * JSON replies use status 200 with Status "Error" and the reason in Message; the template stream
 * answers 404 for an unknown template.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ContractServer
{
    /// <summary>
    /// Either writes one item's planning package and exits, when the first argument is "package",
    /// or runs a blocking HttpListener loop on both loopback names that answers one request at a
    /// time. Each request's query and body merge into one case-insensitive parameter map. /update
    /// returns the store's manifest. Under /api/contracteditor/ the token parameter must equal the
    /// Token setting, and a missing setting or parameter reads as empty text. Unknown paths get
    /// 404, and an exception while handling gets a 500 JSON reply. Main returns 2 for a short
    /// package command and 1 when anything it runs throws.
    /// </summary>
    static class Program
    {
        static Store store;

        static int Main(string[] args)
        {
            string exeDir = AppDomain.CurrentDomain.BaseDirectory;
            string sampleDir = Path.Combine(exeDir, "Data");
            try
            {
                if (args.Length > 0 && args[0] == "package")
                {
                    if (args.Length < 3)
                    {
                        Console.Error.WriteLine("usage: ContractServer.exe package <itemGuid> <out.zip> [storeDir]");
                        return 2;
                    }
                    store = new Store(args.Length > 3 ? args[3] : Path.Combine(exeDir, "store"), sampleDir);
                    store.WritePlanningPackage(args[1], args[2], Setting("ImportPackageKey"));
                    Console.WriteLine("planning package written: " + Path.GetFullPath(args[2]));
                    return 0;
                }
                int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
                store = new Store(args.Length > 1 ? args[1] : Path.Combine(exeDir, "store"), sampleDir);
                Serve(port);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }

        static string Setting(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? string.Empty;
        }

        static void Serve(int port)
        {
            HttpListener listener = new HttpListener();
            // Both loopback names, so a second node (appSettings Standby) can name the same server.
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Console.WriteLine("ContractServer listening on http://127.0.0.1:" + port + "/, store " + store.Root);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Handle(ctx);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    try
                    {
                        Reply(ctx, 500, new JObject { ["Status"] = "Error", ["Message"] = ex.Message });
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            string rawUrl = ctx.Request.RawUrl;
            string path = rawUrl.Split('?')[0].TrimEnd('/').ToLowerInvariant();
            Dictionary<string, string> p = ReadParams(ctx.Request);
            Console.WriteLine("{0:HH:mm:ss} {1} {2} {3}", DateTime.Now, ctx.Request.HttpMethod, ctx.Request.Headers["Host"], path);

            if (path == "/update")
            {
                Reply(ctx, 200, JObject.Parse(store.UpdateManifest()));
                return;
            }
            if (!path.StartsWith("/api/contracteditor/"))
            {
                Reply(ctx, 404, new JObject { ["Status"] = "Error", ["Message"] = "未找到：" + path });
                return;
            }
            bool tokenOk = Param(p, "token") == Setting("Token");
            switch (path.Substring("/api/contracteditor/".Length))
            {
                case "getprojectitemlist":
                    if (!tokenOk)
                    {
                        Reply(ctx, 200, new JObject { ["success"] = false, ["message"] = "token无效", ["data"] = null });
                        return;
                    }
                    Reply(ctx, 200, ProjectItemList(p));
                    return;
                case "contracttemplatestream":
                    TemplateStream(ctx, p, tokenOk);
                    return;
                case "getcontractcontent":
                    Reply(ctx, 200, tokenOk ? ContractContent(p) : Error("token无效"));
                    return;
                case "updatecontractcontent":
                    Reply(ctx, 200, tokenOk ? UpdateContractContent(p) : Error("token无效"));
                    return;
            }
            Reply(ctx, 404, Error("未找到：" + path));
        }

        static JObject ProjectItemList(Dictionary<string, string> p)
        {
            string projectName = Param(p, "ProjectName");
            string itemName = Param(p, "ItemName");
            int page, limit;
            if (!int.TryParse(Param(p, "Page"), out page) || page < 1)
            {
                page = 1;
            }
            if (!int.TryParse(Param(p, "Limit"), out limit) || limit < 1)
            {
                limit = 20;
            }
            List<JObject> items = store.Items()
                .Where(x => ((string)x["Name"] ?? "").Contains(projectName) && ((string)x["ItemName"] ?? "").Contains(itemName))
                .ToList();
            JArray rows = new JArray();
            for (int i = (page - 1) * limit; i < items.Count && i < page * limit; i++)
            {
                JObject row = (JObject)items[i].DeepClone();
                TemplateFiles template = store.FindTemplate((string)row["ContractTemplateAguid"]);
                if (template != null)
                {
                    row["ContractTemplateName"] = template.Name;
                    row["TemplateDescription"] = template.Description;
                    row["Version"] = template.Version;
                }
                row["TotalCount"] = items.Count;
                row["RowNumber"] = i + 1;
                row["isSelected"] = false;
                rows.Add(row);
            }
            return new JObject
            {
                ["success"] = true,
                ["message"] = string.Empty,
                ["data"] = new JObject { ["Total"] = items.Count, ["CurrentPage"] = page, ["PageSize"] = limit, ["Data"] = rows }
            };
        }

        static void TemplateStream(HttpListenerContext ctx, Dictionary<string, string> p, bool tokenOk)
        {
            if (!tokenOk)
            {
                Reply(ctx, 401, Error("token无效"));
                return;
            }
            TemplateFiles template = store.FindTemplate(Param(p, "tempalteAguid"));
            if (template == null || !File.Exists(template.TxPath))
            {
                Reply(ctx, 404, Error("模板不存在：" + Param(p, "tempalteAguid")));
                return;
            }
            byte[] zip = store.TemplatePackage(template, Setting("PackageKey"));
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = "application/zip";
            ctx.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + HttpUtility.UrlPathEncode(template.FileName) + ".zip\"");
            ctx.Response.ContentLength64 = zip.Length;
            ctx.Response.OutputStream.Write(zip, 0, zip.Length);
            ctx.Response.Close();
        }

        static JObject ContractContent(Dictionary<string, string> p)
        {
            string itemGuid = Param(p, "packageItemAguid");
            if (store.FindItem(itemGuid) == null)
            {
                return Error("合同项不存在：" + itemGuid);
            }
            JObject stored = store.GetContent(itemGuid);
            JToken data = stored != null && stored["contractKeyContent"] is JObject ? stored["contractKeyContent"] : new JObject();
            return new JObject { ["Status"] = "Success", ["Data"] = data };
        }

        static JObject UpdateContractContent(Dictionary<string, string> p)
        {
            JObject content = JObject.Parse(Param(p, "ContractContent"));
            string itemGuid = (string)content["ProjectPackageItemguid"];
            if (store.FindItem(itemGuid) == null)
            {
                return Error("合同项不存在：" + itemGuid);
            }
            store.SaveContent(itemGuid, content);
            return new JObject { ["Status"] = "Success", ["Message"] = "保存成功" };
        }

        static JObject Error(string message)
        {
            return new JObject { ["Status"] = "Error", ["Message"] = message };
        }

        static string Param(Dictionary<string, string> p, string name)
        {
            string value;
            return p.TryGetValue(name, out value) && value != null ? value : string.Empty;
        }

        /// <summary>
        /// Query string, then the body: a form (PostXForm) or a JSON object (Post, PostFile), whose
        /// non-string values are kept as JSON text.
        /// </summary>
        static Dictionary<string, string> ReadParams(HttpListenerRequest request)
        {
            Dictionary<string, string> p = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string rawUrl = request.RawUrl;
            int q = rawUrl.IndexOf('?');
            if (q >= 0)
            {
                AddForm(p, rawUrl.Substring(q + 1));
            }
            if (!request.HasEntityBody)
            {
                return p;
            }
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            string type = request.ContentType ?? string.Empty;
            if (type.Contains("x-www-form-urlencoded"))
            {
                AddForm(p, body);
            }
            else if (body.TrimStart().StartsWith("{"))
            {
                foreach (JProperty prop in JObject.Parse(body).Properties())
                {
                    p[prop.Name] = prop.Value.Type == JTokenType.String ? (string)prop.Value : prop.Value.ToString(Formatting.None);
                }
            }
            return p;
        }

        static void AddForm(Dictionary<string, string> p, string form)
        {
            var values = HttpUtility.ParseQueryString(form, Encoding.UTF8);
            foreach (string key in values.AllKeys.Where(k => !string.IsNullOrEmpty(k)))
            {
                p[key] = values[key];
            }
        }

        static void Reply(HttpListenerContext ctx, int status, JObject body)
        {
            byte[] bytes = new UTF8Encoding(false).GetBytes(body.ToString(Formatting.None));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
