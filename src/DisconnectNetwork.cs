using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Management;
using System.ServiceProcess;
using System.Diagnostics;

namespace LockyDisconnectService
{
    public class DisconnectNetwork
    {
        private EventLog eventLog1;
        void SetNetworkAdapter(string nicNetConnectionId, bool enable)
        {
            if (nicNetConnectionId != null && nicNetConnectionId.Contains("\""))
            {
                eventLog1.WriteEntry("exception on SetNetworkAdapter : invalid interface name " + nicNetConnectionId);
                return;
            }

            Process p = new Process()
            {
                StartInfo =
              {
                  UseShellExecute       = false,
                  CreateNoWindow        = true,
                  RedirectStandardOutput= true,
                  FileName              = "netsh.exe",
                  Arguments =string.Format("interface set interface \"{0}\" {1}",nicNetConnectionId,(enable?"ENABLED":"DISABLED"))
              }
            };
            try
            {
                eventLog1.WriteEntry("netsh.exe " + p.StartInfo.Arguments);
                p.Start();
                p.WaitForExit(5000);
                string output = p.StandardOutput.ReadToEnd();
                if (!String.IsNullOrEmpty(output.Trim()))
                {
                    throw new Exception(output.Trim());
                }
            }
            catch(Exception e)
            {
                eventLog1.WriteEntry("exception on SetNetworkAdapter : " + e.ToString());
            }
            finally { p.Dispose(); }
        }
        string GetLocalIPv4(NetworkInterfaceType nicType)
        {
            string output = "";
            foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (item.NetworkInterfaceType == nicType && item.OperationalStatus == OperationalStatus.Up)
                {
                    foreach (UnicastIPAddressInformation ip in item.GetIPProperties().UnicastAddresses)
                    {
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            output = ip.Address.ToString();
                        }
                    }
                }
            }
            return output;
        }

        public DisconnectNetwork(EventLog eventLog)
        {
            eventLog1 = eventLog;
        }

        public void Disconnect()
        {
            eventLog1.WriteEntry("disable physical Network interfaces");
            SetPhysicalNetworkAdapters(false);
            eventLog1.WriteEntry("LAN IP after disconnect: " + GetLocalIPv4(NetworkInterfaceType.Ethernet).ToString());
        }

        public void Connect()
        {
            eventLog1.WriteEntry("enable physical Network interfaces");
            SetPhysicalNetworkAdapters(true);
            eventLog1.WriteEntry("LAN IP after connect: " + GetLocalIPv4(NetworkInterfaceType.Ethernet).ToString());
        }

        private void SetPhysicalNetworkAdapters(bool enable)
        {
            System.Management.ManagementObjectSearcher nics  =
            new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter WHERE PhysicalAdapter = True");

            foreach (System.Management.ManagementObject nic in nics.Get())
            {
                Object name             = nic.GetPropertyValue("Name");
                Object networkconnectid = nic.GetPropertyValue("NetConnectionID");

                eventLog1.WriteEntry((enable ? "Enable " : "Disable ")+name+" : "+ networkconnectid.ToString());
                try
                {
                    SetNetworkAdapter(networkconnectid.ToString(),enable);
                }
                catch(Exception e)
                {
                    eventLog1.WriteEntry("exception on " + (enable ? "Connect" : "Disconnect") + "  : " + e.ToString());
                }
            }
        }

        public void StopService(string serviceName, int timeoutSeconds = 5)
        {
            eventLog1.WriteEntry("stopping service : "+ serviceName);
            using (ServiceController service = new ServiceController(serviceName))
            {
                try
                {
                    TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutSeconds * 1000);
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }
                catch(Exception e)
                {
                    eventLog1.WriteEntry("exception on StopService : " + e.ToString());
                }
                eventLog1.WriteEntry("StopService - service : " + serviceName + " is " + service.Status.ToString());
            }
        }
    }
}
