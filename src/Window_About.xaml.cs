using System.Windows;
using System.Windows.Controls;

namespace ZaldeLix
{
    /// <summary>
    /// Interaction logic for Window_About.xaml
    /// </summary>
    public partial class Window_About : Window
    {
        /// <summary>
        /// All content is defined in Window_About.xaml; InitializeComponent only loads it.
        /// </summary>
        public Window_About()
        {
            InitializeComponent();
        }
    }
}
