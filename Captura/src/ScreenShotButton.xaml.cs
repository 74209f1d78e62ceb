using System.Windows.Controls;

namespace Captura
{
    /// <summary>
    /// Interaction logic for ScreenShotButton.xaml
    /// </summary>
    public partial class ScreenShotButton : UserControl
    {
        public ScreenShotButton()
        {
            // Loads the look from ScreenShotButton.xaml; without this call the button renders
            // empty.
            InitializeComponent();
        }
    }
}
