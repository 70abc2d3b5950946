/*
 * Code-behind for the school setup view; it only loads the view's XAML layout.
 */
using Dalsalio.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Dalsalio.Views
{
    /// <summary>
    /// Interaction logic for SchoolSetup.xaml
    /// </summary>
    public partial class SchoolSetup : UserControl
    {
        public SchoolSetup()
        {
            InitializeComponent();
        }
    }
}
