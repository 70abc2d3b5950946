using System.Windows;

namespace Helper.Controls
{
    /// <summary>
    /// The window that the program's windows derive from.
    /// </summary>
    public class CustomWindow : Window
    {
    }
}
