// Stand-in for the Windows service manager, which these machines lack (Mono's ServiceController
// throws NotImplementedException). It holds only what the program calls. Each service's status is a
// small file in the temp folder, <ServiceName>.service, that another process may read or change;
// a service without one is Stopped.
using System.ComponentModel;
using System.IO;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4
    }

    public class ServiceController : Component
    {
        private ServiceControllerStatus? status;

        public string ServiceName { get; set; } = "";

        private string StatusFile
        {
            get { return Path.Combine(Path.GetTempPath(), ServiceName + ".service"); }
        }

        private ServiceControllerStatus ReadStatus()
        {
            return File.Exists(StatusFile)
                ? (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), File.ReadAllText(StatusFile).Trim())
                : ServiceControllerStatus.Stopped;
        }

        /// <summary>The status as of the last Refresh, as with the real manager.</summary>
        public ServiceControllerStatus Status
        {
            get { return (status ?? (status = ReadStatus())).Value; }
        }

        public void Refresh()
        {
            status = null;
        }

        public void Start()
        {
            if (ReadStatus() != ServiceControllerStatus.Stopped)
                throw new InvalidOperationException(String.Format("Cannot start service {0}: it is not stopped.", ServiceName));
            File.WriteAllText(StatusFile, ServiceControllerStatus.Running.ToString());
        }

        public void Stop()
        {
            if (ReadStatus() != ServiceControllerStatus.Running)
                throw new InvalidOperationException(String.Format("Cannot stop service {0}: it is not running.", ServiceName));
            File.WriteAllText(StatusFile, ServiceControllerStatus.Stopped.ToString());
        }
    }
}
