/*
 * Builds the drawing of one sheet pile wall: a filled pile outline, optional elevation and angle
 * labels, and a tooltip, all placed into the base drawing object's shape and text lists. The
 * constructor stores the top and bottom elevations and the combination type, then calls Draw at
 * once. Draw clears both lists and returns early when the sheet pile option is off or the geometry
 * fails validation. Otherwise the figure and each enabled label read the pile bottom from
 * _zBottomComputed. Every path uses coordinates local to the pile, centred on x = 0, and
 * Geometry.Parse turns each one into a shape. Text blocks are offset by X and Y into container
 * positions.
 */
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Business.Shared.Validation;
using Common;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Utils;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Geometry = System.Windows.Media.Geometry;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;
using ViewModels.Shared;

namespace Views.Drawing.Dralelia
{
    /// <summary>
    /// A single wall's pile, drawn either upright or tilted by a fixed 5 units whenever the wall's
    /// Lambda angle is non-zero.
    /// </summary>
    public class DrawingSheetPile : DrawingObject<IWall>
    {
        #region Fields

        /// <summary>
        /// Elevations in model units; NaN marks a level that is missing, and every reader tests for
        /// NaN before it draws or lists one.
        /// </summary>
        private double _zTopSls;
        private double _zBottomUls;
        private double _zBottomSls;
        /// <summary>
        /// Chooses which of the ULS and SLS bottoms are drawn and used for the pile length (Uls,
        /// Sls or UlsAndSls).
        /// </summary>
        private CombinationType _combinationType;

        #endregion

        #region Constructors

