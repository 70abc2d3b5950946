using Helper;
using Helper.Properties;
using System.IO;
using System.Windows;

namespace Dalsalio
{
    /// <summary>
    /// Starts at the login window and ends when the main window closes; login hides itself and
    /// makes the window it opens the MainWindow.
    /// </summary>
    public partial class App : Application, IApp
    {
        public UserRoles CurrentUserRole { get; private set; }

        public void SetUserRole(UserRoles role)
        {
            CurrentUserRole = role;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Brings the database up to the shipped definition, or creates it on the first start,
            // before StartupUri opens the login window.
            if (DatabaseDefn.CheckDB())
                DatabaseDefn.UpgradeDatabase(DatabaseDefn.GetCurrentDBDefn(), DatabaseDefn.GetDefaultDBDefn());
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Settings.Default.DBFilePath));
                Directory.CreateDirectory(Path.GetDirectoryName(Settings.Default.DBLogFilePath));
                DatabaseDefn.RecreateDatabase(DatabaseDefn.GetDefaultDBDefn());
            }
            base.OnStartup(e);
        }
    }
}
