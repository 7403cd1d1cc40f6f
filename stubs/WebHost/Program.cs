// Stand-in for IIS / ASP.NET: serves every [EnableClientAccess] domain service of the web assembly over HTTP,
// in an application domain configured by the web project's Web.config, as the web server would.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;

namespace WebHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Web.config")
            };
            AppDomain.CreateDomain("web", null, setup).DoCallBack(Serve);
            return 0;
        }

        static void Serve()
        {
            var services = typeof(MVVM_S.Samples.HelpDesk.Web.Services.HelpdeskService).Assembly.GetTypes()
                .Where(t => t.IsDefined(typeof(EnableClientAccessAttribute), false)).ToDictionary(DomainServiceEndpoint.Address);
            var listener = new HttpListener();
            listener.Prefixes.Add(ConfigurationManager.AppSettings["ServerAddress"]);
            listener.Start();
            foreach (var address in services.Keys)
                Console.WriteLine("Serving " + ConfigurationManager.AppSettings["ServerAddress"] + address);
            while (true)
            {
                var context = listener.GetContext();
                var path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                string reply;
                // An unknown path gets a JSON error body with the default 200 status, where IIS
                // would answer 404; requests are also served one at a time.
                using (var reader = new StreamReader(context.Request.InputStream))
                    reply = path.Length == 2 && services.ContainsKey(path[0])
                        ? DomainServiceEndpoint.Process(services[path[0]], path[1], reader.ReadToEnd())
                        : "{\"Error\":\"No domain service at " + context.Request.Url.AbsolutePath + "\"}";
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath);
                var bytes = System.Text.Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
