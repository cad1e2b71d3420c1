using System.Windows;

namespace CharMapMe
{
    public partial class App : Application
    {
    }
}
