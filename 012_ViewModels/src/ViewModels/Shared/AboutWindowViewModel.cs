using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Application_.Providers;
using Common.Language;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Shared
{
    /// <summary>
    ///     Class AboutWindowViewModel.
    /// </summary>
    /// <seealso cref="UndoRedoViewModel" />
    /// <seealso cref="IHandleWindow" />
    public class AboutWindowViewModel : UndoRedoViewModel, IAboutWindowViewModel
    {
        private readonly IAppSettingsProvider _appSettingsProvider;

        private ICommand _closeCommand;
        private Window _window;

        public AboutWindowViewModel()
            : base(null)
        {
        }

        public AboutWindowViewModel(IMessenger messenger, IAppSettingsProvider appSettingsProvider)
            : base(messenger)
        {
            _appSettingsProvider = appSettingsProvider;
        }

        /// <summary>
        /// The window is passed as the command parameter; a null parameter is ignored.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (_closeCommand == null)
                    _closeCommand = new RelayCommand<Window>(x => Close(x));
                return _closeCommand;
            }
        }

        #region IHandleWindow implementation

        /// <summary>
        ///     Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title => LanguageProvider.Get("About");

        /// <summary>
        ///     Gets the name of the product.
        /// </summary>
        /// <value>The name of the product.</value>
        public string ProductName => System.Diagnostics.Process.GetCurrentProcess().ProcessName;

        /// <summary>
        /// Relative path, so the result depends on the process's current working directory.
        /// </summary>
        public bool ShowDralelia => File.Exists(@"Dralelia.txt");

    /// <summary>
    ///     Gets the version.
    /// </summary>
    /// <value>The version.</value>
    public string Version => System.Diagnostics.FileVersionInfo.GetVersionInfo(
        System.Reflection.Assembly.GetEntryAssembly().Location).ProductVersion;

    public string DraleliaVersion => _appSettingsProvider.DraleliaVersion;

    public string DurabilityVersion => _appSettingsProvider.DurabilityVersion;

    /// <summary>
    ///     Gets the width.
    /// </summary>
    /// <value>The width.</value>
    public double Width => 500;

    /// <summary>
    ///     Gets the width of the minimum.
    /// </summary>
    /// <value>The width of the minimum.</value>
    public double MinWidth => 450;

    /// <summary>
    ///     Gets the height.
    /// </summary>
    /// <value>The height.</value>
    public double Height => 375;

    /// <summary>
    ///     Gets the height of the minimum.
    /// </summary>
    /// <value>The height of the minimum.</value>
    public double MinHeight => 300;

        #endregion

        #region Implementation of IViewModelWindow

        public bool IsOpened { get; set; }

        #endregion

        #region Implementation of IHandleWindow

        /// <summary>
        /// The About window never vetoes closing.
        /// </summary>
        public bool CanBeClosed => true;

        private void Close(Window x)
        {
            x?.Close();
        }

        public void Close()
        {
            _window?.Close();
        }

        /// <summary>
        /// Stores the window so the parameterless Close can close it later.
        /// </summary>
        public void Load(Window window)
        {
            _window = window;
        }

        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged(nameof(Title));
        }

        /// <summary>
        ///     Updates the UI
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(Title));
            RaisePropertyChanged(nameof(ShowDralelia));
        }

        #endregion
    }
}