        public DrawingSheetPile(IDraleliaScenario scenario, IWall item, WallDisplayType wallType, CombinationType combinationType,
            double zBottomUls, double zBottomSls, double zTopSls, double zMin, double zMax,
            double xMin, double xMax, Canvas container, UnitSystem unitSystem, bool drawAllWalls)
            : base(scenario, item, item, wallType, zMin, zMax, xMin, xMax, container, unitSystem, drawAllWalls)
        {
            _zTopSls = zTopSls;
            _zBottomUls = zBottomUls;
            _zBottomSls = zBottomSls;
            _combinationType = combinationType;

            // Draw reads all four fields above, so it has to run after they are assigned and not
            // before.
            Draw();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The bottom elevation the figure, name and angle arc are drawn to. With UlsAndSls it
        /// falls back to SLS when ULS is NaN. When the chosen bottom or both bottoms are NaN, it
        /// draws a stub just past _zMin.
        /// </summary>
        private double _zBottomComputed
        {
            get
            {
                if ((double.IsNaN(_zBottomUls) && _combinationType == CombinationType.Uls) ||
                    (double.IsNaN(_zBottomSls) && _combinationType == CombinationType.Sls))
                {
                    // A stub one twentieth of the vertical range past _zMin keeps the pile visible
                    // when no bottom is known. For example, zMin = -20 and zMax = 0 give -20 + 20
                    // / 20 = -19.
                    return _zMin + (System.Math.Abs(_zMax - _zMin) / 20);
                }
                else if (_combinationType == CombinationType.UlsAndSls)
                {
                    if (double.IsNaN(_zBottomUls) && double.IsNaN(_zBottomSls))
                    {
                        return _zMin + (System.Math.Abs(_zMax - _zMin) / 20);
                    }
                    else if (double.IsNaN(_zBottomUls))
                    {
                        return _zBottomSls;
                    }

                    // Here ULS is a number, so both values go to Utils.NoNaNMin.
                    return Utils.NoNaNMin(_zBottomUls, _zBottomSls);
                }
                else if (_combinationType == CombinationType.Uls)
                {
                    return _zBottomUls;
                }

                // Sls and any other combination type use the SLS bottom, which the first branch
                // has already checked for NaN when the type is Sls.
                return _zBottomSls;
            }
        }

        /// <summary>
        /// The base class's reference elevation is the pile top.
        /// </summary>
        protected override double _z => Item.Geometry.ZTopSheetPile;

        /// <summary>
        /// In a head wall and anchor wall project where all walls are drawn, a wall shown alone
        /// sits at DistanceBetweenWalls. In every other case it sits at distance 0.
        /// </summary>
        public override double X
        {
            get
            {
                if (_drawAllWalls && _scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall && _wallType != WallDisplayType.Both)
                {
                    return GetPositionFromX(_scenario.DistanceBetweenWalls);
                }

                return GetPositionFromX(0);
            }
        }

        public override double Y { get { return 0; } }

        protected override string Name => LanguageProvider.Get("SheetPile");

        #endregion

        /// <summary>
        /// Rebuilds the shape and text lists from scratch. When either early return fires, both
        /// lists stay empty, the tooltip gets no rows and PrepareControl is never called.
        /// </summary>
        protected override void Draw()
        {
            _shapes = new List<ReactivePath>();
            _texts = new List<PositionableTextBlock>();

            if (!_scenario.DrawingOption.DrawSheetPile)
            {
                return;
            }

            if (!new DraleliaGeometryValidatable(Item.Geometry, _provider, Item.MainPicker).InternalValidated())
            {
                return;
            }

            // The outline goes first, so the labels added after it come later in the shape and
            // text lists.
            DrawSheetPileFigure();

            if (_scenario.DrawingOption.DrawSheetPileZTop)
            {
                DrawZtop();
            }

            if (_scenario.DrawingOption.DrawSheetPileZBottom)
            {
                DrawZBottom();
            }

            // A zero angle gets no arc, because the pile is drawn upright.
            if (Item.Geometry.Lambda != 0 && _scenario.DrawingOption.DrawSheetPileLambda)
            {
                DrawLambda();
            }

            if (_scenario.DrawingOption.DrawSheetPileName)
            {
                DrawName();
            }

            _toolTip.AddValue(LanguageProvider.Get("Name"), Item.MainPicker.GetName(), "");
            // The converter is cast to a Length item. Each Z value goes through ToSystem, is
            // formatted for _unitSystem, and is then written as a depth or an elevation according
            // to the scenario's ElevationDefinition.
            var conversionHeight = (_conversionProvider.Get(DataValueType.Z) as Providers.Conversion.ConversionItem<UnitsNet.Length>);
            string zTop = conversionHeight.FromString(conversionHeight.ToSystem(Item.Geometry.ZTopSheetPile), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
            _toolTip.AddValue("Z", LanguageProvider.Get("top"), zTop, UnitHandler.Instance.UnitMOrFt);

            // The tooltip lists each bottom only when it exists. This holds whatever the
            // combination type, unlike the drawn labels.
            if (!_zBottomUls.IsNan())
            {
                string zBottom = conversionHeight.FromString(conversionHeight.ToSystem(_zBottomUls), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
                _toolTip.AddValue("Z", "(" + LanguageProvider.Get("bottom") + "," + LanguageProvider.Get("ULS") + ")", zBottom, UnitHandler.Instance.UnitMOrFt);
            }

            if (!_zBottomSls.IsNan())
            {
                string zBottom = conversionHeight.FromString(conversionHeight.ToSystem(_zBottomSls), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
                _toolTip.AddValue("Z", "(" + LanguageProvider.Get("bottom") + "," + LanguageProvider.Get("SLS") + ")", zBottom, UnitHandler.Instance.UnitMOrFt);
            }

            _toolTip.AddValue("λ", Item.Geometry.Lambda.ToString(), "°");

            // Runs last, so the control is prepared from the finished shapes, texts and tooltip.
            PrepareControl();
        }

        /// <summary>
        /// Builds a closed four-point outline for display and a wider one used when the pile is
        /// selected, then fills the outline with a horizontal grey gradient.
        /// </summary>
        private void DrawSheetPileFigure()
        {
            ReactivePath pile = new ReactivePath();
            string path;

            // Numbers are written with ToStrInvariant because the path syntax uses '.' for
            // decimals and ',' between coordinates. A comma decimal would break Geometry.Parse.
            if (Item.Geometry.Lambda == 0)
            {
                // An upright rectangle 8 px wide, running from the top's pixel row to the computed
                // bottom's pixel row.
                path = "M -4," + GetPositionFromZ(Item.Geometry.ZTopSheetPile).ToStrInvariant() + " L -4," + GetPositionFromZ(_zBottomComputed).ToStrInvariant() +
                    " 4," + GetPositionFromZ(_zBottomComputed).ToStrInvariant() + " 4," + GetPositionFromZ(Item.Geometry.ZTopSheetPile).ToStrInvariant() + " Z";
                pile.Geometry = Geometry.Parse(path);

                // The selection outline is 12 px wide (±6), so a selected pile looks thicker.
                path = "M -6," + GetPositionFromZ(Item.Geometry.ZTopSheetPile).ToStrInvariant() + " L -6," + GetPositionFromZ(_zBottomComputed).ToStrInvariant() +
                    " 6," + GetPositionFromZ(_zBottomComputed).ToStrInvariant() + " 6," + GetPositionFromZ(Item.Geometry.ZTopSheetPile).ToStrInvariant() + " Z";
                pile.GeometryOnSelection = Geometry.Parse(path);
            }
            else
            {
                // The tilt is always ±5 whatever Lambda's size; only its sign sets the direction.
                int sign = Item.Geometry.Lambda > 0 ? 5 : -5;
                // Rayon is the pile's pixel length, measured top to bottom. The bottom corners are
                // rotated about the top at this distance, so a tilted pile keeps the same length.
                double rayon = System.Math.Abs(GetPositionFromZ(Item.Geometry.ZTopSheetPile) - GetPositionFromZ(_zBottomComputed));

                // The top corners stay at (-4, top) and (4, top). Only the two bottom corners come
                // from Utils.RotateX and Utils.RotateY.
                path = "M -4," + GetPositionFromZ(Item.Geometry.ZTopSheetPile).ToStrInvariant()
                    + " L " + Utils.RotateX(-4, sign, rayon).ToStrInvariant() + "," + Utils.RotateY(GetPositionFromZ(Item.Geometry.ZTopSheetPile), sign, rayon).ToStrInvariant() +
                    " " + Utils.RotateX(4, sign, rayon).ToStrInvariant() + "," + Utils.RotateY(GetPositionFromZ(Item.Geometry.ZTopSheetPile), sign, rayon).ToStrInvariant() +
                    " 4," + GetPositionFromZ(Item.Geometry.ZTopSheetPile).ToStrInvariant() + " Z";
                pile.Geometry = Geometry.Parse(path);

                path = "M -6," + GetPositionFromZ(Item.Geometry.ZTopSheetPile).ToStrInvariant()
                    + " L " + Utils.RotateX(-6, sign, rayon).ToStrInvariant() + "," + Utils.RotateY(GetPositionFromZ(Item.Geometry.ZTopSheetPile), sign, rayon).ToStrInvariant() +
                    " " + Utils.RotateX(6, sign, rayon).ToStrInvariant() + "," + Utils.RotateY(GetPositionFromZ(Item.Geometry.ZTopSheetPile), sign, rayon).ToStrInvariant() +
                    " 6," + GetPositionFromZ(Item.Geometry.ZTopSheetPile).ToStrInvariant() + " Z";
                pile.GeometryOnSelection = Geometry.Parse(path);
            }

            LinearGradientBrush linearGradientBrush = new LinearGradientBrush();

            // Start (0,0) to end (1,0) runs the gradient across the pile's width, from dark grey
            // on the left to grey on the right.
            linearGradientBrush.StartPoint = new Point(0, 0);
            linearGradientBrush.EndPoint = new Point(1, 0);
            linearGradientBrush.GradientStops.Add(new GradientStop(Colors.DarkGray, 0));
            linearGradientBrush.GradientStops.Add(new GradientStop(Colors.Gray, 1));

            pile.Color = linearGradientBrush;

            _shapes.Add(pile);
        }

        private void DrawName()
        {
            // Uses the same ±5 as the figure's tilt, so the name follows the pile's foot.
            double angle = 0;
            if (Item.Geometry.Lambda != 0)
            {
                if (Item.Geometry.Lambda > 0)
                {
                    angle = 5;
                }
                else
                {
                    angle = -5;
                }
            }

            PositionableTextBlock name = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            // A wall with no sheet section gets an empty label, yet the text block is still added.
            name.Text = Item.MainPicker?.SheetSection == null ? "" : Item.MainPicker?.GetName();

            Size size = new Size(500, 200);
            // Measure fills DesiredSize, which the centring below needs. The 500 × 200 size only
            // caps the space that is offered.
            name.Measure(size);

            // Centres the text on X, shifted sideways by the bottom's pixel row times sin(angle).
            // The name is placed below the bottom by its own height.
            name.X = X + GetPositionFromZ(_zBottomComputed) * System.Math.Sin(angle.ToRadians()) - name.DesiredSize.Width / 2;
            name.Y = GetPositionFromZ(_zBottomComputed) + name.DesiredSize.Height;

            _texts.Add(name);
        }

        /// <summary>
        /// Always labels the pile top. Under Eurocode 7 it also labels a separate SLS top when SLS
        /// is in the combination and _zTopSls is not NaN.
        /// </summary>
        private void DrawZtop()
        {
            if (_scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7)
            {
                if (_combinationType == CombinationType.Sls ||
                    _combinationType == CombinationType.UlsAndSls)
                {
                    if (!double.IsNaN(_zTopSls))
                    {
                        // A sign of 0 leaves an upright pile unrotated, so the label sits straight
                        // beside the edge.
                        int sign = Item.Geometry.Lambda == 0 ? 0 : Item.Geometry.Lambda > 0 ? 5 : -5;
                        double rayon = System.Math.Abs(GetPositionFromZ(Item.Geometry.ZTopSheetPile) - GetPositionFromZ(_zTopSls));
                        // SLS labels sit 14 px to the right of the rotated left edge at their own
                        // depth, in the SLS colour. ULS and main labels sit at -14 px on the left,
                        // so both can appear at once.
                        Point origin = new Point(Utils.RotateX(-4, sign, rayon) + 14, GetPositionFromZ(_zTopSls) - 10);
                        DrawTextZ(origin, _zTopSls, false, DrawingUtils.SheetPileBottomSlsColor, " Ztop (" + LanguageProvider.Get("Sls") + ")");
                    }
                }
            }

            Point origin2 = new Point(-14, GetPositionFromZ(Item.Geometry.ZTopSheetPile) - 10);
            DrawTextZ(origin2, Item.Geometry.ZTopSheetPile, true, null, null);
        }

        /// <summary>
        /// Labels each bottom that is not NaN and belongs to the current combination. The ULS and
        /// SLS suffixes are added only under Eurocode 7.
        /// </summary>
        private void DrawZBottom()
        {
            if (!double.IsNaN(_zBottomUls))
            {
                if (_combinationType == CombinationType.Uls ||
                    _combinationType == CombinationType.UlsAndSls)
                {
                    int sign = Item.Geometry.Lambda == 0 ? 0 : Item.Geometry.Lambda > 0 ? 5 : -5;
                    // The length is measured to this label's own elevation, not the computed
                    // bottom. The label then lands on the tilted edge at that depth.
                    double rayon = System.Math.Abs(GetPositionFromZ(Item.Geometry.ZTopSheetPile) - GetPositionFromZ(_zBottomUls));
                    Point origin = new Point(Utils.RotateX(-4, sign, rayon) - 14, GetPositionFromZ(_zBottomUls) - 10);
                    DrawTextZ(origin, _zBottomUls, true, null, _scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7 ? " (" + LanguageProvider.Get("Uls") + ")" : "");
                }
            }

            if (!double.IsNaN(_zBottomSls))
            {
                if (_combinationType == CombinationType.Sls ||
                    _combinationType == CombinationType.UlsAndSls)
                {
                    int sign = Item.Geometry.Lambda == 0 ? 0 : Item.Geometry.Lambda > 0 ? 5 : -5;
                    double rayon = System.Math.Abs(GetPositionFromZ(Item.Geometry.ZTopSheetPile) - GetPositionFromZ(_zBottomSls));
                    Point origin = new Point(Utils.RotateX(-4, sign, rayon) + 14, GetPositionFromZ(_zBottomSls) - 10);
                    DrawTextZ(origin, _zBottomSls, false, DrawingUtils.SheetPileBottomSlsColor, _scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7 ? " (" + LanguageProvider.Get("Sls") + ")" : "");
                }
            }
        }

        /// <summary>
        /// Draws an arc from the upright foot at (-4, bottom) to the tilted foot, to show the
        /// angle, and places the converted Lambda value beside the arc's end.
        /// </summary>
        protected void DrawLambda()
        {
            ReactivePath arc = new ReactivePath();
            int sign = Item.Geometry.Lambda > 0 ? 5 : -5;
            double rayon = System.Math.Abs(GetPositionFromZ(Item.Geometry.ZTopSheetPile) - GetPositionFromZ(_zBottomComputed));

            PositionableTextBlock name = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            var conversionUnitLambda = (_conversionProvider.Get(DataValueType.WallLambda) as Providers.Conversion.ConversionItem<double>);
            // The arc label uses the unit-converted angle. The tooltip shows the raw Lambda value.
            string fromString = conversionUnitLambda.FromString(conversionUnitLambda.ToSystem(Item.Geometry.Lambda), _unitSystem);
            name.Text = fromString + '°';

            Size size = new Size(100, 200);
            name.Measure(size);

            string path = string.Empty;

            if (sign > 0)
            {
                // In path syntax, A takes the x and y radius, the rotation, the large-arc flag and
                // the sweep flag, then the end point. For a positive tilt the radius is 50 with
                // sweep 0.
                path = "M -4," + GetPositionFromZ(_zBottomComputed).ToStrInvariant() + " A 50 50 30 0 0 " + Utils.RotateX(-4, sign, rayon).ToStrInvariant() +
                    ',' + Utils.RotateY(GetPositionFromZ(Item.Geometry.ZTopSheetPile), sign, rayon).ToStrInvariant();

                // The label sits 7 px left of the rotated left foot and 5 px below it.
                name.X = X + Utils.RotateX(-4, sign, rayon) - name.DesiredSize.Width - 7;
                name.Y = Y + Utils.RotateY(GetPositionFromZ(Item.Geometry.ZTopSheetPile), sign, rayon) + 5;
            }
            else
            {
                // For a negative tilt the arc has radius 30 and sweep 1, and ends at the rotated
                // right foot. The label starts at that point, to its right.
                path = "M -4," + GetPositionFromZ(_zBottomComputed).ToStrInvariant() + " A 30 30 30 0 1  " + Utils.RotateX(4, sign, rayon).ToStrInvariant() + ","
                    + Utils.RotateY(GetPositionFromZ(Item.Geometry.ZTopSheetPile), sign, rayon).ToStrInvariant();

                name.X = X + Utils.RotateX(4, sign, rayon);
                name.Y = Y + Utils.RotateY(GetPositionFromZ(Item.Geometry.ZTopSheetPile), sign, rayon) + 5;
            }

            arc.ThicknessOnSelection = 2;
            // With a transparent fill the arc shows only as a stroke, not as a filled segment.
            arc.Shape.Fill = Brushes.Transparent;
            arc.Geometry = Geometry.Parse(path);

            _shapes.Add(arc);
            _texts.Add(name);
        }
    }
}
