using System.Windows.Controls;

namespace Captura
{
    /// <summary>
    /// Interaction logic for PauseButton.xaml
    /// </summary>
    public partial class PauseButton : UserControl
    {
        public PauseButton()
        {
            // Loads the look from PauseButton.xaml; without this call the button renders empty.
            InitializeComponent();
        }
    }
}
