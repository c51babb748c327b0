using System.ComponentModel;
using System.Configuration.Install;

namespace LockyDisconnectService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }
}
