/*
 * Declares an empty WPF Application subclass with no members of its own.
 */
namespace UILib
{
    public class App : System.Windows.Application
    {
    }
}
