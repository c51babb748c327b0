// Stand-in for Windows Management Instrumentation (WMI), which Mono lacks: answers only the
// Win32_NetworkAdapter query of DisconnectNetwork, from this machine's own network interfaces.
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public IEnumerable<ManagementObject> Get()
        {
            if (!queryString.Equals("SELECT * FROM Win32_NetworkAdapter WHERE PhysicalAdapter = True", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("query not supported here: " + queryString);
            }
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(nic => nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(nic => new ManagementObject(nic)).ToList();
        }
    }

    public class ManagementObject
    {
        private NetworkInterface nic;

        internal ManagementObject(NetworkInterface nic)
        {
            this.nic = nic;
        }

        public object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case "Name": return nic.Description;
                case "NetConnectionID": return nic.Name;
                default: throw new NotSupportedException("property not supported here: " + propertyName);
            }
        }
    }
}
