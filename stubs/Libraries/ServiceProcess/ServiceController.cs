// Stand-in for System.ServiceProcess (the Windows service manager), which Mono does not
// implement on Linux. Services live in this process: TFTPserverHelper.Install registers one,
// and Start/Stop change its status.
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class ServiceController
    {
        static readonly Dictionary<string, ServiceControllerStatus> services = new Dictionary<string, ServiceControllerStatus>();

        public string ServiceName { get; private set; }
        public ServiceControllerStatus Status { get; private set; }

        ServiceController(string name)
        {
            ServiceName = name;
            Refresh();
        }

        internal static void Register(string name)
        {
            lock (services)
            {
                if (!services.ContainsKey(name))
                    services[name] = ServiceControllerStatus.Stopped;
            }
        }

        public static ServiceController[] GetServices()
        {
            lock (services)
                return services.Keys.Select(name => new ServiceController(name)).ToArray();
        }

        /// <summary>
        /// Here Status becomes Running at once. In System.ServiceProcess, Start only asks the
        /// Windows service manager to start the service.
        /// </summary>
        public void Start()
        {
            Set(ServiceControllerStatus.Running);
        }

        public void Stop()
        {
            Set(ServiceControllerStatus.Stopped);
        }

        public void Refresh()
        {
            lock (services)
                Status = services[ServiceName];
        }

        /// <summary>
        /// The status is checked once and the timeout is ignored, unlike System.ServiceProcess,
        /// which polls until the timeout passes.
        /// </summary>
        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            Refresh();
            if (Status != desiredStatus)
                throw new TimeoutException("Service " + ServiceName + " did not reach " + desiredStatus);
        }

        void Set(ServiceControllerStatus status)
        {
            lock (services)
                services[ServiceName] = status;
        }
    }
}
