namespace Views.UserControls.Dralelia.Result
{
    using System.Windows.Controls;

    using CommonServiceLocator;

    using GalaSoft.MvvmLight.Messaging;

    using ViewModels.Messages.Dralelia;

    using Views.Drawing.Dralelia;
    using Views.UserControls.Dralelia.Shared;

    /// <summary>
    /// The graph of one result case: the head wall and anchor wall parts of the cross-section,
    /// drawn for each <see cref="DrawDraleliaDrawingCutMessage"/> sent with the
    /// "ResultDrawingCut" token, beside the case's values.
    /// </summary>
    public partial class DraleliaResultGraph : UserControl
    {
        private readonly IMessenger _messenger;

        public DraleliaResultGraph()
        {
            this.InitializeComponent();
            _messenger = ServiceLocator.IsLocationProviderSet ? ServiceLocator.Current.GetInstance<IMessenger>() : null;
            _messenger?.Register<DrawDraleliaDrawingCutMessage>(this, "ResultDrawingCut", this.Draw);
        }

        /// <summary>
        /// Stops drawing the messages of the application (used for a graph made for printing).
        /// </summary>
        public void Unregister()
        {
            _messenger?.Unregister<DrawDraleliaDrawingCutMessage>(this);
        }

        /// <summary>
        /// Draws the head wall part and, for the projects that have one, the anchor wall part.
        /// </summary>
        public void Draw(DrawDraleliaDrawingCutMessage message)
        {
            if (message?.Scenario == null)
            {
                return;
            }

            var headWall = DraleliaDrawingCut.NewDrawingService(message, this.HeadDrawingCutContainer);
            headWall.DrawLeftPartDrawingCut(message.CombinationType);
            DraleliaDrawingCut.AddToCanvas(headWall, this.HeadDrawingCutContainer);

            var anchorWall = DraleliaDrawingCut.NewDrawingService(message, this.AnchorDrawingCutContainer);
            anchorWall.DrawRightPartDrawingCut(message.AnchorResultLevel, message.CombinationType);
            DraleliaDrawingCut.AddToCanvas(anchorWall, this.AnchorDrawingCutContainer);
        }
    }
}
