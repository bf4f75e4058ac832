/*
 * Backs a wall cross-section drawing view and forwards project context, reset and sync calls to
 * its options view model. Update, which a resize also triggers, posts a draw message with the
 * current scenario, unit system and four wall-bottom elevations. SaveAsPng exports the rendered
 * view: it asks for a file name through the messenger, renders the view into a bitmap and writes
 * it as PNG.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Unity;
using ViewModels.Messages;
using ViewModels.Messages.Dralelia;
using ViewModels.Messages.Shared;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Shared
{
    public class DraleliaDrawingCutViewModel : HandleConversionViewModel<IDraleliaScenario>, IDraleliaDrawingCutViewModel
    {
        private ICommand _saveAsPngCommand;
        private ICommand _sizeChangedCommand;
        private double _mouseY;
        private double _mouseX;
        private ICommand _showOptionsCommand;

        /// <summary>
        /// Elevations passed unchanged in the draw message; they stay NaN until a caller assigns
        /// them, and Update sends whatever values are current.
        /// </summary>
        public double ZheadWallBottomUls { get; set; } = double.NaN;
        public double ZheadWallBottomSls { get; set; } = double.NaN;

        public double ZAnchorWallBottomUls { get; set; } = double.NaN;
        public double ZAnchorWallBottomSls { get; set; } = double.NaN;

        public DraleliaDrawingCutViewModel() : base(null)
        {
        }

        [InjectionConstructor]
        public DraleliaDrawingCutViewModel(IMessenger messenger, IDraleliaDrawingCutOptionViewModel options) : base(messenger, RegisterToken.All)
        {
            Options = options;
        }

        #region Properties
        public IDraleliaDrawingCutOptionViewModel Options { get; set; }

        #endregion

        public string DialogFileName { get; set; }
        public DialogResult DialogResult { get; set; }

        #region Save as picture

        /// <summary>
        /// Each command is created on first read and cached, so every binding gets the same
        /// instance.
        /// </summary>
        public ICommand SaveAsPngCommand => _saveAsPngCommand ?? (_saveAsPngCommand = new RelayCommand<FrameworkElement>(x => SaveAsPng(x)));

        /// <summary>
        /// Resizing the view re-runs Update, which posts a new draw message.
        /// </summary>
        public ICommand SizeChangedCommand => _sizeChangedCommand ?? (_sizeChangedCommand = new RelayCommand(Update));

        public ICommand ShowOptionsCommand => _showOptionsCommand ?? (_showOptionsCommand = new RelayCommand<Window>(ShowOptions));

        public double MouseY
        {
            get => _mouseY;
            set
            {
                _mouseY = value;
                RaisePropertyChanged(nameof(MouseY));
            }
        }

        public double MouseX
        {
            get => _mouseX;
            set
            {
                _mouseX = value;
                RaisePropertyChanged(nameof(MouseX));
            }
        }

        public void SaveAsPng(FrameworkElement view)
        {
            // DialogResult and DialogFileName are read as soon as Send returns, so the dialog's
            // handler has to fill them before then; Cancel stops the export.
            Messenger.Send(new OnOpenFileDialogMessage(this, FileDialogType.Save, "PNG (*.png)|*.png"));
            if (DialogResult == DialogResult.Cancel)
                return;

            Size size = new Size(view.ActualWidth, view.ActualHeight);
            if (size.IsEmpty)
                return;

            // At 96 DPI one device-independent unit is one pixel, and the int cast truncates, so a
            // 400.7 by 300 view gives a 400 by 300 image.
            RenderTargetBitmap result =
                new RenderTargetBitmap((int)size.Width, (int)size.Height, 96, 96, PixelFormats.Pbgra32);

            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                // Painting the view through a VisualBrush into a rectangle at the origin puts it
                // at the bitmap's top-left corner, whatever its offset inside its parent.
                drawingContext.DrawRectangle(new VisualBrush(view), null, new Rect(new Point(), size));
                drawingContext.Close();
            }

            result.Render(drawingVisual);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(result));
            // FileMode.Create overwrites any existing file of that name.
            using (var stream = new FileStream(DialogFileName, FileMode.Create))
                encoder.Save(stream);
        }

        #endregion

        public void ShowOptions(Window parent)
        {
            Messenger.Send(new OnOpenDialogMessage(Options, parent, false, true));
        }

        /// <summary>
        /// The base class and the options both get the same scenario manager.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);
            Options.SetProjectContext(project);
        }

        /// <summary>
        /// Only the options hold values to reset or sync, so these overrides do nothing else.
        /// </summary>
        public override void ResetValues()
        {
            Options.ResetValues();
        }

        public override void SyncWithModel()
        {
            Options.SyncWithModel();
        }

        public override void Update()
        {
            // There is no scenario manager until SetProjectContext has run, so nothing is drawn
            // before then.
            if (_scenarioManager == null)
                return;

            RaisePropertyChanged("ElevationDefinition");
            Options.Update();

            // The message is queued at Background priority, below layout and rendering, so the
            // drawing follows pending layout work such as a resize. The token limits delivery to
            // receivers registered for InputDrawingCut. With no current application or dispatcher,
            // nothing is sent, though the notice and options update above still run.
            System.Windows.Application.Current?.Dispatcher?.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                new System.Action(() => Messenger.Send(new DrawDraleliaDrawingCutMessage(_scenarioManager.CurrentScenario, UndoRedoViewModel.CurrentSystemUnit, ZheadWallBottomUls, ZheadWallBottomSls, ZAnchorWallBottomUls, ZAnchorWallBottomSls), "InputDrawingCut")));
        }
    }
}
