using Helper;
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
    }
}
