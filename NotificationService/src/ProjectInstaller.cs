/*
 * Service installer whose designer part registers the service to start automatically under the
 * LocalSystem account.
 */
using NodaTime.Extensions;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace NotificationService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : System.Configuration.Install.Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }
}
