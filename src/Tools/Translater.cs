/*
 * Posts text as a form request to an online translation endpoint through WebHelper and extracts
 * the "tgt" field from the JSON reply with a regex. Any exception, or a reply without that field,
 * gives an empty string.
 */
using System.Text.RegularExpressions;
using System.Web;

namespace Evraro.Tools
{
    internal class Translater
    {
        /// <summary>
        /// 翻译支持中英文互译
        /// </summary>
        /// <param name="fromStr">需要翻译的文本</param>
        /// <returns>翻译结果</returns>
        static public string Translate(string fromStr)
        {
            string toStr = "";
            try
            {
                //将Post数据 发送到服务器
                WebHelper req = new WebHelper();
                // The text is URL-encoded so characters such as & or = cannot break the form body.
                string Postdata = string.Format("type=AUTO&i={0}&doctype=json&xmlVersion=1.8&keyfrom=fanyi.web&ue=UTF-8&action=FY_BY_CLICKBUTTON&typoResult=true", HttpUtility.UrlEncode(fromStr));
                string HTMLstr = req.PostData("http://fanyi.youdao.com/translate?smartresult=dict&smartresult=rule&smartresult=ugc&sessionFrom=fanyi.logo", Postdata);

                // The lazy group stops at the first quote followed by a closing brace. Only the
                // first match is returned, and JSON escape sequences in it are left as they are.
                Regex regEx = new Regex("\"tgt\":\"([\\W\\w]*?)\"}");
                if (regEx.IsMatch(HTMLstr))
                {
                    return regEx.Match(HTMLstr).Groups[1].Value;
                }

            }
            catch
            {
            }

            return toStr;

        }
    }
}
