namespace Views.UserControls.Dralelia.Shared
{
    using System.Windows;
    using System.Windows.Controls;

    using CommonServiceLocator;

    using GalaSoft.MvvmLight.Messaging;

    using ViewModels.Messages.Dralelia;
    using ViewModels.ViewModels.Dralelia.Shared;

    using Views.Drawing.Dralelia;

    /// <summary>
    /// The wall cross-section: draws the scenario of each <see cref="DrawDraleliaDrawingCutMessage"/>
    /// sent with the "InputDrawingCut" token through <see cref="DrawingService"/>.
    /// </summary>
    public partial class DraleliaDrawingCut : UserControl
    {
        private readonly IMessenger _messenger;
        private Size _lastConstraint;

        public DraleliaDrawingCut()
        {
            this.InitializeComponent();
            _messenger = ServiceLocator.IsLocationProviderSet ? ServiceLocator.Current.GetInstance<IMessenger>() : null;
            _messenger?.Register<DrawDraleliaDrawingCutMessage>(this, "InputDrawingCut", this.Draw);
        }

        /// <summary>
        /// Stops drawing the messages of the application (used for a drawing made for printing).
        /// </summary>
        public void Unregister()
        {
            _messenger?.Unregister<DrawDraleliaDrawingCutMessage>(this);
        }

        /// <summary>
        /// Draws the whole cross-section of the message's scenario on the canvas, sized to the
        /// space the control has (or was last measured with, before it is laid out).
        /// </summary>
        public void Draw(DrawDraleliaDrawingCutMessage message)
        {
            if (message?.Scenario == null)
            {
                return;
            }

            this.DrawingCutCanvas.Width = this.DrawingCutHost.ActualWidth > 0 ? this.DrawingCutHost.ActualWidth : _lastConstraint.Width;
            this.DrawingCutCanvas.Height = this.DrawingCutHost.ActualHeight > 0 ? this.DrawingCutHost.ActualHeight : _lastConstraint.Height;
            if (!(this.DrawingCutCanvas.Width > 0) || !(this.DrawingCutCanvas.Height > 0))
            {
                return;
            }

            var drawingService = NewDrawingService(message, this.DrawingCutCanvas);
            drawingService.DrawFullDrawingCut();
            AddToCanvas(drawingService, this.DrawingCutCanvas);
        }

        /// <summary>
        /// A drawing service on the canvas for the message's scenario, levels and unit system.
        /// </summary>
        public static DrawingService NewDrawingService(DrawDraleliaDrawingCutMessage message, Canvas canvas)
        {
            return new DrawingService(message.Scenario, message.ZHeadBottomUls, message.ZHeadBottomSls, message.ZAnchorBottomUls,
                message.ZAnchorBottomSls, message.ZAnchorTopSls, message.UnitSystem, canvas);
        }

        /// <summary>
        /// Places the paths and labels of the service's drawing objects on the canvas: a path is
        /// drawn relative to its object's position, a label carries its own position.
        /// </summary>
        public static void AddToCanvas(IDrawingService drawingService, Canvas canvas)
        {
            foreach (IDrawingObject drawingObject in drawingService.GetDrawingObjects())
            {
                foreach (ReactivePath path in drawingObject.Shapes)
                {
                    Canvas.SetLeft(path.Shape, drawingObject.X);
                    Canvas.SetTop(path.Shape, drawingObject.Y);
                    canvas.Children.Add(path.Shape);
                }

                foreach (PositionableTextBlock text in drawingObject.Texts)
                {
                    canvas.Children.Add(text);
                }
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _lastConstraint = constraint;
            return base.MeasureOverride(constraint);
        }

        private void DrawingCutHost_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            (this.DataContext as DraleliaDrawingCutViewModel)?.SizeChangedCommand.Execute(null);
        }
    }
}
