/*
 * Sends HTTP requests to the backend with HttpWebRequest and returns the response as UTF-8 text,
 * as a MemoryStream, or as a file on disk. Get puts its parameters and the shared static token
 * into the query string. The Post overloads send a JSON body, built either from a dictionary or
 * from a raw string. PostXForm sends URL-encoded form data built by BuildQuery. Every method
 * except HttpDownloadFile catches a WebException that carries a response and reads the error
 * response's body, so HTTP error pages come back as ordinary results. Nothing but token is shared
 * between calls, and each request gets its own cookie container.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Newtonsoft.Json;
using Ionic.Zip;
using log4net;


namespace _SoltaNo.Base.Help
{
    public class HttpHelp
    {
        /// <summary>
        /// Get appends this as a "token" query parameter, but only when it is given a parameter
        /// dictionary; the other methods never send it. Because it is public and static, a change
        /// made anywhere affects every later Get call.
        /// </summary>
        public static string token = "YOUR_API_TOKEN";
        /// <summary>
        /// Builds the query from key=value pairs joined by &amp;, each value URL-encoded as UTF-8,
        /// then trims the trailing &amp;. Example: param {id:7} gives url?id=7&amp;token=&lt;token&gt;.
        /// With a null param the url is used exactly as given and no token is added.
        /// </summary>
        public static string Get(string url, Dictionary<string, string> param = null, Dictionary<string, string> headers = null)
        {
            if (param != null)
            {           
                // The token is added to a copy, so the caller's dictionary stays as it was.
                // Dictionary.Add throws ArgumentException if the dictionary already holds "token".
                param = new Dictionary<string, string>(param);
                param.Add("token", token);
                url += "?";
                url = param.Aggregate(url, (current, item) => current + item.Key + "=" + System.Net.WebUtility.UrlEncode(item.Value) + "&");
                url = url.Substring(0, url.Length - 1);
            }

            var myRequest = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
            myRequest.Method = "GET";
            
            if (headers != null)
            {
                foreach (var item in headers)
                {
                    // Headers are set through WebHeaderCollection, where restricted headers such
                    // as Content-Type or User-Agent throw ArgumentException; those must be set
                    // through the request's properties instead.
                    myRequest.Headers[item.Key] = item.Value;
                }
            }

            System.Net.HttpWebResponse webResponse;
            try
            {
                webResponse = (System.Net.HttpWebResponse)myRequest.GetResponse();
            }
            catch (System.Net.WebException webExc) when (webExc.Response != null)
            {
                // A WebException for an HTTP error status carries the server's response, so its
                // body (for example a 500 page) is returned just like a success. Callers must
                // inspect the text to tell the two apart. A failure with no response (no
                // connection, a timeout) is thrown on to the caller.
                webResponse = (System.Net.HttpWebResponse)webExc.Response;
            }
            
            using (webResponse)
            {
                // The body is always decoded as UTF-8, whatever charset the response declares.
                return new StreamReader(webResponse.GetResponseStream(), System.Text.Encoding.UTF8).ReadToEnd();
            }
        }

        /// <summary>
        /// Sends param twice: once as a query string on the URL and once as a flat JSON object in
        /// the body whose values are all strings. Example: {a:1,b:2} posts to url?&amp;a=1&amp;b=2
        /// with body {"a":"1","b":"2"}. param must not be null, because Count is read first.
        /// </summary>
        public static string Post(string url, Dictionary<string, string> param, Dictionary<string, string> headers = null)
        {
            //创建Httpwebrequest对象
            string ParStr = "";
            if (param.Count > 0)
            {
                ParStr += "?";
                foreach (var item in param)
                {
                    ParStr = ParStr + "&" + item.Key + "=" + item.Value;
                }
            }
            
            System.Net.HttpWebRequest myRequest = System.Net.WebRequest.Create(url + ParStr) as System.Net.HttpWebRequest;

            // A fresh CookieContainer per call keeps cookies only across redirects within this one
            // request.
            System.Net.CookieContainer mycontainer = new System.Net.CookieContainer();
            myRequest.CookieContainer = mycontainer;
            myRequest.AllowAutoRedirect = true;
            // MaximumResponseHeadersLength is measured in kilobytes, so response headers may total
            // up to 1024 KB.
            myRequest.MaximumResponseHeadersLength = 1024;
            myRequest.Method = "POST";
            myRequest.ContentType = "application/json";

            if (headers != null)
            {
                foreach (var item in headers)
                {
                    myRequest.Headers[item.Key] = item.Value;
                }
            }
            var postParameters = new Newtonsoft.Json.Linq.JObject();
            if (param.Count > 0)
            {
                foreach (var item in param)
                {
                    postParameters.Add(item.Key, item.Value);
                }               
            }

            string jsonStr = postParameters.ToString();            
            byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);

            //设置http的正文内容
            System.IO.Stream stream = myRequest.GetRequestStream();
            // The body must be fully written and the stream closed before GetResponse is called.
            stream.Write(requestBytes, 0, requestBytes.Length);
            stream.Close();
            
            System.Net.HttpWebResponse webResponse;
            try
            {
                webResponse = (System.Net.HttpWebResponse)myRequest.GetResponse();
            }
            catch (System.Net.WebException webExc) when (webExc.Response != null)
            {
                webResponse = (System.Net.HttpWebResponse)webExc.Response;
            }
          
            using (webResponse)
            {
                return new StreamReader(webResponse.GetResponseStream(), System.Text.Encoding.UTF8).ReadToEnd();
            }
        }

        /// <summary>
        /// Posts param as application/x-www-form-urlencoded, with values percent-encoded as UTF-8
        /// by BuildQuery, which also drops empty values. KeepAlive is off, so the connection closes
        /// after this exchange.
        /// </summary>
        public static string PostXForm(string url, Dictionary<string, string> param)
        {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);

            request.Method = "post";
            //在指定时间内获取
            request.ReadWriteTimeout = 5000;
            request.KeepAlive = false;
            request.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
            byte[] data = System.Text.Encoding.UTF8.GetBytes(BuildQuery(param, "utf8"));
            System.IO.Stream stream = request.GetRequestStream();
            stream.Write(data, 0, data.Length);
            stream.Close();
            System.Net.HttpWebResponse webResponse;
            try
            {
                webResponse = (System.Net.HttpWebResponse)request.GetResponse();
            }
            catch (System.Net.WebException webExc) when (webExc.Response != null)
            {
                webResponse = (System.Net.HttpWebResponse)webExc.Response;
            }
            using (webResponse)
            {
                return new StreamReader(webResponse.GetResponseStream(), System.Text.Encoding.UTF8).ReadToEnd();
            }
        }
        /// <summary>
        /// POST二进制数据的方法
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static MemoryStream PostFile(string url, Dictionary<string, object> param, string paramStr = null)
        {
            // When paramStr is non-empty it is sent verbatim and param is ignored. Otherwise param
            // is serialized by Json.NET, and with both absent the body is empty. Example: param
            // {"id":3} becomes {"id":3}, keeping the number type, unlike the string-only body of
            // the dictionary Post.
            System.Net.HttpWebRequest myRequest = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
            System.Net.CookieContainer mycontainer = new System.Net.CookieContainer();
            myRequest.CookieContainer = mycontainer;
            myRequest.AllowAutoRedirect = true;
            myRequest.MaximumResponseHeadersLength = 1024;
            myRequest.Method = "POST";
            myRequest.ContentType = "application/json";

            var jsonStr = string.Empty;
            if (string.IsNullOrEmpty(paramStr))
            {
                if (param != null)
                {
                    jsonStr = JsonConvert.SerializeObject(param);
                }           
            }
            else
            {
                jsonStr = paramStr;
            }

            byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);

            //设置http的正文内容
            System.IO.Stream stream = myRequest.GetRequestStream();

            stream.Write(requestBytes, 0, requestBytes.Length);
            stream.Close();

            System.Net.HttpWebResponse webResponse;
            try
            {
                webResponse = (System.Net.HttpWebResponse)myRequest.GetResponse();
            }
            catch (System.Net.WebException webExc) when (webExc.Response != null)
            {
                webResponse = (System.Net.HttpWebResponse)webExc.Response;
            }
         
            System.IO.Stream respStream = webResponse.GetResponseStream();
            MemoryStream memStream = new MemoryStream();
            byte[] buffer = new byte[1024];
            // Copies the response in 1024-byte chunks until Read returns 0, which marks the end of
            // the stream.
            while (true)
            {
                int bytesCount = respStream.Read(buffer, 0, 1024);
                if (bytesCount == 0) break;
                memStream.Write(buffer, 0, bytesCount);
            }
            webResponse.Close();

            // The returned stream's Position is at its end after the writes, so callers must seek
            // to 0 before reading it.
            return memStream;
        }


        /// <summary>
        /// Downloads url into memory with the same redirect, cookie and error-body handling as
        /// PostFile, but sends no body and no token.
        /// </summary>
        public static MemoryStream GetFile(string url)
        {
            System.Net.HttpWebRequest myRequest = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
            System.Net.CookieContainer mycontainer = new System.Net.CookieContainer();
            myRequest.CookieContainer = mycontainer;
            myRequest.AllowAutoRedirect = true;
            myRequest.MaximumResponseHeadersLength = 1024;
            myRequest.Method = "Get";
            System.Net.HttpWebResponse webResponse;
            try
            {
                webResponse = (System.Net.HttpWebResponse)myRequest.GetResponse();
            }
            catch (System.Net.WebException webExc) when (webExc.Response != null)
            {
                webResponse = (System.Net.HttpWebResponse)webExc.Response;
            }
            System.IO.Stream respStream = webResponse.GetResponseStream();
            MemoryStream memStream = new MemoryStream();
            byte[] buffer = new byte[1024];
            while (true)
            {
                int bytesCount = respStream.Read(buffer, 0, 1024);
                if (bytesCount == 0) break;
                memStream.Write(buffer, 0, bytesCount);
            }
            webResponse.Close();

            return memStream;
        }
        #region "POST JSON"
        /// <summary>
        /// Sends param as the request body unchanged, so it must already be valid JSON. A null
        /// param throws in Encoding.GetBytes before any request is sent.
        /// </summary>
        public static string Post(string url, string param, Dictionary<string, string> headers = null)
        {
            //创建Httpwebrequest对象
            var myRequest = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;

            System.Net.CookieContainer mycontainer = new System.Net.CookieContainer();
            myRequest.CookieContainer = mycontainer;
            myRequest.AllowAutoRedirect = true;
            myRequest.MaximumResponseHeadersLength = 1024;
            myRequest.Method = "POST";
            myRequest.ContentType = "application/json";

            if (headers != null)
            {
                foreach (var item in headers)
                {
                    myRequest.Headers[item.Key] = item.Value;
                }
            }

            byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(param);

            //设置http的正文内容
            System.IO.Stream stream = myRequest.GetRequestStream();

            stream.Write(requestBytes, 0, requestBytes.Length);
            stream.Close();

            System.Net.HttpWebResponse webResponse;
            try
            {
                webResponse = (System.Net.HttpWebResponse)myRequest.GetResponse();
            }
            catch (System.Net.WebException webExc) when (webExc.Response != null)
            {
                webResponse = (System.Net.HttpWebResponse)webExc.Response;
            }
           
            using (webResponse)
            {
                return new StreamReader(webResponse.GetResponseStream(), System.Text.Encoding.UTF8).ReadToEnd();
            }
        }
        #endregion
        /// <summary>
        /// Streams the response straight to path, replacing any existing file because of
        /// FileMode.Create. There is no WebException handler, so an error status throws instead of
        /// writing the error page. When the method does return, it returns true.
        /// </summary>
        public static bool HttpDownloadFile(string url, string param, string path)
        {
            // 设置参数
            System.Net.HttpWebRequest request = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
            using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
            using (Stream responseStream = response.GetResponseStream())
            //创建本地文件写入流
            using (Stream stream = new FileStream(path, FileMode.Create))
            {
                long length = 0;
                byte[] bArr = new byte[1024];
                int size = responseStream.Read(bArr, 0, bArr.Length);
                while (size > 0)
                {
                    length += size;
                    // DoEvents lets the Windows Forms message loop run between chunks so the UI
                    // stays responsive during a long download. It also means other UI handlers can
                    // run in the middle of this call.
                    System.Windows.Forms.Application.DoEvents();
                    stream.Write(bArr, 0, size);
                    size = responseStream.Read(bArr, 0, bArr.Length);
                }
            }
            return true;
        }

        /// <summary>
        /// Example with encode "utf8": {name:"a b", note:""} gives name=a+b, because
        /// WebUtility.UrlEncode writes spaces as + and the empty note is skipped. Names are never
        /// encoded. Any encode value other than "gb2312" or "utf8" appends values raw.
        /// </summary>
        private static string BuildQuery(IDictionary<string, string> parameters, string encode)
        {
            var postData = new StringBuilder();
            var hasParam = false;
            var dem = parameters.GetEnumerator();
            while (dem.MoveNext())
            {
                var name = dem.Current.Key;
                var value = dem.Current.Value;
                // 忽略参数值为空的参数
                if (!string.IsNullOrEmpty(value))
                {
                    // hasParam places & only between emitted pairs, so skipped entries leave no
                    // stray separators.
                    if (hasParam)
                    {
                        postData.Append("&");
                    }
                    postData.Append(name);
                    postData.Append("=");
                    if (encode == "gb2312")
                    {
                        postData.Append(System.Web.HttpUtility.UrlEncode(value, Encoding.GetEncoding("gb2312")));
                    }
                    else if (encode == "utf8")
                    {
                        postData.Append(System.Net.WebUtility.UrlEncode(value));
                    }
                    else
                    {
                        postData.Append(value);
                    }
                    hasParam = true;
                }
            }
            return postData.ToString();
        }
    }

}
