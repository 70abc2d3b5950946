/*
 * Login window that checks the current Windows user, then opens the main window and hides itself.
 * Login disables the button and validates the user through DbUtilities. On success it sets the
 * application role and shows MainWindow; on failure it re-enables the button and shows the
 * invalid-login text. The isLoggingIn flag makes the Closed handler skip shutting down the
 * application while a login is running. Any other close, or the exit button, ends the application.
 */
using Helper;
using Helper.Controls;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Dalsalio.Views
{
    /// <summary>
    /// A class that represents the login window.
    /// </summary>
    [ObjectPermission(System.Security.Permissions.SecurityAction.Demand, RequiredPermissionAccess = UserRoles.Guest)]
    public sealed partial class LoginWindow : CustomWindow
    {
        private bool isLoggingIn = false;

        public LoginWindow()
        {
            InitializeComponent();

            this.Closed += LoginWindow_Closed;

            System.Windows.Input.FocusManager.SetFocusedElement(this, this.txtUsr);
        }

        private void Login()
        {
            btnLogin.IsEnabled = false;
            // While this flag is true, LoginWindow_Closed returns without calling Shutdown.
            isLoggingIn = true;
            bool isValid = DbUtilities.ValidateWindowsUser();
            MessageBox.Show("" + isValid);
            isLoggingIn = false;

            if (isValid)
            {
                SetCurrentUserRole();
                CreateMainWindow();
                // The window is hidden rather than closed, so LoginWindow_Closed does not run and
                // the application goes on with the main window.
                this.Visibility = Visibility.Hidden;
                GC.Collect();
            }
            else
            {
                btnLogin.IsEnabled = true;
                tbInvalid.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Sets the current user role based on the current windows user.
        /// </summary>
        /// <returns></returns>
        public static bool SetCurrentUserRole()
        {
            bool userHasAccess = DataAccessHelper.ExecuteScalar("SELECT UserID FROM [User].[Users] WHERE UserID = @userID",
                new Dictionary<string, object> { { "@userID", WindowsIdentity.GetCurrent().Name } }) != null;
            ((App)Application.Current).SetUserRole(UserRoles.User);
            return userHasAccess;
        }

        private void LoginWindow_Closed(object sender, EventArgs e)
        {
            if (isLoggingIn)
            {
                return;
            }
            // Outside a login, closing this window ends the whole application.
            App.Current.Shutdown();
        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            // Login runs synchronously on the UI thread, so the wait cursor stays for its whole
            // duration.
            this.Cursor = Cursors.Wait;
            Login();
            this.Cursor = Cursors.Arrow;
        }

        private void CreateMainWindow()
        {
            MainWindow mainControlBoard = new MainWindow();
            mainControlBoard.IsHitTestVisible = true;
            // The new window is registered as the application's main window before this one is
            // hidden.
            Application.Current.MainWindow = mainControlBoard;
            // If anything here throws, the exception reaches the caller before the login window
            // is hidden.
            mainControlBoard.Show();
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
