using Dalsalio.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Dalsalio.Views
{
    /// <summary>
    /// Interaction logic for School.xaml
    /// </summary>
    public partial class School : UserControl
    {
        public School()
        {
            // Loads the layout from School.xaml; no data context is set here.
            InitializeComponent();
        }

        private void menu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The chosen page's view takes the menu's place until the back button clears the choice.
            bool showPage = menu.SelectedItem != null;
            menu.Visibility = showPage ? Visibility.Collapsed : Visibility.Visible;
            page.Visibility = showPage ? Visibility.Visible : Visibility.Collapsed;
        }

        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            menu.SelectedItem = null;
        }
    }
}
