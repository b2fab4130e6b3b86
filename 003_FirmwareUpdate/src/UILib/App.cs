using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using Microsoft.Win32.SafeHandles;

namespace UILib
{
    /// <summary>
    /// This Application subclass has no members, so all its behaviour comes from the base class.
    /// </summary>
    public class App : System.Windows.Application
    {
    }
}
