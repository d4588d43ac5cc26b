// Stand-in for the maker's version-check web service, which cannot be had. It answers the four
// LatestVersion... SOAP operations that the program's LatestVersionWebService proxy calls, on
// localhost, from the data file versions.txt beside it. It is not the real service.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace Stubs
{
    public class VersionCheckService
    {
        private static readonly XNamespace _soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace _updates = "http://versioncheck.example/updates";

        private HttpListener _listener = new HttpListener();
        private string _dataPath;

        public VersionCheckService(int port, string dataPath)
        {
            _listener.Prefixes.Add("http://localhost:" + port + "/");
            _dataPath = dataPath;
        }

        /// <summary>
        /// Usage: VersionCheckService [port]. The port defaults to the one in the program's App.config.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            new VersionCheckService(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "versions.txt")).Start();
            Console.WriteLine("Version-check stand-in listening on http://localhost:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }   // the listener was stopped
                Answer(context);
            }
        }

        /// <summary>
        /// The operation is the name of the body's element, and the application the appName inside
        /// it. The data file is read on every request, so a change to it shows at once.
        /// </summary>
        private void Answer(HttpListenerContext context)
        {
            XElement answer;
            try
            {
                XElement request = XDocument.Load(context.Request.InputStream).Root.Element(_soap + "Body").Elements().First();
                string operation = request.Name.LocalName;
                string[] fields = Find((string)request.Element(_updates + "appName"));
                int field = Array.IndexOf(new string[] { "LatestVersionNumber", "LatestVersionDate", "LatestVersionComment", "LatestVersionURL" }, operation) + 1;
                if (field == 0)
                    throw new InvalidOperationException("Unknown operation: " + operation);
                string value = fields[field];
                if (operation == "LatestVersionDate")
                    value = XmlConvert.ToString(DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture), XmlDateTimeSerializationMode.Unspecified);
                answer = new XElement(_updates + (operation + "Response"), new XElement(_updates + (operation + "Result"), value));
            }
            catch (Exception e)
            {
                answer = new XElement(_soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", e.Message));
                context.Response.StatusCode = 500;
            }
            XElement envelope = new XElement(_soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", _soap), new XElement(_soap + "Body", answer));
            byte[] bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The line of the data file for appName: name, version, date, comment and URL.
        /// </summary>
        private string[] Find(string appName)
        {
            foreach (string line in File.ReadAllLines(_dataPath))
            {
                string[] fields = line.Split('\t');
                if (!line.StartsWith("#") && fields.Length == 5 && fields[0] == appName)
                    return fields;
            }
            throw new InvalidOperationException("No version is known for the application " + appName + ".");
        }
    }
}
