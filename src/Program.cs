using System;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Diagnostics;

namespace LockyDisconnectService
{
	static class Program
	{
		static void Main(string[] args)
		{
            var servicesToRun = new ServiceBase[]
            {
                new LockyDisconnectService()
            };

            if (Environment.UserInteractive)
            {
                if (args.Count() == 1)
                {
                    if (args[0] == "-i")
                    {
                        ManagedInstallerClass.InstallHelper(new String[] { Assembly.GetExecutingAssembly().Location });
                    }

                    if (args[0] == "-u")
                    {
                        ManagedInstallerClass.InstallHelper(new String[] { "/u", Assembly.GetExecutingAssembly().Location });
                        return;
                    }
                }
                else
                {
                    if (Debugger.IsAttached)
                    {
                        RunInteractiveServices(servicesToRun);
                    }
                }
            }
            else
            {
                ServiceBase.Run(servicesToRun);
            }
		}
        private static void RunInteractiveServices(ServiceBase[] servicesToRun)
        {
            // This simulates service start in interactive console mode by calling OnStart method on any services that support it.
            Console.WriteLine("start the services in interactive mode");

            var onStart = typeof(ServiceBase).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (ServiceBase service in servicesToRun)
            {
                onStart.Invoke(service, new object[] { new string[1] });
                Console.WriteLine("started");
            }

            Console.WriteLine("press a key to stop services and finish process");
            Console.ReadKey();

            // Now stop any services we started
            var onStop = typeof(ServiceBase).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (ServiceBase service in servicesToRun)
            {
                Console.WriteLine("stopping .. " + service.ServiceName);
                onStop.Invoke(service, null);
                Console.WriteLine("stopped");
            }
            Console.WriteLine("all services are stopped");

            if (Debugger.IsAttached)
            {
                Console.WriteLine("press a key to quit!");
                Console.ReadKey();
            }
        }
	}
}
