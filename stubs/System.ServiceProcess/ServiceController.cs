// Stand-in for the Windows service manager (System.ServiceProcess), which Mono does not implement.
// Its services are the ones that the sc.exe stand-in (stubs/bin/sc.exe) keeps: one file a service
// in /tmp/sc-services, named after the service, whose first line is its status.
using System.IO;
using System.Linq;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        Running = 4
    }

    public class ServiceController : IDisposable
    {
        const string ServicesFolder = "/tmp/sc-services";

        public string ServiceName { get; set; }

        public ServiceControllerStatus Status
        {
            get
            {
                string status = File.ReadLines(Path.Combine(ServicesFolder, ServiceName)).First();
                return (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), status);
            }
        }

        public static ServiceController[] GetServices()
        {
            if (!Directory.Exists(ServicesFolder))
            {
                return new ServiceController[0];
            }
            return Directory.GetFiles(ServicesFolder).Select(file => new ServiceController { ServiceName = Path.GetFileName(file) }).ToArray();
        }

        public void Dispose()
        {
        }
    }
}
