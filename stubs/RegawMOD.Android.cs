// Stand-in de RegawMOD.Android / AndroidLib (téléphone Android par adb) : aucun téléphone n'est relié.
using System;
using System.Collections.Generic;

namespace RegawMOD.Android
{
    public class AndroidController : IDisposable
    {
        public static AndroidController Instance { get; } = new AndroidController();

        /// <summary>
        /// Always empty here; AndroidLib lists the serials of devices adb reports.
        /// </summary>
        public List<string> ConnectedDevices { get; } = new List<string>();

        public bool HasConnectedDevices { get { return ConnectedDevices.Count > 0; } }

        public Device GetConnectedDevice(string serial)
        {
            return new Device();
        }

        public void Dispose()
        {
        }
    }

    public class Device
    {
        public bool PullDirectory(string remote, string local, int timeout)
        {
            return false;
        }

        public string ShellCommand(string[] args, int timeout)
        {
            return "";
        }
    }
}
