namespace FENLEREN.Windows
{
    using System.Windows;

    using ViewModels.Shared;

    /// <summary>
    /// The window of a view model the program opens: it shows the view the application's data
    /// templates give for the view model, and takes over the view model's command bindings.
    /// </summary>
    public partial class DialogWindow : Window
    {
        public DialogWindow(IHandleWindow viewModel)
        {
            this.InitializeComponent();
            this.DataContext = viewModel;
            this.Width = viewModel.Width;
            this.Height = viewModel.Height;
            this.MinWidth = viewModel.MinWidth;
            this.MinHeight = viewModel.MinHeight;
            if (viewModel is UndoRedoViewModel undoRedoViewModel)
            {
                this.CommandBindings.AddRange(undoRedoViewModel.CommandBindings);
            }
        }
    }
}
