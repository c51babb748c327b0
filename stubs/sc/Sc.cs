// Stand-in for the Windows Service Control Manager and its sc.exe, which Mono lacks: runs the service
// exe given as its argument, starts the services that it hands to ServiceBase.Run, then reads
// `control N` and `stop` lines from standard input.
using System;
using System.Reflection;
using System.ServiceProcess;

namespace Sc
{
    static class Program
    {
        const BindingFlags Protected = BindingFlags.Instance | BindingFlags.NonPublic;

        static void Main(string[] args)
        {
            // Mono's ServiceBase.Run hands the services to this hook, where Windows hands them to the Service Control Manager.
            FieldInfo hook = typeof(ServiceBase).GetField("RunService", BindingFlags.Static | BindingFlags.NonPublic);
            hook.SetValue(null, Delegate.CreateDelegate(hook.FieldType, typeof(Program).GetMethod("Run", BindingFlags.Static | BindingFlags.NonPublic)));
            Assembly.LoadFrom(args[0]).EntryPoint.Invoke(null, new object[] { new string[0] });
        }

        static void Run(ServiceBase[] services)
        {
            foreach (ServiceBase service in services)
            {
                Call(service, "OnStart", (object)new string[0]);
                Console.WriteLine(service.ServiceName + " started");
            }
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "stop")
            {
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                int command;
                if (words.Length == 2 && words[0] == "control" && int.TryParse(words[1], out command))
                {
                    foreach (ServiceBase service in services)
                    {
                        Call(service, "OnCustomCommand", command);
                    }
                    Console.WriteLine("sent " + command);
                }
                else
                {
                    Console.WriteLine("type `control N` or `stop`");
                }
            }
            foreach (ServiceBase service in services)
            {
                Call(service, "OnStop");
                Console.WriteLine(service.ServiceName + " stopped");
            }
        }

        static void Call(ServiceBase service, string method, params object[] args)
        {
            typeof(ServiceBase).GetMethod(method, Protected).Invoke(service, args);
        }
    }
}
