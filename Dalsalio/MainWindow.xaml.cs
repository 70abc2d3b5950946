using Helper.Controls;

namespace Dalsalio
{
    /// <summary>
    /// The window shown after a valid login: the School view over a SchoolVM.
    /// </summary>
    public partial class MainWindow : CustomWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
