using System.Windows;

namespace ScreenCutter
{
    public partial class App : Application
    {
    }
}
