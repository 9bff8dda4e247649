namespace UpdaterIS
{
    using System.Windows;

    public partial class App : Application
    {
    }
}
