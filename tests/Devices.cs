extern alias sim;
using System;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IPH400.Tests
{
    /// <summary>
    /// The device stand-in with its four devices, started once for all tests.
    /// </summary>
    public class Devices : IDisposable
    {
        public readonly sim::DeviceSim.Simulator Simulator;

        public Devices()
        {
            Simulator = new sim::DeviceSim.Simulator(File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt")));
            Simulator.Start();
        }

        public sim::DeviceSim.Device this[string uuid]
        {
            get { return Simulator[uuid]; }
        }

        public void Dispose()
        {
            Simulator.Stop();
        }

        /// <summary>
        /// Waits up to the timeout for the condition.
        /// </summary>
        public static bool Until(Func<bool> condition, int timeoutMs = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(100);
            }
            return true;
        }
    }

    [CollectionDefinition("devices")]
    public class DevicesCollection : ICollectionFixture<Devices>
    {
    }
}
