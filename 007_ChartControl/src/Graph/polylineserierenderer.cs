/*
 * Draws one ISeries on its parent ChartCanvas as a WPF Polyline, with optional text labels and dot
 * markers, and finds the point on the line nearest to a position for tooltips. The parent canvas
 * is looked up again whenever visibility or layout changes. Redraw rebuilds Geometry, styles the
 * polyline and calls Render, which converts each data pair to pixels through NormalizePoint and
 * fills Points. Nearest-point queries read those Points back, so they reflect the last render.
 * Only a DataSerie change asks the parent to redraw; every other setting is read at the next
 * Redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Effects;
using System.ComponentModel;

using ChartControl;
using ChartControl.Data;

using Common.Utils;
using Common.Extensions;

namespace ChartControl.Graph
{
    public class PolylineSerieRenderer : TracableElement
    {
        #region Fields
            /// <summary>
            /// Plain fields rather than dependency properties, so changing the thickness,
            /// description color or point color takes effect only at the next Redraw.
            /// </summary>
            private double _lineThickness;

            private Brush _lineColor;
            
            private Brush _descriptionColor;
            
            private Brush _pointColor;

            /// <summary>
            /// Created once and reused; Redraw clears Geometry and then adds this same polyline
            /// back.
            /// </summary>
            private readonly Polyline _polyline;
        #endregion

        #region Ctor
            /// <summary>
            /// Geometry holds the polyline even before the first Redraw. Both event hooks look up
            /// _parent again, and it stays null until the control has a visual parent.
            /// </summary>
            public PolylineSerieRenderer() : base()
            {
                _polyline = new Polyline();
                Geometry.Add(_polyline);
                _lineColor = Brushes.Black;
                _lineThickness = 1.0;
                IsVisibleChanged += OnVisible;
                LayoutUpdated += PolylineSerieRenderer_LayoutUpdated;
            }

            /// <summary>
            /// Setting DataSerie fires OnChanged, which requests a redraw only if a parent is
            /// already known.
            /// </summary>
            public PolylineSerieRenderer(Series serie, Brush lineColor) : this()
            {
                this.DataSerie = serie;
                this.LineColor = lineColor;
            }
        #endregion

        #region DependencyProperty
            /// <summary>
            /// The only property registered with a change callback: setting it asks the parent to
            /// redraw.
            /// </summary>
            public static readonly DependencyProperty DataSerieProperty =
                DependencyProperty.Register("DataSerie", typeof(ISeries), typeof(PolylineSerieRenderer), new FrameworkPropertyMetadata(OnChanged));

            public static readonly DependencyProperty ShowingPointsProperty =
                DependencyProperty.Register("ShowingPoints", typeof(Boolean), typeof(PolylineSerieRenderer), new FrameworkPropertyMetadata(false));

            public static readonly DependencyProperty LinePatternProperty =
                DependencyProperty.Register("LinePattern", typeof(LinePattern), typeof(PolylineSerieRenderer), new FrameworkPropertyMetadata(LinePattern.Solid));

            /// <summary>
            /// NaN means no rounding and tooltip values with two decimals; GetClosestSeriePoint
            /// handles the other values.
            /// </summary>
            public static readonly DependencyProperty RoundToolTipProperty =
                DependencyProperty.Register("RoundToolTip", typeof(double), typeof(PolylineSerieRenderer), new FrameworkPropertyMetadata(double.NaN));

            public static readonly DependencyProperty SerieNameProperty =
                DependencyProperty.Register("SerieName", typeof(String), typeof(PolylineSerieRenderer), new FrameworkPropertyMetadata("Serie 1"));

            /// <summary>
            /// Read by ChartToolTip: true shows the X value as an absolute value.
            /// </summary>
            public static readonly DependencyProperty ShowToolTipInAbsoluteValueProperty =
                DependencyProperty.Register("ShowToolTipInAbsoluteValue", typeof(bool), typeof(PolylineSerieRenderer), new FrameworkPropertyMetadata(true));

            /// <summary>
            /// Read by ChartToolTip to choose how the Y description becomes tooltip text.
            /// </summary>
            public static readonly DependencyProperty InvertTooltipYProperty =
                DependencyProperty.Register("InvertTooltipY", typeof(bool), typeof(PolylineSerieRenderer), new FrameworkPropertyMetadata(true));

            public static readonly DependencyProperty LineColorProperty =
                DependencyProperty.Register("LineColor", typeof(Brush), typeof(PolylineSerieRenderer), new FrameworkPropertyMetadata(Brushes.Black));

            public ISeries DataSerie
            {
                get { return (ISeries)GetValue(DataSerieProperty); }
                set { SetValue(DataSerieProperty, value); }
            }

            public bool ShowingPoints
            {
                get { return (Boolean)GetValue(ShowingPointsProperty); }
                set { SetValue(ShowingPointsProperty, value); }
            }
        #endregion

        #region Properties
            public override Brush LineColor
            {
                get { return (Brush)GetValue(LineColorProperty); }
                set { SetValue(LineColorProperty, value); }
            }

            public Brush DescriptionColor
            {
                get
                {
                    return _descriptionColor;
                }
                set
                {
                    _descriptionColor = value;
                }
            }

            public Brush PointColor
            {
                get
                {
                    return _pointColor;
                }
                set
                {
                    _pointColor = value;
                }
            }

            public double LineThickness 
            {
                get
                {
                    return _lineThickness;
                }
                set
                {
                    _lineThickness = value;
                }
            }
            public double RoundToolTip
            {
                get { return (double)GetValue(RoundToolTipProperty); }
                set { SetValue(RoundToolTipProperty, value);}
            }

            public bool ShowToolTipInAbsoluteValue
            {
                get
                {
                    return (bool)GetValue(ShowToolTipInAbsoluteValueProperty);
                }
                set
                {
                    SetValue(ShowToolTipInAbsoluteValueProperty, value);
                }
            }

            public bool InvertTooltipY
            {
                get { return (bool)GetValue(InvertTooltipYProperty); }
                set { SetValue(InvertTooltipYProperty, value); }
            }

            public LinePattern LinePattern
            {
                get { return (LinePattern)GetValue(LinePatternProperty); }
                set { SetValue(LinePatternProperty, value); }
            }

            /// <summary>
            /// Pixel positions written by Render; index i matches index i of the series arrays.
            /// </summary>
            public PointCollection Points
            {
                get { return _polyline.Points; }
            }
            public override string SerieName
            {
                get { return (string)GetValue(SerieNameProperty); }
                set { SetValue(SerieNameProperty, value); }
            }

            /// <summary>
            /// When false, GetClosestPoint returns null, so this series is left out of tooltips.
            /// </summary>
            public bool IsToopTipFollowable { get; set; } = true;
        #endregion

        #region Methods
            #region Callback
                /// <summary>
                /// Any exception from the redraw is swallowed, so setting DataSerie never throws,
                /// even when the redraw fails.
                /// </summary>
                private static void OnChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
                {
                    var c = (PolylineSerieRenderer)obj;

                    try
                    {
                        c.RedrawAll();
                    }
                    catch (Exception)
                    {
                    }

                }

                 
                /// <summary>
                /// A null visual parent is accepted and leaves _parent null, as for a detached
                /// control, but a parent that is not a ChartCanvas throws.
                /// </summary>
                private void OnVisible(object sender, DependencyPropertyChangedEventArgs e)
                {
                    var visualParent = VisualTreeHelper.GetParent(this);
                    _parent = visualParent as ChartCanvas;

                    if (_parent == null && visualParent != null)
                    {
                        throw (new InvalidCastException("Parent element should be of ChartCanvas type."));
                    }
                }

                /// <summary>
                /// Same lookup as OnVisible, repeated on every layout pass so _parent follows the
                /// control to whatever canvas holds it.
                /// </summary>
                private void PolylineSerieRenderer_LayoutUpdated(object sender, EventArgs e)
                {
                    var visualParent = VisualTreeHelper.GetParent(this);
                    _parent = visualParent as ChartCanvas;

                    if (_parent == null && visualParent != null)
                    {
                        throw (new InvalidCastException("Parent element should be of ChartCanvas type."));
                    }
                }
            #endregion


            /// <summary>
            /// Returns null when there is no series. Otherwise it builds one SeriePoint per
            /// rendered point, pairing Points[i] with (RangeDatas[i], DomainDatas[i]), so it is
            /// only meaningful after Render has run for the current series.
            /// </summary>
            public List<SeriePoint> ToSeriePointList()
            {
                if (DataSerie == null)
                {
                    return null;
                }

                List<SeriePoint> seriePoints = new List<SeriePoint>();
                for (int i = 0; i < Points.Count; i++)
                {
                    seriePoints.Add(new SeriePoint(this, new Point(DataSerie.RangeDatas[i], DataSerie.DomainDatas[i]), Points[i]));
                }

                return seriePoints;
            }

            /// <summary>
            /// With interpolate, each point is paired with the one before it and the nearest spot
            /// on that segment is the candidate. The first pair uses the same point twice, a
            /// zero-length segment that GetClosestSeriePoint handles. Without interpolate, only the
            /// rendered vertices are candidates. Squared pixel distances rank the same as real
            /// ones, and the smallest wins. Returns null when tooltips are off or there are no
            /// points.
            /// </summary>
            public override Tuple<SeriePoint, double> GetClosestPoint(Point p, bool interpolate = true)
            {
                if (!IsToopTipFollowable)
                {
                    return null;
                }

                List<Tuple<SeriePoint, double>> distances = new List<Tuple<SeriePoint, double>>();

                var seriePoints = ToSeriePointList();

                if (seriePoints != null && seriePoints.Count > 0)
                {
                    SeriePoint previousPoint = seriePoints[0];

                    foreach (SeriePoint s in seriePoints)
                    {
                        if (interpolate)
                        {
                            var np = GetClosestSeriePoint(previousPoint, s, p);
                            double distance = (np.Position - p).LengthSquared;

                            distances.Add(new Tuple<SeriePoint, double>(np, distance));

                        }
                        else
                        {
                            var pr = s.Position;
                            double distance = (pr - p).LengthSquared;

                            distances.Add(new Tuple<SeriePoint, double>(s, distance));
                        }

                        previousPoint = s;
                    }

                }
                else
                {
                    return null;
                }
                return distances.OrderBy(t => t?.Item2).First();
            }

            /// <summary>
            /// Projects p onto the segment. v is the dot product of (p - start) and the segment,
            /// divided by the segment's squared length, then clamped to 0..1. For start (0,0), end
            /// (10,0) and p (4,3), v = 40/100 = 0.4 and the position is (4,0); for p (-2,1), v &lt;
            /// 0 and the start position is used.
            /// </summary>
            private SeriePoint GetClosestSeriePoint(SeriePoint start, SeriePoint end, Point p)
            {
                SeriePoint sp = new SeriePoint(start);
                double distance = (start.Position - end.Position).LengthSquared;
                // Tooltip text format: N2 when RoundToolTip is NaN, N0 when it is above 1, and N1
                // otherwise.
                string format = "N2";

                if (!RoundToolTip.IsNan())
                {
                    if (RoundToolTip > 1.0)
                    {
                        format = "N0";
                    }
                    else
                    {
                        format = "N1";
                    }
                }

                // Zero-length segment: the start point itself is returned with its Y value as the
                // description, which also avoids dividing by zero below.
                if (distance == 0)
                {
                    start.Description = start.DataValue.Y.ToString(format);
                    return start;
                }

                var segment = (end.Position - start.Position);
                var v = (p - start.Position) * segment / distance;

                sp.Position = (v < 0) ? start.Position : (v > 1 ? end.Position : start.Position + v * segment);

                double xDomain;
                // When both ends share a value it is copied, and Utils.LinearInterpolation is not
                // called.
                if (start.DataValue.X == end.DataValue.X)
                {
                    xDomain = start.DataValue.X;
                }
                else
                {
                    xDomain = Utils.LinearInterpolation(start.DataValue.X, end.DataValue.X, start.Position.X, end.Position.X, sp.Position.X);
                }

                double yDomain;
                if (start.DataValue.Y == end.DataValue.Y)
                {
                    yDomain = start.DataValue.Y;
                }
                else
                {
                    yDomain = Utils.LinearInterpolation(start.DataValue.Y, end.DataValue.Y, start.Position.Y, end.Position.Y, sp.Position.Y);
                }

                // A RoundToolTip above 1 also snaps the value to its nearest multiple: with 5,
                // 12.6 becomes round(2.52) * 5 = 15, shown as "15".
                if (!double.IsNaN(RoundToolTip))
                {
                    if (RoundToolTip > 1.0)
                    {
                        yDomain = (Math.Round(yDomain / RoundToolTip)) * RoundToolTip;
                    }
                }

                sp.DataValue = new Point(xDomain, yDomain);
                sp.Description = yDomain.ToString(format);

                return sp;
            }

            /// <summary>
            /// Asks the parent canvas to redraw rather than redrawing this series directly, and
            /// does nothing while no parent is known.
            /// </summary>
            public void RedrawAll()
            {
                if (_parent != null)
                    _parent.Redraw();
            }

            /// <summary>
            /// Clears Geometry first so labels and markers from the previous pass are dropped.
            /// Without a series or a parent, Geometry stays empty, so the polyline is removed as
            /// well.
            /// </summary>
            public override void Redraw()
            {
                Geometry.Clear();

                if (_polyline != null && DataSerie != null && _parent != null)
                {
                    _polyline.Stroke = LineColor;
                    _polyline.StrokeThickness = LineThickness;
                    // Clearing the dash array first lets Solid, which has no case below, draw an
                    // unbroken line even after a dashed pattern was used.
                    _polyline.ClearValue(Shape.StrokeDashArrayProperty);

                    switch (LinePattern)
                    {
                        case LinePattern.Dash:
                            {
                                _polyline.StrokeDashArray = new DoubleCollection(new List<double>() { 4, 3 });
                                break;
                            }
                        case LinePattern.Dot:
                            {
                                _polyline.StrokeDashArray = new DoubleCollection(new List<double>() { 1, 2 });
                                break;
                            }
                        case LinePattern.DashDot:
                            {
                                _polyline.StrokeDashArray = new DoubleCollection(new List<double>() { 4, 2, 1, 2 });
                                break;
                            }
                        // None keeps the points but makes the stroke transparent, so the line is
                        // hidden while labels, markers and nearest-point lookup still work.
                        case LinePattern.None :
                            {
                                _polyline.Stroke = Brushes.Transparent;
                            }
                            break;
                    }

                    _polyline.InvalidateVisual();

                    Geometry.Add(_polyline);

                    Render(_parent.AxisSystem);
                }
            }

            /// <summary>
            /// Adds to Geometry without clearing it, so it relies on Redraw having cleared it
            /// first. A series whose arrays differ in length is skipped, and Points is left as it
            /// was.
            /// </summary>
            public void Render(IAxisSystem axisSystem)
            {
                if (DataSerie == null || DataSerie.RangeDatas.Length != DataSerie.DomainDatas.Length)
                {
                    return;
                }

                Points.Clear();

                for (int j = 0; j < DataSerie.RangeDatas.Length; j++)
                {
                    var datum = NormalizePoint(axisSystem, DataSerie.RangeDatas[j], DataSerie.DomainDatas[j]);
                    Points.Add(datum);


                    // A null Displayed array means every point gets its label and marker; the
                    // polyline itself always includes every point.
                    if ((DataSerie.Displayed == null || DataSerie.Displayed[j]))
                    {
                        if (DataSerie.Descriptions != null && !string.IsNullOrEmpty(DataSerie.Descriptions[j]))
                        {

                            TextBlock tx = new TextBlock();
                            tx.FontFamily = new FontFamily("Arial");
                            tx.FontWeight = FontWeights.Bold;

                            if (_descriptionColor == null)
                            {
                                tx.Foreground = LineColor;
                            }
                            else
                            {
                                tx.Foreground = _descriptionColor;
                            }

                            tx.Text = DataSerie.Descriptions[j];

                            // The label is placed 2 pixels to the right of the point and 15 pixels
                            // above it.
                            Canvas.SetLeft(tx, datum.X + 2.0);
                            Canvas.SetTop(tx, datum.Y - 15.0);

                            Geometry.Add(tx);
                        }


                        if (ShowingPoints)
                        {
                            Ellipse e = new Ellipse();

                            if (_pointColor == null)
                            {
                                e.Fill = LineColor;
                            }
                            else
                            {
                                e.Fill = _pointColor;
                            }

                            e.Width = 6.0;
                            e.Height = 6.0;

                            // Offsets by half of the 6-pixel size so the marker is centered on the
                            // point.
                            Canvas.SetLeft(e, datum.X - e.Width / 2.0);
                            Canvas.SetTop(e, datum.Y - e.Height / 2.0);

                            Geometry.Add(e);
                        }
                    }
                }
            }
        #endregion
    }
}
