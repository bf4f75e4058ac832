/*
 * Draws the water condition on one side of a wall. It is either a dashed horizontal line at
 * Item.Zw or a dashed polyline through a list of pressure points, with optional depth and pressure
 * labels and tooltip entries. The constructor draws at once; Draw resets the shape and text lists,
 * returns early when the option is off or validation fails, and otherwise adds shapes before
 * PrepareControl. The horizontal line runs from 0 to _xEnd, which the base constructor computes
 * from the side and wall layout before Draw runs. Pressure points are sorted by Z and chained,
 * each segment starting where the previous one ended.
 */
using System;
using System.Collections.Generic;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Utils;
using Common.Language;
using Common.Extensions;
using ViewModels;
using Business.Shared.Interface;
using Providers.Conversion;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;
using ViewModels.Shared;

namespace Views.Drawing.Dralelia
{
    /// <summary>
    /// Represents drawing object for hydraulic conditions.
    /// </summary>
    public class DrawingHydraulic : DrawingFullLengthObject<IHydraulicCondition>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Views.Drawing.Dralelia.DrawingHydraulic"/> class.
        /// </summary>
        /// <param name="scenario">Scenario.</param>
        /// <param name="wall">Wall.</param>
        /// <param name="item">Item.</param>
        /// <param name="side">Side.</param>
        /// <param name="wallType">Wall type.</param>
        /// <param name="zMin">Minimum z.</param>
        /// <param name="zMax">Maximum z.</param>
        /// <param name="xMin">Minimum x.</param>
        /// <param name="xMax">Maximum x.</param>
        /// <param name="container">Container.</param>
        /// <param name="unitSystem">Unit system.</param>
        /// <param name="drawAllWalls">If set to <c>true</c> draw all walls.</param>
        public DrawingHydraulic(IDraleliaScenario scenario, IWall wall, IHydraulicCondition item, SideType side, WallDisplayType wallType,
                                double zMin, double zMax, double xMin, double xMax, Canvas container, UnitSystem unitSystem, bool drawAllWalls) :
        base(scenario, wall, item, side, wallType, zMin, zMax, xMin, xMax, container, unitSystem, drawAllWalls)
        {
            // By this point the base constructor has set _side and computed _xEnd, both of which
            // DrawPhreaticLevel and DrawZw read.
            Draw();
        }
        #endregion

        #region Commun Implementation

        /// <summary>
        /// Gets the z.
        /// </summary>
        /// <returns>The z.</returns>
        protected override double _z
        {
            get
            {
                return Item.Zw;
            }
        }

