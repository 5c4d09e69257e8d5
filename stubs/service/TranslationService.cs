// Stand-in for the translation web service that MTClient posts to; the real service can't be had here.
// It answers each text of q with the text behind the target language code in brackets, tag markup kept:
// "Hello <1>world</1>" to de comes back as "[de] Hello <1>world</1>".
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace TranslationService
{
    public class Request
    {
        public string[] q { get; set; }
        public string target { get; set; }
    }

    public class Program
    {
        /// <summary>
        /// Serves until stopped, at the address given as first argument, such as http://127.0.0.1:8007
        /// </summary>
        public static void Main(string[] args)
        {
            Start(args[0]);
            Console.WriteLine("Listening on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Start(string address)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(address + "/translationapi/amazon/translate/");
            listener.Start();
            new Thread(() => { while (true) Answer(listener.GetContext()); }) { IsBackground = true }.Start();
        }

        private static void Answer(HttpListenerContext context)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            Request request = serializer.Deserialize<Request>(body);
            string[] data = request.q.Select(text => "[" + request.target + "] " + text).ToArray();
            byte[] answer = Encoding.UTF8.GetBytes(serializer.Serialize(new { data }));
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
    }
}
