// Stand-in for the WebServiceLogMsg web service (Service.asmx): serves its one method WriteLogMsg,
// SOAP 1.1 document/literal wrapped in the namespace http://tempuri.org/, and writes a line for each call.
namespace WebServiceLogMsg
{
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Xml;

    public static class WebServiceLogMsg
    {
        public static void Main(string[] args)
        {
            Start(args[0], System.Console.Out);
            Thread.Sleep(Timeout.Infinite);
        }

        // Listens on prefix (e.g. http://localhost:8080/WebServiceLogMsg/) and returns once it does.
        public static void Start(string prefix, TextWriter output)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() => { while (true) WriteLogMsg(listener.GetContext(), output); }) { IsBackground = true }.Start();
        }

        private static void WriteLogMsg(HttpListenerContext context, TextWriter output)
        {
            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
            ns.AddNamespace("t", "http://tempuri.org/");
            XmlNode call = request.SelectSingleNode("//t:WriteLogMsg", ns);
            output.WriteLine("WriteLogMsg ticket={0} msg={1}",
                call.SelectSingleNode("t:ticket", ns).InnerText, call.SelectSingleNode("t:msg", ns).InnerText);

            byte[] response = Encoding.UTF8.GetBytes(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                "<WriteLogMsgResponse xmlns=\"http://tempuri.org/\" /></soap:Body></soap:Envelope>");
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(response, 0, response.Length);
            context.Response.Close();
        }
    }
}
