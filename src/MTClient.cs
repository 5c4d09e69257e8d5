/*
 * Sends one source text to an HTTP translation service as a JSON POST and wraps the reply as a
 * single source and target pair. get_TUlist copies its arguments into an MT_Data, serializes them
 * with JavaScriptSerializer and writes them to the request stream. It then reads the UTF-8
 * response and takes the first entry of its data array. The returned list always holds exactly one
 * pair. When either language code is empty, no request is made and the target is escapeTarget
 * applied to an empty string.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using System.Collections.Generic;

namespace DradeDor
{
    public class MTClient : Common
    {
       public List<List<string>> get_TUlist(string phone, string engine, string source, string sourcelang, string targetlang, string useglossary,
            string password, string leadingprompt)
        {
            List<List<string>> results = new List<List<string>>();
            string targetstring = "";
            if (sourcelang != "" && targetlang != "")
            {
                // The endpoint base comes from the MTCLIENT_URL environment variable, with a
                // built-in fallback when that variable is unset.
                string url = (Environment.GetEnvironmentVariable("MTCLIENT_URL") ?? "http://gbtapp02.ixtelio.local:8007") + "/translationapi/amazon/translate";
                MT_Data data = new MT_Data();
                data.Texts = new string[] { source };
                data.source = sourcelang;
                data.target = targetlang;
                data.phone = phone;
                data.engine = engine;
                data.useglossary = useglossary;
                data.password = password;
                data.leadingprompt = leadingprompt;

                var serializer = new JavaScriptSerializer();
                //init final request
                serializer.MaxJsonLength = Int32.MaxValue;
                // The texts go out under the JSON key q; the other members of the anonymous type
                // keep their property names as keys.
                var rawRequest = serializer.Serialize(new { q = data.Texts, data.source, data.target, data.phone, data.engine, data.useglossary, data.password, data.leadingprompt });

                HttpWebRequest httpWebRequest = WebRequest.Create(url) as HttpWebRequest; //create web request
                
                // Content type and method must be set before GetRequestStream is called, because
                // opening the stream starts sending the request.
                httpWebRequest.ContentType = "application/json"; //set content type
                httpWebRequest.Method = "POST"; //set post method
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(rawRequest);
                }

                using (HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream(), Encoding.UTF8)) // response streamer
                {
                    var retStr = streamReader.ReadToEnd();//get response string
                    MT_Return json_ret = serializer.Deserialize<MT_Return>(retStr);
                    // A missing or empty data array leaves targetstring empty instead of throwing,
                    // and any translations after the first are ignored.
                    if (json_ret.data != null)
                    {
                        if (json_ret.data.Length != 0)
                        {
                            targetstring = json_ret.data[0];
                        }
                    }
                }
            }
            List<string> resultpair = new List<string>();
            resultpair.Add(source);
            resultpair.Add(escapeTarget(targetstring));

            results.Add(resultpair);
            return results;
        }
    }
}
