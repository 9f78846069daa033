/*
 * Sends form-encoded text as an HTTP POST body and returns the whole response as UTF-8 text;
 * network and HTTP errors from the request reach the caller.
 */
using System.IO;
using System.Net;
using System.Text;

namespace Evraro.Tools
{
    /// <summary>
    /// HTTP 请求辅助类
    /// </summary>
    internal class WebHelper
    {
        /// <summary>
        ///     以 POST 方式提交表单数据
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="postData">表单编码的数据</param>
        /// <returns>响应文本(UTF-8)</returns>
        public string PostData(string url, string postData)
        {
            byte[] data = Encoding.UTF8.GetBytes(postData);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // Length in bytes, not characters, so multibyte UTF-8 text such as Chinese is sized
            // correctly.
            request.ContentLength = data.Length;
            // Disposing the stream finishes the body before the response is requested.
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
