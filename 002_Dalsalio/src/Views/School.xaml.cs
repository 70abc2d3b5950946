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
    }
}
