using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;

namespace MELREVIO.Server.Host
{
    /// <summary>
    /// 服务端控制台程序：打开全部服务，回车停止；无标准输入时运行到被终止
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            log4net.Config.XmlConfigurator.Configure();
            int port;
            if (!int.TryParse(ConfigurationManager.AppSettings["ServerPort"], out port))
            {
                port = 8733;
            }
            ServerHost.Start(string.Format("http://127.0.0.1:{0}/", port));
            foreach (ServiceHost host in ServerHost.ServiceHosts)
            {
                foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
                {
                    Console.WriteLine(endpoint.Address.Uri);
                }
            }
            Console.WriteLine("MELREVIO server started on port {0}; press Enter to stop.", port);
            // ReadLine returns null when standard input is closed or empty, as under a service
            // manager. The infinite sleep then keeps the process running until it is killed, so
            // Stop is not reached on that path.
            if (Console.ReadLine() == null)
            {
                Thread.Sleep(Timeout.Infinite);
            }
            ServerHost.Stop();
            return 0;
        }
    }
}
