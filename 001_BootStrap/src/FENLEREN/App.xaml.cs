namespace FENLEREN
{
    using System.Windows;

    using CommonServiceLocator;

    using FENLEREN.Services;
    using FENLEREN.Windows;

    using GalaSoft.MvvmLight.Messaging;

    using TBootStrap;

    /// <summary>
    /// The start of the program: builds the dependency graph, answers the dialog messages of the
    /// view models and shows the home window.
    /// </summary>
    public partial class App : Application
    {
        private DialogMessageHandler _dialogMessageHandler;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var bootstrap = new Bootstrap();
            _dialogMessageHandler = new DialogMessageHandler(ServiceLocator.Current.GetInstance<IMessenger>());

            new HomeWindow { DataContext = bootstrap.HomeViewModel }.Show();
        }
    }
}
