using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.ServiceProcess;
using Xunit;

namespace LockyDisconnectService.Tests
{
    // One class: these tests set the process's environment (event log folder, PATH, netsh's state file).
    public class ServiceTests : IDisposable
    {
        const BindingFlags NonPublic = BindingFlags.Instance | BindingFlags.NonPublic;
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string state;

        static ServiceTests()
        {
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        public ServiceTests()
        {
            state = Path.Combine(Directory.CreateDirectory(dir).FullName, "netsh-state");
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + dir);
            Environment.SetEnvironmentVariable("NETSH_STATE", state);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        string[] Log()
        {
            return new EventLog("Application").Entries.Cast<EventLogEntry>().Select(e => e.Message).ToArray();
        }

        static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, NonPublic).Invoke(target, args);
        }

        void SendCommand(int command)
        {
            Call(new LockyDisconnectService(), "OnCustomCommand", command);
        }

        string[] Adapters(string recordedState)
        {
            return new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter WHERE PhysicalAdapter = True").Get()
                .Select(nic => nic.GetPropertyValue("NetConnectionID") + " " + recordedState).ToArray();
        }

        [Fact]
        public void StartAndStopAreLogged()
        {
            var service = new LockyDisconnectService();
            Call(service, "OnStart", (object)new string[1]);
            Call(service, "OnStop");
            Assert.Equal(new[] { "LockyDisconnectService is starting.", "LockyDisconnectService is stopping." }, Log());
        }

        [Fact]
        public void DoDisconnectDisablesEveryPhysicalAdapter()
        {
            SendCommand(255);
            Assert.Contains("received DoDisconnect command", Log());
            string[] disabled = Adapters("DISABLED");
            Assert.NotEmpty(disabled);
            Assert.Equal(disabled, File.ReadAllLines(state));
        }

        [Fact]
        public void DoConnectEnablesEveryPhysicalAdapter()
        {
            SendCommand(254);
            Assert.Contains("received DoConnect command", Log());
            Assert.Equal(Adapters("ENABLED"), File.ReadAllLines(state));
        }

        [Fact]
        public void SetNetworkAdapterLogsRefusedNamesAndNetshErrors()
        {
            var network = new DisconnectNetwork(new EventLog("Application", ".", "LockyDisconnectService"));
            Call(network, "SetNetworkAdapter", "a\" b", false);
            Assert.Contains("exception on SetNetworkAdapter : invalid interface name a\" b", Log());
            Assert.False(File.Exists(state));

            Call(network, "SetNetworkAdapter", "nosuchadapter", false);
            Assert.Contains(Log(), m => m.StartsWith("exception on SetNetworkAdapter : System.Exception: ") && m.Contains("nosuchadapter"));
            Assert.False(File.Exists(state));
        }

        [Fact]
        public void InstallerRegistersTheServiceUnderLocalSystem()
        {
            var installer = (Installer)Activator.CreateInstance(typeof(LockyDisconnectService).Assembly.GetTypes()
                .Single(t => t.GetCustomAttributes<RunInstallerAttribute>().Any(a => a.RunInstaller)));
            var service = installer.Installers.OfType<ServiceInstaller>().Single();
            Assert.Equal(new LockyDisconnectService().ServiceName, service.ServiceName);
            Assert.Equal(ServiceAccount.LocalSystem, installer.Installers.OfType<ServiceProcessInstaller>().Single().Account);
        }
    }
}
