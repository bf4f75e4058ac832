/*
 * Hosts a chart whose drawing lives in an inner Canvas, the plot area, inset from this control's
 * edges by ChartMargin. TracableElement children added to the control register themselves through
 * OnVisualChildrenChanged and Plot, which store them in _series and raise ChartChanged. The
 * constructor subscribes the control's own OnChartChanged to that event, so each registration,
 * removal and change of a property with a callback ends in Redraw. Redraw rebuilds the plot area
 * from scratch: border, title, both axes through AxisRenderer, each series' geometry, then the
 * tooltip marker and following lines. Mouse handlers ask every series for its closest point and
 * move the tooltip, marker and lines there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Common.Extensions;
using ChartControl.Data;
using ChartControl.Graph;
using ChartControl.ToolTip;

namespace ChartControl
{
    public class ChartCanvas : Canvas
    {
        /// <summary>
        /// Setting a new Axis on either axis property raises ChartChanged and redraws; Redraw reads
        /// Visible from both, so neither may be null when it runs.
        /// </summary>
        public static readonly DependencyProperty AxisRangeProperty =
            DependencyProperty.Register("AxisRange", typeof(Axis), typeof(ChartCanvas), new FrameworkPropertyMetadata(new Axis(), FrameworkPropertyMetadataOptions.Inherits, OnChartChanged));

        public static readonly DependencyProperty AxisDomainProperty =
            DependencyProperty.Register("AxisDomain", typeof(Axis), typeof(ChartCanvas), new FrameworkPropertyMetadata(new Axis(), FrameworkPropertyMetadataOptions.Inherits, OnChartChanged));

        /// <summary>
        /// This and the next two properties have no change callback, so a new value takes effect
        /// only at the next mouse move or redraw. The following lines are only added to the canvas
        /// in Redraw.
        /// </summary>
        public static readonly DependencyProperty LinesFollowingToolTipProperty =
     DependencyProperty.Register("LinesFollowingToolTip", typeof(bool), typeof(ChartCanvas), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty InterpolateCursorProperty =
    DependencyProperty.Register("InterpolateCursor", typeof(bool), typeof(ChartCanvas), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty ShowToolTipProperty =
DependencyProperty.Register("ShowToolTip", typeof(bool), typeof(ChartCanvas), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// BorderThickness, Title and TitleColor have a change callback that raises ChartChanged
        /// and so redraws.
        /// </summary>
        public static readonly DependencyProperty BorderThicknessProperty =
DependencyProperty.Register("BorderThickness", typeof(double), typeof(ChartCanvas), new FrameworkPropertyMetadata(DefaultStrokeThickness, OnChartChanged));

        public static readonly DependencyProperty TitleProperty =
DependencyProperty.Register("Title", typeof(string), typeof(ChartCanvas), new FrameworkPropertyMetadata("", OnChartChanged));

        public static readonly DependencyProperty TitleColorProperty =
DependencyProperty.Register("TitleColor", typeof(Brush), typeof(ChartCanvas), new FrameworkPropertyMetadata(Brushes.Black, OnChartChanged));

        /// <summary>
        /// ChartMargin has no change callback, so a new margin only moves the plot area at the next
        /// Redraw, for example on resize.
        /// </summary>
        public static readonly DependencyProperty ChartMarginProperty =
DependencyProperty.Register("ChartMargin", typeof(Thickness), typeof(ChartCanvas), new PropertyMetadata(default(Thickness)));

        private const double DefaultStrokeThickness = 1.0;

        private Brush _borderColor;
        private static readonly Brush DefaultColor = Brushes.Black;

        private bool _borderVisible = true;

        /// <summary>
        /// Plot area, the child the constructor adds; Redraw sizes and positions it inside the
        /// margins and refills its children each time.
        /// </summary>
        public readonly Canvas Canvas;

        /// <summary>
        /// Registered series, each mapped to an AxisSystem built from the axes current when it was
        /// plotted; the keys drive Redraw and GetClosestPoint, and a series can be held only once
        /// because Dictionary.Add rejects duplicates.
        /// </summary>
        private readonly Dictionary<TracableElement, IAxisSystem> _series;

        /// <summary>
        /// Reused across redraws: Redraw re-adds these same two lines and OnMouseMove only updates
        /// their coordinates and visibility.
        /// </summary>
        private Line FollowingToolTipLineX = new Line();
        private Line FollowingToolTipLineY = new Line();

        private IChartToolTip _chartToolTip;

        public Axis AxisRange
        {
            get { return (Axis)GetValue(AxisRangeProperty); }
            set { SetValue(AxisRangeProperty, value); }
        }

        public Axis AxisDomain
        {
            get { return (Axis)GetValue(AxisDomainProperty); }
            set { SetValue(AxisDomainProperty, value); }
        }

        public bool LinesFollowingToolTip
        {
            get { return (bool)GetValue(LinesFollowingToolTipProperty); }
            set { SetValue(LinesFollowingToolTipProperty, value); }
        }

        public bool InterpolateCursor
        {
            get { return (bool)GetValue(InterpolateCursorProperty); }
            set { SetValue(InterpolateCursorProperty, value); }
        }

        public bool ShowToolTip
        {
            get { return (bool)GetValue(ShowToolTipProperty); }
            set { SetValue(ShowToolTipProperty, value); }
        }

        public double BorderThickness
        {
            get { return (double)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Brush TitleColor
        {
            get { return (Brush)GetValue(TitleColorProperty); }
            set { SetValue(TitleColorProperty, value); }
        }

        public Thickness ChartMargin
        {
            get { return (Thickness)GetValue(ChartMarginProperty); }
            set { SetValue(ChartMarginProperty, value); }
        }

        /// <summary>
        /// Returns a new copy of the keys on each get, so changing the returned list does not
        /// change _series.
        /// </summary>
        public List<TracableElement> Series
        {
            get { return _series.Keys.ToList(); }
        }

        /// <summary>
        /// Built anew on each get from the current AxisRange and AxisDomain.
        /// </summary>
        public AxisSystem AxisSystem
        {
            get { return new AxisSystem(AxisRange, AxisDomain); }
        }

        /// <summary>
        /// BorderColor and BorderVisible are plain fields, not dependency properties, so their
        /// setters raise ChartChanged themselves to get a redraw.
        /// </summary>
        public Brush BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; FirechartChanged(); }
        }

        public bool BorderVisible
        {
            get { return _borderVisible; }
            set { _borderVisible = value; FirechartChanged(); }
        }

        private Shape _toolTipMarker;
        public Shape ToolTipMarker
        {
            get { return _toolTipMarker; }
            // Redrawing at once clears the old marker from the plot area and adds the new one.
            set { _toolTipMarker = value; Redraw(); }
        }

        public IChartToolTip ChartToolTip
        {
            get { return _chartToolTip; }
            // Makes the tooltip's popup instance this control's ToolTip, then redraws.
            set { _chartToolTip = value; ToolTip = _chartToolTip.ToolTipInstance; Redraw(); }
        }


        public event EventHandler ChartChanged;
        /// <summary>
        /// Change callback shared by the dependency properties above; any exception thrown by
        /// ChartChanged handlers, including the redraw, is caught and dropped, so setting a
        /// property does not throw from here.
        /// </summary>
        private static void OnChartChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ChartCanvas chart = (ChartCanvas)obj;
            try
            {
                chart.FirechartChanged();
            }
            catch (Exception)
            {
            }
        }
        private void FirechartChanged()
        {
            ChartChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// ChartToolTip is set last, and its setter already runs a first Redraw before the control
        /// is loaded.
        /// </summary>
        public ChartCanvas()
        {
            Background = Brushes.Transparent;
            _series = new Dictionary<TracableElement, IAxisSystem>();
            _borderColor = DefaultColor;
            Canvas = new Canvas();
            Children.Add(Canvas);
            // The control listens to its own ChartChanged, which is how property changes and
            // series registration reach Redraw.
            ChartChanged += OnChartChanged;
            Loaded += OnLoaded;
            SizeChanged += OnSizeChanged;
            MouseMove += OnMouseMove;
            MouseLeave += OnMouseLeave;
            // Anything drawn outside the control, such as a title placed above the plot area, is
            // cut off at the control's bounds.
            ClipToBounds = true;
            ChartToolTip = new ChartToolTip();
         }

        /// <summary>
        /// Keeps _series in step with visual children: a removed TracableElement is dropped, with a
        /// redraw only if it was registered, and an added one is plotted. Other children, such as
        /// the plot area, pass straight to the base class.
        /// </summary>
        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            var removedSerie = visualRemoved as TracableElement;
            if (removedSerie != null && _series.Remove(removedSerie))
            {
                FirechartChanged();
            }
            if (visualAdded != null)
            {
                var serie = visualAdded as TracableElement;
                if (serie != null)
                {
                    Plot(serie);
                }
            }
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
        }

        /// <summary>
        /// Below 10 px in either dimension the redraw is skipped and the previous drawing stays.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if(ActualWidth<10 || ActualHeight < 10)
            {
                return;
            }
            Redraw();
        }

        /// <summary>
        /// The marker starts collapsed so it is out of view until the mouse is over a point; the
        /// redraw then uses the real loaded size.
        /// </summary>
        private void OnLoaded(object sender, EventArgs e)
        {
            if(ToolTipMarker!=null)
            ToolTipMarker.Visibility = Visibility.Collapsed;
            Redraw();
        }

        /// <summary>
        /// Any chart change hides the marker, as its old position may not match the new drawing;
        /// the next mouse move places it again.
        /// </summary>
        private void OnChartChanged(object sender, EventArgs e)
        {
            if(ToolTipMarker!=null)
            ToolTipMarker.Visibility = Visibility.Hidden;
            Redraw();
        }

        #region Tooltip Event Handling

        /// <summary>
        /// The lines are only touched when LinesFollowingToolTip is set, because only then does
        /// Redraw put them on the plot area.
        /// </summary>
        public void OnMouseLeave(object sender, MouseEventArgs e)
        {
            if(ChartToolTip!=null && ShowToolTip)
            ChartToolTip.ToolTipInstance.Visibility = Visibility.Hidden;
            if(ToolTipMarker!=null)
                ToolTipMarker.Visibility = Visibility.Hidden;
            if(LinesFollowingToolTip)
            {
                FollowingToolTipLineX.Visibility = Visibility.Hidden;
                FollowingToolTipLineY.Visibility = Visibility.Hidden;
            }
        }

        public void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Taken relative to the plot area, the space of series geometry and the marker; the
            // tooltip offset below uses this control's coordinates instead.
            Point point = e.GetPosition(Canvas);
            SeriePoint p = GetClosestPoint(point, InterpolateCursor);
            // No series returned a point, for example when none is plotted: everything is hidden
            // the same way OnMouseLeave does.
            if (p == null)
            {
                if(ChartToolTip!=null && ShowToolTip)
                ChartToolTip.ToolTipInstance.Visibility = Visibility.Hidden;
                if(ToolTipMarker!=null)
                ToolTipMarker.Visibility = Visibility.Hidden;
                if(LinesFollowingToolTip)
                {
                    FollowingToolTipLineX.Visibility = Visibility.Hidden;
                    FollowingToolTipLineY.Visibility = Visibility.Hidden;
                }
                return;
            }

            if (ChartToolTip!=null && ShowToolTip)
            {
                // The tooltip sits 10 px right of and below the cursor; a mouse at (120, 80) gives
                // offsets (130, 90).
                ChartToolTip.ToolTipInstance.HorizontalOffset = e.GetPosition(this).X + 10.0;
                ChartToolTip.ToolTipInstance.VerticalOffset = e.GetPosition(this).Y + 10.0;
                ChartToolTip.UpdateFromPosition(p);
                ChartToolTip.ToolTipInstance.Visibility = Visibility.Visible;
            }
            else
            {
                if(ChartToolTip!=null)
                ChartToolTip.ToolTipInstance.Visibility = Visibility.Hidden;
            }

            // A NaN coordinate in the found point leaves the marker and lines where they were.
            if (!double.IsNaN(p.Position.Y))
            {
                if (!double.IsNaN(p.Position.X))
                {
                    if(ToolTipMarker != null)
                    {
                        ToolTipMarker.Visibility = Visibility.Visible;
                        // The point becomes the marker's top-left corner, not its centre.
                        Canvas.SetLeft(ToolTipMarker, p.Position.X);
                        Canvas.SetTop(ToolTipMarker, p.Position.Y);
                    }

                    if (LinesFollowingToolTip)
                    {
                        // Lines take the marker's fill, or no stroke when there is no marker. The
                        // X line runs horizontally from the point left to x = 0, the Y line
                        // vertically from the point down to the bottom of the plot area.
                        FollowingToolTipLineX.Stroke = ToolTipMarker?.Fill;
                        FollowingToolTipLineX.X1 = p.Position.X;                        
                        FollowingToolTipLineX.X2 = 0;
                        FollowingToolTipLineX.Y1 = p.Position.Y;
                        FollowingToolTipLineX.Y2 = p.Position.Y;
                        FollowingToolTipLineX.Visibility = Visibility.Visible;

                        FollowingToolTipLineY.Stroke = ToolTipMarker?.Fill;
                        FollowingToolTipLineY.X1 = p.Position.X;
                        FollowingToolTipLineY.X2 = p.Position.X;
                        FollowingToolTipLineY.Y1 = p.Position.Y;
                        FollowingToolTipLineY.Y2 = Canvas.ActualHeight;
                        FollowingToolTipLineY.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Asks every series for a candidate, drops series that return null, and returns the point
        /// whose paired second item is smallest, or null when none yields one. Candidates paired
        /// with 12.5 and 3.0 give the point paired with 3.0.
        /// </summary>
        public SeriePoint GetClosestPoint(Point p, bool interpolate)
        {
            List<Tuple<SeriePoint, double>> points = Series.Select(f => f.GetClosestPoint(p, interpolate)).ToList();
            points.RemoveAll(x => x==null);
            return points.OrderBy(t => t?.Item2).FirstOrDefault()?.Item1;
        }

        /// <summary>
        /// Registers the series under an AxisSystem of the current axes, then raises ChartChanged
        /// even if an axis was null and nothing was registered. Plotting the same series twice
        /// throws, as Dictionary.Add rejects a duplicate key.
        /// </summary>
        public void Plot(TracableElement serie, int axisRange = 0, int axisDomain = 0)
        {
            if (AxisRange != null && AxisDomain != null)
            {
                _series.Add(serie, new AxisSystem(AxisRange, AxisDomain));
            }
           FirechartChanged();
        }

        /// <summary>
        /// Children added later lie on top of earlier ones, so series cover the axes and the marker
        /// and lines cover the series.
        /// </summary>
        public void Redraw()
        {
            Canvas.Children.Clear();
            // If the margins don't fit, the plot area stays empty after Clear. ActualWidth 400
            // with margins left 50 and right 10 gives a plot width of 340 placed 50 px from the
            // left.
            if (ActualWidth < ChartMargin.Left + ChartMargin.Right) return;
            Canvas.Width = ActualWidth - ChartMargin.Left - ChartMargin.Right;
            Canvas.SetLeft(Canvas, ChartMargin.Left);
            if (ActualHeight < ChartMargin.Top + ChartMargin.Bottom) return;
            Canvas.Height = ActualHeight - ChartMargin.Top - ChartMargin.Bottom;
            Canvas.SetTop(Canvas, ChartMargin.Top);
            if (!Title.IsNullOrEmpty()) DrawTitle();
            if (_borderVisible)
            {
                var border = new Rectangle { Width = Canvas.Width, Height = Canvas.Height, StrokeThickness = BorderThickness, Stroke = _borderColor };
                Canvas.Children.Add(border);
            }

            if (AxisDomain.Visible)
            {
                // The domain axis runs up the left edge from (0, Height) to (0, 0); the third
                // argument is the plot size, used for grid line lengths.
                var renderDomain = new AxisRenderer(new Point(0, Canvas.Height), new Point(0, 0), new Point(Canvas.Width, Canvas.Height), AxisDomain);
                foreach (var geom in renderDomain.Geometry)
                {
                    Canvas.Children.Add(geom);
                }
            }
            if (AxisRange.Visible)
            {
                // The range axis runs along the bottom edge from (0, Height) to (Width, Height).
                var renderRange = new AxisRenderer(new Point(0, Canvas.Height), new Point(Canvas.Width, Canvas.Height), new Point(Canvas.Width, Canvas.Height), AxisRange);
                foreach (var geom in renderRange.Geometry)
                {
                    Canvas.Children.Add(geom);
                }
            }
            
            // Iterates a copy of the keys; each series redraws itself before its geometry is
            // collected.
            foreach (var serie in _series.Keys.ToList())
            {
                serie.Redraw();
                foreach (var geom in serie.Geometry)
                {
                    Canvas.Children.Add(geom);
                }
            }

            if(ToolTipMarker != null)
            Canvas.Children.Add(ToolTipMarker);
            if(LinesFollowingToolTip)
            {
                Canvas.Children.Add(FollowingToolTipLineX);
                Canvas.Children.Add(FollowingToolTipLineY);
            }
        }

        /// <summary>
        /// Splits the title at '[' and ']'; pieces with odd index are those inside brackets and
        /// become smaller subscript, so "CO[2] level" gives "CO", subscript "2", then " level".
        /// </summary>
        public void DrawTitle()
        {
            var textBlock = new TextBlock {Foreground = TitleColor, FontSize = 16};
            string[] results = Title.Split(new[] {'[', ']'});
            for (int i = 0; i < results.Length; i += 1)
            {
                string r = results[i];
                var run = new Run();
                run.Text = r;
                if ((i % 2) != 0) //If there is something inside the [ ] then subscript it and decrease size
                {
                    run.BaselineAlignment = BaselineAlignment.Subscript;
                    run.FontSize = 12;
                }
                textBlock.Inlines.Add(run);
            }
            // Measured with unlimited space so DesiredSize holds the full text width used to
            // centre it; the title sits 30 px above the plot area, inside the top margin when that
            // is large enough.
            textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Canvas.SetLeft(textBlock, (Canvas.Width/2) - (textBlock.DesiredSize.Width/2));
            Canvas.SetTop(textBlock, -30);
            Canvas.Children.Add(textBlock);
        }
    }
}