        /// <summary>
        /// Gets the y.
        /// </summary>
        /// <value>The y.</value>
        public override double Y
        {
            get
            {
                // For a phreatic condition, the anchor is the position of Item.Zw when it is below
                // _zMax and otherwise that of _zMax. Pressure conditions anchor at 0, because
                // their points use absolute GetPositionFromZ values.
                if (Item.Condition == HydraulicConditionType.Phreatic)
                {
                    if (Item.Zw < _zMax)
                    {
                        return GetPositionFromZ(Item.Zw);
                    }
                    else
                    {
                        return GetPositionFromZ(_zMax);
                    }
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        protected override string Name
        {
            get
            {
                return LanguageProvider.Get("HydraulicConditions");
            }
        }

        /// <summary>
        /// Draw this instance.
        /// </summary>
        protected override void Draw()
        {
            // The lists are recreated on each call, so a repeated Draw replaces earlier output.
            _shapes = new List<ReactivePath>();
            _texts = new List<PositionableTextBlock>();

            // With the option off, both lists stay empty and PrepareControl is not called.
            if (!_scenario.DrawingOption.DrawHydraulicConditions)
            {
                return;
            }

            if (Item.Condition == HydraulicConditionType.Phreatic)
            {
                if (!new HydraulicConditionValidatable(Item, _scenario, _wall, _side, _provider, false).InternalValidated())
                {
                    return;
                }

                DrawPhreaticLevel();

                if (_scenario.DrawingOption.DrawHydraulicConditionsZw)
                    DrawZw();
            }
            else
            {
                // One invalid pressure aborts the whole drawing, so either all points are drawn or
                // none. An empty pressure list draws nothing but still reaches PrepareControl.
                foreach (IPressure pressure in Item.Pressures)
                {
                    if (!new PressureValidatable(pressure, _scenario, _wall, Item, _side, _provider).InternalValidated())
                    {
                        return;
                    }
                }

                if (Item.Pressures.Count > 0)
                {
                    DrawPressures();
                }
            }

            PrepareControl();
        }

        /// <summary>
        /// Draws the pressures.
        /// </summary>
        private void DrawPressures()
        {
            // Sorting a new list by descending Z leaves Item.Pressures in its original order;
            // points at Z 2, 8 and 5 are joined as 8 → 5 → 2.
            List<IPressure> sortedPressures = new List<IPressure>(Item.Pressures);
            sortedPressures.Sort((x, y) => y.Z.CompareTo(x.Z));

            // Horizontal offset of the first point from the scaled pressure U /
            // LoadsHydraulicRatio. The subtraction is reversed between sides so front and back
            // mirror each other.
            double xStart = _side == SideType.FrontSide ? GetPositionFromX(0) - GetPositionFromX(sortedPressures[0].U / _scenario.DrawingOption.LoadsHydraulicRatio) :
                                                            GetPositionFromX(sortedPressures[0].U / _scenario.DrawingOption.LoadsHydraulicRatio) - GetPositionFromX(0);
            double yStart = GetPositionFromZ(sortedPressures[0].Z);

            // Tooltip entries are numbered from 1 in sorted order; the loop continues with i + 1.
            var conversionZ = _conversionProvider.Get(Common.Enums.DataValueType.Z) as ConversionItem<Length>;
            var strZ = conversionZ.FromString(conversionZ.ToSystem(sortedPressures[0].Z), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
            _toolTip.AddValue("Z", "1", strZ, UnitHandler.Instance.UnitMOrFt);

            var conversionU = _conversionProvider.Get(DataValueType.Pressure) as ConversionItem<double>;
            var strU = conversionU.FromString(conversionU.ToSystem(sortedPressures[0].U), _unitSystem);
            _toolTip.AddValue("U", "1", strU, UnitHandler.Instance.UnitKNOrLbfPerLength2);

            if (_scenario.DrawingOption.DrawHydraulicConditionsPressureZ)
                DrawPressureZ(sortedPressures[0]);
            if (_scenario.DrawingOption.DrawHydraulicConditionsPressureU)
                DrawPressureU(sortedPressures[0]);

            // Each further point adds one dashed segment from the previous point and then becomes
            // the next start, so n points give n − 1 segments.
            for (int i = 1; i < sortedPressures.Count; i++)
            {
                double xEnd = _side == SideType.FrontSide ? GetPositionFromX(0) - GetPositionFromX(sortedPressures[i].U / _scenario.DrawingOption.LoadsHydraulicRatio) :
                                                            GetPositionFromX(sortedPressures[i].U / _scenario.DrawingOption.LoadsHydraulicRatio) - GetPositionFromX(0);
                double yEnd = GetPositionFromZ(sortedPressures[i].Z);

                ReactivePath reactivePath = new ReactivePath();
                reactivePath.Thickness = 1;
                reactivePath.ThicknessOnSelection = 2;
                reactivePath.Color = DrawingUtils.HydraulicColor;
                reactivePath.Geometry = Geometry.Parse("M " + xStart.ToStrInvariant() + "," + yStart.ToStrInvariant() + " L " + xEnd.ToStrInvariant() + "," + yEnd.ToStrInvariant());
                // A dash length of 6 and a transparent fill keep each segment an open dashed line.
                reactivePath.Shape.StrokeDashArray = new DoubleCollection { 6 };
                reactivePath.Shape.Fill = Brushes.Transparent;

                xStart = xEnd;
                yStart = yEnd;

                conversionZ = _conversionProvider.Get(Common.Enums.DataValueType.Z) as ConversionItem<Length>;
                strZ = conversionZ.FromString(conversionZ.ToSystem(sortedPressures[i].Z), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
                _toolTip.AddValue("Z", (i + 1).ToString(), strZ, UnitHandler.Instance.UnitMOrFt);

                conversionU = _conversionProvider.Get(DataValueType.Pressure) as ConversionItem<double>;
                strU = conversionU.FromString(conversionU.ToSystem(sortedPressures[i].U), _unitSystem);
                _toolTip.AddValue("U", (i + 1).ToString(), strU, UnitHandler.Instance.UnitKNOrLbfPerLength2);

                if (_scenario.DrawingOption.DrawHydraulicConditionsPressureZ)
                    DrawPressureZ(sortedPressures[i]);
                if (_scenario.DrawingOption.DrawHydraulicConditionsPressureU)
                    DrawPressureU(sortedPressures[i]);

                _shapes.Add(reactivePath);
            }
        }

        /// <summary>
        /// Draws the phreatic level.
        /// </summary>
        private void DrawPhreaticLevel()
        {
            ReactivePath reactivePath = new ReactivePath();
            // The line lies at offset GetPositionFromZ(Zw) − Y, which is 0 unless Y was clamped to
            // _zMax.
            reactivePath.Geometry = Geometry.Parse("M 0," + (GetPositionFromZ(Item.Zw) - Y).ToStrInvariant() + " L " + (_xEnd).ToStrInvariant() + "," + (GetPositionFromZ(Item.Zw) - Y).ToStrInvariant());
            reactivePath.Thickness = 1;
            reactivePath.ThicknessOnSelection = 2;
            reactivePath.Color = DrawingUtils.HydraulicColor;
            reactivePath.Shape.StrokeDashArray = new DoubleCollection { 6 };

            var conversion = _conversionProvider.Get(Common.Enums.DataValueType.Z) as ConversionItem<Length>;
            var x = conversion.FromString(conversion.ToSystem(Item.Zw), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
            _toolTip.AddValue("Z", "w", x, UnitHandler.Instance.UnitMOrFt);

            _shapes.Add(reactivePath);
        }

        /// <summary>
        /// Draws the pressure z.
        /// </summary>
        /// <param name="pressure">Pressure.</param>
        private void DrawPressureZ(IPressure pressure)
        {
            // The depth label sits 10 units above the point. On the front side it moves a further
            // 10 units out from the pressure end and DrawTextZ receives true.
            if (_side == SideType.FrontSide)
            {
                Point p = new Point(GetPositionFromX(0) - GetPositionFromX(pressure.U / _scenario.DrawingOption.LoadsHydraulicRatio) - 10, GetPositionFromZ(pressure.Z) - 10);
                DrawTextZ(p, pressure.Z, true);
            }
            else
            {
                Point p = new Point(GetPositionFromX(pressure.U / _scenario.DrawingOption.LoadsHydraulicRatio) - GetPositionFromX(0), GetPositionFromZ(pressure.Z) - 10);
                DrawTextZ(p, pressure.Z, false);
            }
        }

        /// <summary>
        /// Draws the pressure u.
        /// </summary>
        /// <param name="pressure">Pressure.</param>
        private void DrawPressureU(IPressure pressure)
        {
            Point p;

            // On the front side the label's right edge ends 12 units before the pressure end,
            // because its measured width is subtracted below. On the back side its left edge
            // starts 10 units past it.
            if (_side == SideType.FrontSide)
            {
                p = new Point(GetPositionFromX(0) - GetPositionFromX(pressure.U / _scenario.DrawingOption.LoadsHydraulicRatio) - 12, GetPositionFromZ(pressure.Z) + 3);
            }
            else
            {
                p = new Point(GetPositionFromX(pressure.U / _scenario.DrawingOption.LoadsHydraulicRatio) - GetPositionFromX(0) + 10, GetPositionFromZ(pressure.Z) + 3);
            }

            PositionableTextBlock label1 = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            var conversion = _conversionProvider.Get(DataValueType.Pressure) as ConversionItem<double>;
            var s = conversion.FromString(conversion.ToSystem(pressure.U), _unitSystem);
            label1.Text = s;
            Size size = new Size(100, 200);
            // Measuring must happen before DesiredSize is read for alignment.
            label1.Measure(size);
            // Y is 0 for pressure conditions, and subtracting the label height puts its bottom 3
            // units below the point.
            label1.Y = Y + p.Y - label1.DesiredSize.Height;

            if (_side == SideType.FrontSide)
            {
                label1.X = X + p.X - label1.DesiredSize.Width;
            }
            else
            {
                label1.X = X + p.X;
            }
            label1.Foreground = DrawingUtils.HydraulicColor;

            _texts.Add(label1);
        }

        /// <summary>
        /// Draws the zw.
        /// </summary>
        private void DrawZw()
        {
            // The label starts midway along the line, at half of _xEnd, and 10 units above it. The
            // vertical term is −10 unless Y was clamped to _zMax.
            Point p = new Point(_xEnd / 2, Y - GetPositionFromZ(Item.Zw) - 10);
            DrawTextZ(p, Item.Zw, _side == SideType.FrontSide);
        }
        #endregion
    }
}
