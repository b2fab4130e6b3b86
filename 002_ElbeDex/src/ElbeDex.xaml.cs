/*
 * Adds fields for the open dialogs that device reports reach, the loaded button labels and the
 * first-show flag.
 */
using System.Windows.Controls;
using System.Windows.Threading;

namespace ElbeDex
{
    public partial class MainUserControl : UserControl
    {
        ButtonAssignment ButtonPage;
        CalbrationManual CalbrationPage;
        private const byte LEDLineColor = 0x66;
        private string[][] ButtonData;
        private bool firstRun = false;
    }
}
