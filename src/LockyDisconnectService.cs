using System.ServiceProcess;

namespace LockyDisconnectService
{
    public partial class LockyDisconnectService : ServiceBase
    {
        public enum commands
        {
            DoDisconnect = 255,
            DoConnect = 254
        };
        public LockyDisconnectService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            eventLog1.WriteEntry("LockyDisconnectService is starting.");
            base.OnStart(args);
        }

        protected override void OnStop()
        {
            eventLog1.WriteEntry("LockyDisconnectService is stopping.");
            base.OnStop();

        }
        protected override void OnCustomCommand(int command)
        {
            base.OnCustomCommand(command);
            if (command == (int)commands.DoDisconnect)
            {
                eventLog1.WriteEntry("received DoDisconnect command");

                DisconnectNetwork dn = new DisconnectNetwork(eventLog1);
                dn.Disconnect();
            }
            else if (command == (int)commands.DoConnect)
            {
                eventLog1.WriteEntry("received DoConnect command");
                new DisconnectNetwork(eventLog1).Connect();
            }
        }
    }
}
