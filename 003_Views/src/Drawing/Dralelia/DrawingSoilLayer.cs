/*
 * Draws one soil layer of a retaining-wall scenario on a WPF canvas as a semi-transparent path,
 * with optional text labels and a tooltip of its c, φ, γ and γ' values. The constructor stores the
 * soil and the top of the next layer, builds two brushes and then runs Draw. Draw resets the shape
 * and text lists, checks the drawing option and the layer's validation, and picks a shape builder
 * from the ground-level type. Each builder works in offsets from this object's X and Y and uses
 * NextSoilZtop as the layer's lower edge. A builder that finds no visible band returns false, and
 * Draw then stops before the tooltip and PrepareControl; the embankment builder can overwrite the
 * inherited _xEnd, which the label position then uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Utils;
using Providers.Conversion;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;
using ViewModels.Shared;

namespace Views.Drawing.Dralelia
{
    /// <summary>
    /// Full-length drawing object for one ISoilLayer on one side of one wall; the ground-level
    /// shape that clips it comes from the soil passed to the constructor, not from the wall.
    /// </summary>
    public class DrawingSoilLayer : DrawingFullLengthObject<ISoilLayer>
    {
        #region Fields

        /// <summary>
        /// Brush for the selected state, built by GetBrush from the same layer colour as SoilColor
        /// but with alpha 175 instead of 75.
        /// </summary>
        private Brush _selectedSoilColor;

        #endregion

        #region Constructors

        /// <summary>
        /// The base constructor runs first, then _soil, NextSoilZtop and both brushes are set, and
        /// only then is Draw called: Draw reads _ngl through _soil and gives every path these
        /// brushes, so calling it earlier would find them unset.
        /// </summary>
        public DrawingSoilLayer(IDraleliaScenario scenario, IWall wall, ISoil soil, ISoilLayer item, SideType side,
            WallDisplayType wallType, double nextSoilZtop, double zMin, double zMax, double xMin, double xMax,
            Canvas container, UnitSystem unitSystem, bool drawAllWalls) : base(scenario, wall, item, side, wallType, zMin, zMax, xMin, xMax, container, unitSystem, drawAllWalls)
        {
            _soil = soil;
            NextSoilZtop = nextSoilZtop;
            _selectedSoilColor = GetBrush(Item.Color, true);
            SoilColor = GetBrush(Item.Color, false);
            // The whole drawing is built once, here; its result is left in the inherited _shapes
            // and _texts lists.
            Draw();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Elevation of the top of the layer below; every shape builder uses its canvas position as
        /// this layer's lower boundary.
        /// </summary>
        public double NextSoilZtop { get; }

        /// <summary>
        /// Soil this layer belongs to; it is read only for its ground level and, in Y, for the
        /// highest layer top.
        /// </summary>
        private ISoil _soil { get; }

        /// <summary>
        /// Ground-level description (type, Z0, Z1, Beta, A, B) that chooses the builder in Draw and
        /// decides where each layer is cut.
        /// </summary>
        private INaturalGroundLevel _ngl => _soil.GroundLevel;
        /// <summary>
        /// The inherited positioning uses the layer's top elevation as its reference level.
        /// </summary>
        protected override double _z => Item.ZTop;

        /// <summary>
        /// Brush for the normal state, alpha 75, set once in the constructor.
        /// </summary>
        public Brush SoilColor { get; private set; }

        /// <summary>
        /// Horizontal offset from X of the bottom corner on the wall side, at the height of
        /// NextSoilZtop; the horizontal and berm builders and some inclined paths end their outline
        /// there.
        /// </summary>
        private double XBottom
        {
            get
            {
                var result = 0.0;

                // With a head wall and an anchor wall both displayed and all walls drawn, the
                // wall-side reference is the canvas position of DistanceBetweenWalls instead of
                // position zero.
                if (_scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall &&
                    _wallType == WallDisplayType.Both && _drawAllWalls)
                {
                    result = GetPositionFromX(_scenario.DistanceBetweenWalls) - X;
                }
                else
                {
                    result = GetPositionFromX(0) - X;
                }

                // A zero Lambda, or a sheet pile whose top is lower than the layer bottom, keeps
                // the straight reference offset computed above.
                if (_wall.Geometry.Lambda == 0 || _wall.Geometry.ZTopSheetPile < NextSoilZtop)
                {
                    return result;
                }

                // Otherwise the corner follows the inclined sheet pile: the vertical distance from
                // Y down to the layer bottom times tan of the sheet pile angle, and this value
                // replaces the reference offset. When the layer top exceeds _zMax the
                // sheet-pile-top position is taken off that distance. Example: a distance of 10
                // and an angle of 5° give 10 × 0.0875 ≈ 0.87.
                if (Item.ZTop > _zMax)
                {
                    result = (-Y - GetPositionFromZ(_wall.Geometry.ZTopSheetPile) + GetPositionFromZ(NextSoilZtop)) *
                        Math.Tan(_sheetPileAngle.ToRadians());
                }
                else
                {
                    result = (-Y + GetPositionFromZ(NextSoilZtop)) * Math.Tan(_sheetPileAngle.ToRadians());
                }

                return result;
            }
        }

        /// <summary>
        /// Vertical anchor of the layer: the position of its top, except that it is the _zMax
        /// position when the top is at or beyond _zMax. The same _zMax position is used for the
        /// soil's highest layer when the ground is inclined with Beta greater than zero and that
        /// top is not lower than Z0.
        /// </summary>
        public override double Y
        {
            get
            {
                // Because || short-circuits, the Max over the soil's layers is evaluated only when
                // the top is below _zMax and not below Z0.
                if (Item.ZTop < _zMax && (Item.ZTop < _ngl.Z0 || Item.ZTop !=
                                          _soil.SoilLayers.Max(x => x.ZTop) || _ngl.Type != NGLType.Inclined ||
                                          _ngl.Beta <= 0))
                {
                    return GetPositionFromZ(Item.ZTop);
                }

                return GetPositionFromZ(_zMax);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Display name of this object type, taken from the language resources.
        /// </summary>
        protected override string Name => LanguageProvider.Get("SoilLayer");

        /// <summary>
        /// Rebuilds the shapes, texts and tooltip of this layer from the current scenario options.
        /// </summary>
        protected override void Draw()
        {
            // Fresh lists each time, so nothing drawn earlier stays when a later check returns
            // early.
            _shapes = new List<ReactivePath>();
            _texts = new List<PositionableTextBlock>();

            // With soil drawing switched off the object keeps empty lists and PrepareControl is
            // never called.
            if (!_scenario.DrawingOption.DrawSoil)
            {
                return;
            }

            // The layers used for validation come from the wall's side properties chosen by _side,
            // while the ground level comes from _soil.
            var soilLayers = _side == SideType.BackSide
                ? _wall.BackSideProperties.Soil.SoilLayers
                : _wall.FrontSideProperties.Soil.SoilLayers;
            var validatableSoilLayer = new SoilLayerValidatable(Item, _scenario, _wall, _provider, _side, soilLayers, false);

            // A layer that fails validation is left with no shapes and no tooltip.
            if (!validatableSoilLayer.InternalValidated())
            {
                return;
            }

            // A ground type outside these four draws no shape but still falls through to the
            // tooltip and PrepareControl.
            if (_ngl.Type == NGLType.Horizontal)
            {
                if (!DrawSoilHorizontal())
                {
                    return;
                }
            }
            else if (_ngl.Type == NGLType.Inclined)
            {
                if (!DrawSoilInclined())
                {
                    return;
                }
            }
            else if (_ngl.Type == NGLType.Berm)
            {
                if (!DrawSoilBerm())
                {
                    return;
                }
            }
            else if (_ngl.Type == NGLType.Embankment)
            {
                if (!DrawSoilEmbankment())
                {
                    return;
                }
            }

            // Reached only after a builder returned true; the tooltip lists name, top level, c, φ,
            // γ and γ'.
            _toolTip.AddValue(LanguageProvider.Get("Name"), Item.Name);

            // Each value goes through the conversion item's ToSystem and FromString for the
            // current unit system. The as casts return null when the provider's item has another
            // type, and the next line then throws a NullReferenceException.
            var conversionZTop = _conversionProvider.Get(DataValueType.Z) as ConversionItem<Length>;
            var valueZTop = conversionZTop.FromString(conversionZTop.ToSystem(Item.ZTop), _unitSystem);
            // The top level is formatted as a depth or an elevation according to the scenario's
            // ElevationDefinition.
            var strZTop = valueZTop.ToStrDepth(_scenario.ElevationDefinition);
            _toolTip.AddValue("Z", LanguageProvider.Get("top"), strZTop, UnitHandler.Instance.UnitMOrFt);

            var conversionC = _conversionProvider.Get(DataValueType.SoilC) as ConversionItem<double>;
            var valueC = conversionC.FromString(conversionC.ToSystem(Item.CK), _unitSystem);
            _toolTip.AddValue("c", valueC, UnitHandler.Instance.UnitKNOrLbfPerLength2);

            var conversionPhi = _conversionProvider.Get(DataValueType.SoilPhi) as ConversionItem<double>;
            var valuePhi = conversionPhi.FromString(conversionPhi.ToSystem(Item.PhiK), _unitSystem);
            // φ is shown with a plain degree sign; only its numeric value passes through the
            // conversion.
            _toolTip.AddValue("φ", valuePhi, "°");

            var conversionGamma = _conversionProvider.Get(DataValueType.SoilGamma) as ConversionItem<double>;
            var valueGamma = conversionGamma.FromString(conversionGamma.ToSystem(Item.Gamma), _unitSystem);
            _toolTip.AddValue("γ", valueGamma, UnitHandler.Instance.UnitKNOrLbfPerLength3);

            var conversionPrime = _conversionProvider.Get(DataValueType.SoilGammaPrime) as ConversionItem<double>;
            var valuePrime = conversionPrime.FromString(conversionPrime.ToSystem(Item.GammaPrime), _unitSystem);
            _toolTip.AddValue("γ'", valuePrime, UnitHandler.Instance.UnitKNOrLbfPerLength3);

            // PrepareControl comes last, after every shape and text has been added.
            PrepareControl();
        }

        /// <summary>
        /// Handles inclined ground: it sends flat cases to DrawSoilHorizontal, rejects layers that
        /// cannot be seen, places the labels and then picks the front or back builder.
        /// </summary>
        private bool DrawSoilInclined()
        {
            // && binds tighter than ||, so this is true when Beta is zero on any side, or when
            // Beta is not negative and the layer top is lower than Z0 on the front or back side;
            // those layers are drawn as flat bands.
            if (_side == SideType.FrontSide && _ngl.Beta >= 0 && Item.ZTop < _ngl.Z0 ||
                (_side == SideType.BackSide && _ngl.Beta >= 0 && Item.ZTop < _ngl.Z0 || _ngl.Beta == 0))
            {
                return DrawSoilHorizontal();
            }

            // With a falling slope and the layer bottom greater than Z0, the whole layer lies
            // above the ground line and nothing is drawn.
            if ((_side == SideType.FrontSide && _ngl.Beta < 0 && NextSoilZtop > _ngl.Z0)
                || (_side == SideType.BackSide && _ngl.Beta < 0 && NextSoilZtop > _ngl.Z0))
            {
                return false;
            }

            // Labels are centred at half of _xEnd before the side builder runs; if that builder
            // then returns false, the texts stay in the list but Draw still stops before the
            // tooltip.
            DrawTexts(_xEnd / 2);

            if (_side == SideType.FrontSide)
            {
                return DrawFrontInclined();
            }

            return DrawBackInclined();
        }

        /// <summary>
        /// Builds the front-side path under sloped ground; for a rising slope the band is cut by
        /// the slope line, for a falling slope by the line through Z0 at angle 90 + Beta.
        /// </summary>
        private bool DrawFrontInclined()
        {
            // Rising ground, Beta greater than zero.
            if (_ngl.Beta > 0)
            {
                // zCrit is the position of the slope line at the drawing edge: start from the Z0
                // position and move |_xEnd| along a gradient of tan(-Beta).
                var zCrit = Math.Abs(_xEnd) * Math.Tan(-(_ngl.Beta.ToRadians())) + GetPositionFromZ(_ngl.Z0);

                // When both the top and the bottom positions are smaller than zCrit the band never
                // reaches the ground line inside the drawing, so no shape is added.
                if (GetPositionFromZ(Item.ZTop) < zCrit && GetPositionFromZ(NextSoilZtop) < zCrit)
                {
                    return false;
                }

                var x = 0.0; //X coord. of spring at Ztop
                // For a layer top beyond _zMax the sheet-pile-top position is added to the height
                // difference before the sheet pile angle turns it into a horizontal offset.
                if (Item.ZTop > _zMax)
                {
                    x = (Y + GetPositionFromZ(_wall.Geometry.ZTopSheetPile) - GetPositionFromZ(_ngl.Z0)) *
                        Math.Tan(-_sheetPileAngle.ToRadians());
                }
                else
                {
                    x = (Y - GetPositionFromZ(_ngl.Z0)) * Math.Tan(-_sheetPileAngle.ToRadians());
                }

                // x1 is where the slope, starting at the wall point (x, Z0), comes back to the row
                // of Y; the vertical gap is divided by tan(-Beta).
                var x1 = x - (Y - GetPositionFromZ(_ngl.Z0)) / Math.Tan(-(_ngl.Beta.ToRadians())); //X coord. of X1
                var y2 = 0.0; //Y coord. of X2
                // The layer bottom is at or below Z0, so the outline starts at the wall point on
                // the ground line and climbs the slope.
                if (NextSoilZtop <= _ngl.Z0)
                {
                    // Example: x = 0, Z0 position − Y = 4 and Beta = 45° give x1 = −4; with _xEnd
                    // = −3, x1 is clamped to −3 and y2 = (3 + 0) × (−1) + 4 = 1, the slope's
                    // height at the edge.
                    if (x1 < _xEnd) //If X2 goes beyond the xEnd 
                    {
                        x1 = _xEnd; //X2 is positioned at xEnd
                        y2 = (-_xEnd + x) * Math.Tan(-(_ngl.Beta.ToRadians())) + GetPositionFromZ(_ngl.Z0) - Y; //Y coord. is calculated
                    }

                    // Vertex order: wall point at Z0, up the slope to (x1, y2), along to the edge,
                    // down the edge to the layer bottom, and back to XBottom; the string has no
                    // closing Z.
                    var pathMidLayers = new ReactivePath
                    {
                        Geometry = Geometry.Parse(
                            " M " + x.ToStrInvariant() + "," + (GetPositionFromZ(_ngl.Z0) - Y).ToStrInvariant() + " L " +
                            x1.ToStrInvariant() + "," + y2.ToStrInvariant() + " " + _xEnd.ToStrInvariant() + "," +
                            y2.ToStrInvariant() + " " + _xEnd.ToStrInvariant() + "," +
                            (GetPositionFromZ(NextSoilZtop) - Y).ToStrInvariant() + " " + XBottom.ToStrInvariant() + "," +
                            (GetPositionFromZ(NextSoilZtop) - Y)
                            .ToStrInvariant()), // Parse method automatically takes first point
                        Thickness = 1,
                        ThicknessOnSelection = 2,
                        Color = SoilColor,
                        ColorOnSelection = _selectedSoilColor
                    };

                    _shapes.Add(pathMidLayers);
                }
                else
                {
                    // The layer bottom is greater than Z0, so the band lies wholly inside the
                    // sloped part; x2 is where the slope crosses the bottom of the band.
                    double x2 = x - (GetPositionFromZ(NextSoilZtop) - GetPositionFromZ(_ngl.Z0)) /
                        Math.Tan(-(_ngl.Beta.ToRadians()));
                    double y1 = GetPositionFromZ(NextSoilZtop) - Y;
                    // When both the top row and the bottom row are at or on the near side of zero,
                    // the band has no height to draw and the builder returns false.
                    if (Y <= 0 && y1 <= 0)
                    {
                        return false;
                    }

                    // Same clamp as above, but y2 is measured from the bottom crossing (x2, y1)
                    // instead of from Z0.
                    if (x1 < _xEnd) //If X1 goes beyond the xEnd 
                    {
                        x1 = _xEnd; //X21 is positioned at xEnd
                        y2 = (-x1 + x2) * Math.Tan(-(_ngl.Beta.ToRadians())) + y1; //Y coord. is calculated
                    }

                    // Closed outline from the bottom crossing up the slope, along to the edge and
                    // down the edge; its last point has the same height y1 as its first.
                    var pathLayer = new ReactivePath
                    {
                        Geometry = Geometry.Parse("M " + x2.ToStrInvariant() + "," + y1.ToStrInvariant() + " L " +
                                                  x1.ToStrInvariant() + "," + y2.ToStrInvariant() + " " +
                                                  _xEnd.ToStrInvariant() + "," + y2.ToStrInvariant() + " " +
                                                  _xEnd.ToStrInvariant() + "," +
                                                  (GetPositionFromZ(NextSoilZtop) - Y).ToStrInvariant() + " Z"),
                        Thickness = 1,
                        ThicknessOnSelection = 2,
                        Color = SoilColor,
                        ColorOnSelection = _selectedSoilColor
                    };
                    _shapes.Add(pathLayer);
                }
            }
            else
            {
                // Reached only with Beta below zero, since a zero Beta was already sent to
                // DrawSoilHorizontal; a layer whose top and bottom are both greater than Z0 lies
                // above the ground.
                if (Item.ZTop > _ngl.Z0 && NextSoilZtop > _ngl.Z0)
                {
                    return false;
                }

                // zCrit is the position where the falling ground line through Z0, at angle 90 +
                // Beta, meets the drawing edge _xEnd.
                double zCrit =
                    -_xEnd / Math.Tan((90 + _ngl.Beta).ToRadians()) + GetPositionFromZ(_ngl.Z0);

                if (Y > zCrit) //If the actual z is over the verification, draw horizontal
                {
                    return DrawSoilHorizontal();
                }

                // xEnd1 is the horizontal reach of the ground line from Z0 to the row of Y.
                // Example: Beta = −30° gives tan 60° ≈ 1.732, and a height difference of 2 gives
                // xEnd1 ≈ 3.46.
                double xEnd1 = (GetPositionFromZ(_ngl.Z0) - Y) * Math.Tan((90 + _ngl.Beta).ToRadians());
                double x3 = 0.0;
                double x4 = 0.0;
                // When the layer top is greater than Z0 the outline starts on the wall face at Z0,
                // and xEnd1 is set to x3 so the first edge has zero length.
                if (Item.ZTop > _ngl.Z0) //If it has spring wall
                {
                    x3 = (GetPositionFromZ(_ngl.Z0) - Y) * Math.Tan(_sheetPileAngle.ToRadians());
                    xEnd1 = x3;
                    x4 = GetPositionFromZ(_ngl.Z0) - Y;
                }

                ReactivePath path;
                // The bottom of the band lies beyond zCrit, so the ground line reaches the edge
                // inside the band and the outline passes through (_xEnd, zCrit − Y).
                if (GetPositionFromZ(NextSoilZtop) > zCrit)
                {
                    path = new ReactivePath
                    {
                        Geometry = Geometry.Parse("M " + x3.ToStrInvariant() + "," + x4.ToStrInvariant() + " L " +
                                                  xEnd1.ToStrInvariant()
                                                  + "," + x4.ToStrInvariant()
                                                  + " " + _xEnd.ToStrInvariant() + "," +
                                                  (zCrit - Y).ToStrInvariant() + " " + _xEnd.ToStrInvariant()
                                                  + "," + (GetPositionFromZ(NextSoilZtop) - Y).ToStrInvariant()
                                                  + " " + XBottom.ToStrInvariant() + "," +
                                                  (GetPositionFromZ(NextSoilZtop) - Y).ToStrInvariant()
                                                  + " Z"),
                        Thickness = 1,
                        ThicknessOnSelection = 2,
                        Color = SoilColor,
                        ColorOnSelection = _selectedSoilColor
                    };

                    _shapes.Add(path);
                }
                else
                {
                    // Otherwise the ground line meets the layer bottom before the edge: x5 is that
                    // meeting point and x2 the wall-face offset at the bottom.
                    double x2 = (Y - GetPositionFromZ(NextSoilZtop)) * Math.Tan(-_sheetPileAngle.ToRadians());
                    double y1 = GetPositionFromZ(NextSoilZtop) - Y;
                    double x5 = (GetPositionFromZ(_ngl.Z0) - GetPositionFromZ(NextSoilZtop)) *
                        Math.Tan((90 + _ngl.Beta).ToRadians());

                    path = new ReactivePath
                    {
                        Geometry = Geometry.Parse("M " + x3.ToStrInvariant() + "," + x4.ToStrInvariant() + " L " +
                                                  xEnd1.ToStrInvariant()
                                                  + "," + x4.ToStrInvariant()
                                                  + " " + x5.ToStrInvariant() + "," + y1.ToStrInvariant() +
                                                  " " + x2.ToStrInvariant() + "," +
                                                  y1.ToStrInvariant()
                                                  + " Z"),
                        Thickness = 1,
                        ThicknessOnSelection = 2,
                        Color = SoilColor,
                        ColorOnSelection = _selectedSoilColor
                    };
                    _shapes.Add(path);
                }
            }

            // True means one path was added and Draw may go on to the tooltip.
            return true;
        }


        /// <summary>
        /// Mirror of DrawFrontInclined for the back side: it uses tan(Beta) where the front uses
        /// tan(−Beta), clamps when x1 is greater than _xEnd, and uses the angles Beta − 90 and 90 −
        /// Beta for a falling slope.
        /// </summary>
        private bool DrawBackInclined()
        {
            if (_ngl.Beta > 0)
            {
                // Same role as zCrit on the front: the slope line's position at the drawing edge,
                // found from the Z0 position.
                var inicialHeight = -Math.Abs(_xEnd) * Math.Tan(_ngl.Beta.ToRadians()) + GetPositionFromZ(_ngl.Z0);

                // When both the top and the bottom positions are smaller than this height, no part
                // of the band reaches the ground inside the drawing.
                if (GetPositionFromZ(Item.ZTop) < inicialHeight && GetPositionFromZ(NextSoilZtop) < inicialHeight)
                {
                    return false;
                }

                var x = 0.0; //X coord. of N1
                // For a layer top beyond _zMax the sheet-pile-top position is added before the
                // sheet pile angle turns the height into an offset.
                if (Item.ZTop > _zMax)
                {
                    x = (Y + GetPositionFromZ(_wall.Geometry.ZTopSheetPile) - GetPositionFromZ(_ngl.Z0)) *
                        Math.Tan(-_sheetPileAngle.ToRadians());
                }
                else
                {
                    x = (Y - GetPositionFromZ(_ngl.Z0)) * Math.Tan(-_sheetPileAngle.ToRadians());
                }

                // x1 is where the slope from (x, Z0) comes back to the row of Y, with the gap
                // divided by tan(Beta).
                var x1 = x - (Y - GetPositionFromZ(_ngl.Z0)) / Math.Tan(_ngl.Beta.ToRadians());
                var y2 = 0.0; //Y coord. of end
                if (NextSoilZtop <= _ngl.Z0) //If next soil layer it is before z0 it is the last soil layer
                {
                    if (x1 > _xEnd) //If end of soil layer goes beyond the xEnd 
                    {
                        x1 = _xEnd; //X2 is positioned at xEnd
                        y2 = (-_xEnd + x) * Math.Tan(_ngl.Beta.ToRadians()) + GetPositionFromZ(_ngl.Z0) -
                             Y; //Y coord. is calculated
                    }

                    // Vertex order matches the front open path: wall point at Z0, slope end, edge
                    // at the slope height, edge at the bottom, then XBottom.
                    var pathMidLayers = new ReactivePath
                    {
                        Geometry = Geometry.Parse(" M " + x.ToStrInvariant() + "," +
                                                  (GetPositionFromZ(_ngl.Z0) - Y).ToStrInvariant()
                                                  + " " + x1.ToStrInvariant() + "," + y2.ToStrInvariant()
                                                  + " " + _xEnd.ToStrInvariant() + "," + y2.ToStrInvariant()
                                                  + " " + _xEnd.ToStrInvariant() + "," +
                                                  (GetPositionFromZ(NextSoilZtop) - Y).ToStrInvariant()
                                                  + " " + XBottom.ToStrInvariant() + "," +
                                                  (GetPositionFromZ(NextSoilZtop) - Y).ToStrInvariant()
                        ), // Parse method automatically takes first point
                        Thickness = 1,
                        ThicknessOnSelection = 2,
                        Color = SoilColor,
                        ColorOnSelection = _selectedSoilColor
                    };

                    _shapes.Add(pathMidLayers);
                }
                else
                {
                    // The bottom is greater than Z0, so only the sloped region is filled; x2 is
                    // where the slope crosses the bottom of the band.
                    double x2 = x - (GetPositionFromZ(NextSoilZtop) - GetPositionFromZ(_ngl.Z0)) /
                        Math.Tan(_ngl.Beta.ToRadians());
                    double y1 = GetPositionFromZ(NextSoilZtop) - Y;
                    // No band height remains when both rows are at or on the near side of zero.
                    if (Y <= 0 && y1 <= 0)
                    {
                        return false;
                    }

                    if (x1 > _xEnd) //If X1 goes beyond the xEnd 
                    {
                        x1 = _xEnd; //X21 is positioned at xEnd
                        y2 = (-x1 + x2) * Math.Tan(_ngl.Beta.ToRadians()) + y1; //Y coord. is calculated
                    }

                    // Closed outline from the bottom crossing along the slope to the edge and down
                    // the edge.
                    var pathLayer = new ReactivePath
                    {
                        Geometry = Geometry.Parse("M " + x2.ToStrInvariant() + "," + y1.ToStrInvariant() + " L " +
                                                  x1.ToStrInvariant() + "," + y2.ToStrInvariant() + " " +
                                                  _xEnd.ToStrInvariant() + "," + y2.ToStrInvariant() + " " +
                                                  _xEnd.ToStrInvariant() + "," +
                                                  (GetPositionFromZ(NextSoilZtop) - Y).ToStrInvariant() + " Z"),
                        Thickness = 1,
                        ThicknessOnSelection = 2,
                        Color = SoilColor,
                        ColorOnSelection = _selectedSoilColor
                    };
                    _shapes.Add(pathLayer);
                }
            }
            else
            {
                // Reached only with Beta below zero; a layer whose top and bottom both exceed Z0
                // lies above the ground.
                if (Item.ZTop > _ngl.Z0 && NextSoilZtop > _ngl.Z0)
                {
                    return false;
                }

                // Position where the ground line through Z0, at angle Beta − 90, meets the drawing
                // edge.
                var zCrit = _xEnd / Math.Tan((_ngl.Beta - 90).ToRadians()) + GetPositionFromZ(_ngl.Z0);

                // Layers whose anchor lies past this line are drawn flat.
                if (Y > zCrit) //If the actual z is over the verification, draw horizontal
                {
                    return DrawSoilHorizontal();
                }

                // Horizontal reach of the ground line from Z0 to the row of Y, using tan(90 −
                // Beta).
                var xEnd1 = (GetPositionFromZ(_ngl.Z0) - Y) * Math.Tan((90 - _ngl.Beta).ToRadians());

                var x3 = 0.0;
                var x4 = 0.0;
                // A top greater than Z0 starts the outline on the wall face at Z0 and sets the
                // first edge to zero length.
                if (Item.ZTop > _ngl.Z0) //If it has spring wall
                {
                    x3 = (GetPositionFromZ(_ngl.Z0) - Y) * Math.Tan(_sheetPileAngle.ToRadians());
                    xEnd1 = x3;
                    x4 = GetPositionFromZ(_ngl.Z0) - Y;
                }

                ReactivePath path;
                // The ground line reaches the edge inside the band, so the outline passes through
                // (_xEnd, zCrit − Y) and returns to XBottom.
                if (GetPositionFromZ(NextSoilZtop) > zCrit)
                {
                    path = new ReactivePath
                    {
                        Geometry = Geometry.Parse("M " + x3.ToStrInvariant() + "," + x4.ToStrInvariant() + " L " +
                                                  xEnd1.ToStrInvariant()
                                                  + "," + x4.ToStrInvariant()
                                                  + " " + _xEnd.ToStrInvariant() + "," + (zCrit - Y).ToStrInvariant() +
                                                  " " + _xEnd.ToStrInvariant()
                                                  + "," + (GetPositionFromZ(NextSoilZtop) - Y).ToStrInvariant()
                                                  + " " + XBottom.ToStrInvariant() + "," +
                                                  (GetPositionFromZ(NextSoilZtop) - Y).ToStrInvariant()
                                                  + " Z"),
                        Thickness = 1,
                        ThicknessOnSelection = 2,
                        Color = SoilColor,
                        ColorOnSelection = _selectedSoilColor
                    };

                    _shapes.Add(path);
                }
                else
                {
                    // Unlike the front builder, this wall-face offset at the bottom adds the
                    // sheet-pile-top position to the height difference.
                    double x2 = (Y - GetPositionFromZ(NextSoilZtop) + GetPositionFromZ(_wall.Geometry.ZTopSheetPile)) *
                        Math.Tan(-_sheetPileAngle.ToRadians());
                    double y1 = GetPositionFromZ(NextSoilZtop) - Y;
                    double x5 = (GetPositionFromZ(_ngl.Z0) - GetPositionFromZ(NextSoilZtop)) *
                        Math.Tan((90 - _ngl.Beta).ToRadians());

                    path = new ReactivePath
                    {
                        Geometry = Geometry.Parse("M " + x3.ToStrInvariant() + "," + x4.ToStrInvariant() + " L " +
                                                  xEnd1.ToStrInvariant()
                                                  + "," + x4.ToStrInvariant()
                                                  + " " + x5.ToStrInvariant() + "," + y1.ToStrInvariant() +
                                                  " " + x2.ToStrInvariant() + "," +
                                                  y1.ToStrInvariant()
                                                  + " Z"),
                        Thickness = 1,
                        ThicknessOnSelection = 2,
                        Color = SoilColor,
                        ColorOnSelection = _selectedSoilColor
                    };
                    _shapes.Add(path);
                }
            }

            return true;
        }

        /// <summary>
        /// Draws the layer as a flat band between its top and NextSoilZtop, from the wall side out
        /// to _xEnd; the other builders also call it for layers that sit below the shaped part of
        /// the ground.
        /// </summary>
        private bool DrawSoilHorizontal()
        {
            double yStartWall = 0.0;
            double xEnd = 0.0;

            // A top greater than Z0 is cut at the ground level, so the band starts at the Z0 row
            // on the wall face.
            if (Item.ZTop > _ngl.Z0)
            {
                // When the bottom is also greater than Z0 the layer lies wholly above the ground
                // and nothing is drawn.
                if (NextSoilZtop > _ngl.Z0)
                {
                    return false;
                }

                // Horizontal offset of the wall face at Z0, from the sheet pile angle.
                xEnd = (GetPositionFromZ(_ngl.Z0) - Y) * Math.Tan(_sheetPileAngle.ToRadians());
                yStartWall = GetPositionFromZ(_ngl.Z0) - Y;
            }

            // Vertex order: wall point at the top row, XBottom at the bottom row, edge at the
            // bottom, edge at the top, closed; when the top is not greater than Z0 the start is
            // (0, 0), the object's own X and Y.
            var pathLayer = new ReactivePath
            {
                Geometry = Geometry.Parse("M " + xEnd.ToStrInvariant() + "," + yStartWall.ToStrInvariant() +
                                          " L " + XBottom.ToStrInvariant() + "," +
                                          (GetPositionFromZ(NextSoilZtop) - Y).ToStrInvariant() + " " +
                                          _xEnd.ToStrInvariant() + "," +
                                          (GetPositionFromZ(NextSoilZtop) - Y).ToStrInvariant() + " " +
                                          _xEnd.ToStrInvariant() + "," +
                                          yStartWall.ToStrInvariant() + " Z"),
                Thickness = 1,
                ThicknessOnSelection = 2,
                Color = SoilColor,
                ColorOnSelection = _selectedSoilColor
            };

            _shapes.Add(pathLayer);

            // Labels are placed from here as well when another builder falls back to this method.
            DrawTexts(_xEnd / 2);

            return true;
        }

        /// <summary>
        /// Draws a layer against berm ground: flat when its top is at or below Z1, otherwise cut by
        /// the berm line between points A and B.
        /// </summary>
        private bool DrawSoilBerm()
        {
            double yStartWall = 0;
            double xEnd = 0;

            // As in DrawSoilHorizontal, a layer top greater than Z0 starts at the ground level,
            // and a layer lying wholly above Z0 is skipped.
            if (Item.ZTop > _ngl.Z0)
            {
                if (NextSoilZtop > _ngl.Z0)
                {
                    return false;
                }

                yStartWall = GetPositionFromZ(_ngl.Z0) - Y;
                // Here the sheet-pile-top position is taken off the height difference before the
                // sheet pile angle is applied.
                xEnd = (GetPositionFromZ(_ngl.Z0) - Y - GetPositionFromZ(_wall.Geometry.ZTopSheetPile)) *
                    Math.Tan(_sheetPileAngle.ToRadians());
            }


            // Layers at or below Z1 are not touched by the berm and are drawn as flat bands.
            if (Item.ZTop <= _ngl.Z1)
            {
                return DrawSoilHorizontal();
            }

            // xActual is the A point of the berm as an offset from the wall point, and yEnd is the
            // Z0 row relative to Y.
            var xActual = X + xEnd - GetPositionFromX(_ngl.A);
            var yEnd = GetPositionFromZ(_ngl.Z0) - Y;
            var xBermEnd = 0.0;
            // The layer top is greater than Z1 and its bottom is not below Z1, so the whole band
            // lies within the berm's height range.
            if (Item.ZTop > _ngl.Z1 &&
                NextSoilZtop >= _ngl.Z1) //If the arrayElement is not the last, calculate established grounf level end 
            {
                var yNextLayer = GetPositionFromZ(NextSoilZtop) - Y;
                // xBermEnd and xTemp are the berm line's horizontal positions at the top row and
                // at the bottom row, interpolated between the A and B points.
                xBermEnd = Utils.LinearInterpolation(xActual, X + xEnd - GetPositionFromX(_ngl.B), yEnd,
                    GetPositionFromZ(_ngl.Z1) - Y, yStartWall);
                var xTemp = Utils.LinearInterpolation(xActual, X + xEnd - GetPositionFromX(_ngl.B), yEnd,
                    GetPositionFromZ(_ngl.Z1) - Y, yNextLayer);
                // Quadrilateral from the wall point along the top to the berm line, down the berm
                // line to the bottom row, and back to XBottom.
                var pathBermGround = new ReactivePath
                {
                    Geometry = Geometry.Parse("M " + xEnd.ToStrInvariant() + "," + yStartWall.ToStrInvariant() + " L " +
                                              (xBermEnd + xEnd).ToStrInvariant() +
                                              "," + yStartWall.ToStrInvariant()
                                              + " " + (xTemp + xEnd).ToStrInvariant() + "," +
                                              yNextLayer.ToStrInvariant() + " " + XBottom.ToStrInvariant() + "," +
                                              yNextLayer.ToStrInvariant()
                                              + " Z"),
                    Thickness = 1,
                    ThicknessOnSelection = 2,
                    Color = SoilColor,
                    ColorOnSelection = _selectedSoilColor
                };

                _shapes.Add(pathBermGround);
            }
            else
            {
                // The band reaches down past Z1, so it follows the berm to the B point and then
                // runs flat to the edge at the Z1 row.
                var yPrevious = GetPositionFromZ(_ngl.Z1) - Y;
                var yNext = GetPositionFromZ(NextSoilZtop) - Y;

                xBermEnd = Utils.LinearInterpolation(xActual, X - GetPositionFromX(_ngl.B), yEnd, yPrevious,
                    yStartWall);
                // When Z0 and Z1 give the same row the two interpolation points share one height,
                // and xBermEnd is set directly instead.
                if (yEnd == yPrevious)
                {
                    xBermEnd = yEnd;
                }

                var xB = X - GetPositionFromX(_ngl.B);
                // Vertex order: wall point, berm top end, B at the Z1 row, edge at Z1, edge at the
                // bottom, XBottom at the bottom, closed.
                var pathBermGround = new ReactivePath
                {
                    Geometry = Geometry.Parse("M " + xEnd.ToStrInvariant() + "," + yStartWall.ToStrInvariant() + " L " +
                                              xBermEnd.ToStrInvariant() +
                                              "," + yStartWall.ToStrInvariant()
                                              + " " + xB.ToStrInvariant() + "," + yPrevious.ToStrInvariant() +
                                              " " + _xEnd.ToStrInvariant() + "," + yPrevious.ToStrInvariant()
                                              + " " + _xEnd.ToStrInvariant() + "," + yNext.ToStrInvariant()
                                              + " " + XBottom.ToStrInvariant() + "," + yNext.ToStrInvariant()
                                              + " Z"),
                    Thickness = 1,
                    ThicknessOnSelection = 2,
                    Color = SoilColor,
                    ColorOnSelection = _selectedSoilColor
                };
                _shapes.Add(pathBermGround);
            }

            // Labels are centred at half of the berm's end on the top row.
            DrawTexts(xBermEnd / 2);

            return true;
        }

        /// <summary>
        /// Draws a layer against embankment ground, whose sloping face runs from A at Z0 to B at
        /// Z1; with two walls drawn the face is cut at half the distance between walls.
        /// </summary>
        private bool DrawSoilEmbankment()
        {
            var yIni = 0.0;
            double xEnd;

            // A top greater than Z1 is cut at Z1, and a layer lying wholly above Z1 is skipped.
            if (Item.ZTop > _ngl.Z1)
            {
                if (NextSoilZtop > _ngl.Z1)
                {
                    return false;
                }

                yIni = GetPositionFromZ(_ngl.Z1) - Y;
            }

            // Layers at or below Z0 lie under the embankment and are drawn as flat bands.
            if (Item.ZTop <= _ngl.Z0)
            {
                return DrawSoilHorizontal();
            }

            var xIni = 0.0;
            var yA = 0.0;
            var xB = 0.0;
            var yZ1 = 0.0;
            var xZ1 = 0.0;
            // Bottom row of the band relative to Y, used by every branch below.
            var yNextSoil = GetPositionFromZ(NextSoilZtop) - Y;

            // When A lies past the midpoint between the walls the embankment falls outside this
            // wall's half of the drawing: layers reaching above Z0 are skipped and the rest are
            // drawn flat.
            if (_scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall && _drawAllWalls &&
                _ngl.A > _scenario.DistanceBetweenWalls / 2f)
            {
                if (_ngl.Z0 < NextSoilZtop)
                {
                    return false;
                }

                return DrawSoilHorizontal();
            }

            // When only B lies past the midpoint, the face is cut there: A and B are clamped with
            // Math.Min, and yZ1 is the face's height at the midpoint, interpolated between the A
            // and B points.
            if (_scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall && _drawAllWalls &&
                _ngl.B > _scenario.DistanceBetweenWalls / 2f)
            {
                xIni = GetPositionFromX(Math.Min(_ngl.A, _scenario.DistanceBetweenWalls / 2f)) - X;
                yA = GetPositionFromZ(_ngl.Z0) - Y;
                xB = GetPositionFromX(Math.Min(_ngl.B, _scenario.DistanceBetweenWalls / 2f)) - X;
                yZ1 = Utils.LinearInterpolation(GetPositionFromZ(_ngl.Z1) - Y, yA, GetPositionFromX(_ngl.B) - X,
                    GetPositionFromX(_ngl.A) - X, GetPositionFromX(_scenario.DistanceBetweenWalls / 2f) - X);
                // A layer top below Z1 meets the full face, so its start and the bottom crossing
                // are interpolated on the uncut line from A to B.
                if (Item.ZTop < _ngl.Z1)
                {
                    yIni = GetPositionFromZ(Item.ZTop) - Y;
                    xEnd = Utils.LinearInterpolation(xIni, GetPositionFromX(_ngl.B) - X, yA,
                        GetPositionFromZ(_ngl.Z1) - Y, yIni);
                    xZ1 = Utils.LinearInterpolation(xIni, GetPositionFromX(_ngl.B) - X, yA,
                        GetPositionFromZ(_ngl.Z1) - Y, yNextSoil);
                }
                else
                {
                    // Otherwise the band starts at the cut height yZ1 and at the clamped B point.
                    xZ1 = Utils.LinearInterpolation(xIni, xB, yA, yZ1, yNextSoil);
                    yIni = yZ1;
                    xEnd = xB;
                }

                // When the starting row is past the bottom row there is no band left on this side.
                if (yIni > yNextSoil)
                {
                    return false;
                }

                // The inherited _xEnd is overwritten with the midpoint offset, so the paths and
                // the label position below end there.
                _xEnd = GetPositionFromX(_scenario.DistanceBetweenWalls / 2f) - X;
            }
            else
            {
                // Without a cut, the face's crossings with the top row and the bottom row are
                // interpolated between A and B.
                xIni = GetPositionFromX(_ngl.A) - X;
                yA = GetPositionFromZ(_ngl.Z0) - Y;
                xB = GetPositionFromX(_ngl.B) - X;
                yZ1 = GetPositionFromZ(_ngl.Z1) - Y;
                xEnd = Utils.LinearInterpolation(xIni, xB, yA, yZ1, yIni);
                xZ1 = Utils.LinearInterpolation(xIni, xB, yA, yZ1, yNextSoil);
            }

            // The band lies wholly between Z0 and Z1, so only the piece between the face and the
            // edge is filled.
            if (Item.ZTop > _ngl.Z0 && NextSoilZtop >= _ngl.Z0)
            {
                var pathEmbankmentGround = new ReactivePath
                {
                    Geometry = Geometry.Parse("M " + xEnd.ToStrInvariant() + "," + yIni.ToStrInvariant()
                                                                                 + " L " + _xEnd.ToStrInvariant() +
                                                                                 "," + yIni.ToStrInvariant()
                                                                                 + " " + _xEnd.ToStrInvariant() + "," +
                                                                                 yNextSoil.ToStrInvariant()
                                                                                 + " " + xZ1.ToStrInvariant() + "," +
                                                                                 yNextSoil.ToStrInvariant()
                                                                                 + " Z"),
                    Thickness = 1,
                    ThicknessOnSelection = 2,
                    Color = SoilColor,
                    ColorOnSelection = _selectedSoilColor
                };

                _shapes.Add(pathEmbankmentGround);
            }
            else
            {
                // The band reaches below Z0, so the outline also returns through XBottom, runs to
                // the wall at the Z0 row and along the ground to A before closing.
                var pathEmbankmentGround = new ReactivePath
                {
                    Geometry = Geometry.Parse("M " + xEnd.ToStrInvariant() + "," + yIni.ToStrInvariant()
                                                                                 + " L " + _xEnd.ToStrInvariant() +
                                                                                 "," + yIni.ToStrInvariant()
                                                                                 + " " + _xEnd.ToStrInvariant() + "," +
                                                                                 yNextSoil.ToStrInvariant()
                                                                                 + " " + XBottom.ToStrInvariant() + "," +
                                                                                 yNextSoil.ToStrInvariant()
                                                                                 + " 0," + yA.ToStrInvariant() + " " +
                                                                                 xIni.ToStrInvariant() + "," +
                                                                                 yA.ToStrInvariant()
                                                                                 + " Z"),
                    Thickness = 1,
                    ThicknessOnSelection = 2,
                    Color = SoilColor,
                    ColorOnSelection = _selectedSoilColor
                };
                _shapes.Add(pathEmbankmentGround);
            }

            // Labels are centred halfway between the face crossing at the top row and the edge.
            DrawTexts((_xEnd + xEnd) / 2);

            return true;
        }

        /// <summary>
        /// Places the Z label, the name and the data line for this layer, choosing a row that
        /// matches the ground shape; x is an offset from X.
        /// </summary>
        private void DrawTexts(double x)
        {
            // Inclined-ground layers whose top and bottom are both at or above Z0 get no labels.
            if (Item.ZTop >= _ngl.Z0 && NextSoilZtop >= _ngl.Z0 && _ngl.Type == NGLType.Inclined)
            {
                return;
            }

            if (_scenario.DrawingOption.DrawSoilZ)
            {
                DrawTextZ(x);
            }

            // The default label row is the layer's anchor Y; it is then moved to the ground row
            // when the layer top reaches the ground.
            var y = Y;

            // Non-embankment layers whose top reaches Z0 are labelled at the Z0 row.
            if (Item.ZTop >= _ngl.Z0 && _ngl.Type != NGLType.Embankment)
            {
                y = GetPositionFromZ(_ngl.Z0);
            }

            // Embankment layers whose top reaches Z1 are labelled at the Z1 row.
            if (_ngl.Type == NGLType.Embankment && Item.ZTop >= _ngl.Z1)
            {
                y = GetPositionFromZ(_ngl.Z1);
            }

            // With two walls drawn, embankment labels follow the same cut as the shape: at Z0 when
            // A lies past the midpoint, or at the face height at the midpoint when only B does.
            if (_ngl.Type == NGLType.Embankment && _scenario.ProjectType ==
                DraleliaProjectType.HeadWallAndAnchorWall && _drawAllWalls)
            {
                if (_ngl.A > _scenario.DistanceBetweenWalls / 2f)
                {
                    y = GetPositionFromZ(_ngl.Z0);
                }
                else if (_ngl.B > _scenario.DistanceBetweenWalls / 2f && Item.ZTop > _ngl.Z0 && Item.ZTop >= _ngl.Z1)
                {
                    var yA = GetPositionFromZ(_ngl.Z0) - Y;
                    // The interpolation works in offsets from Y, so Y is added back to give the
                    // same kind of position as the other branches.
                    y = Utils.LinearInterpolation(GetPositionFromZ(_ngl.Z1) - Y, yA, GetPositionFromX(_ngl.B) - X,
                            GetPositionFromX(_ngl.A) - X, GetPositionFromX(_scenario.DistanceBetweenWalls / 2f) - X) +
                        Y;
                }
            }

            if (_scenario.DrawingOption.DrawSoilName)
            {
                DrawName(x, y);
            }

            // The data line is always attempted; DrawOtherData itself returns when no value is
            // enabled.
            DrawOtherData(x, y);
        }

        /// <summary>
        /// Adds the layer name, centred horizontally on X + x and one text height past y.
        /// </summary>
        private void DrawName(double x, double y)
        {
            var text = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement)
            {
                Text = Item.Name
            };

            // Measuring with a fixed available size fills DesiredSize, which the placement below
            // needs.
            var size = new Size(100, 200);
            text.Measure(size);

            text.Y = y + text.DesiredSize.Height;
            text.X = X + x - text.DesiredSize.Width / 2;

            _texts.Add(text);
        }

        /// <summary>
        /// Builds one text of the enabled values c, φ, γ and γ', joined by ", ", and places it
        /// under the name.
        /// </summary>
        private void DrawOtherData(double x, double y)
        {
            string strData = string.Empty;
            // firstWritten controls the separators and numberDatas counts how many values have
            // been written so far.
            var firstWritten = true;
            var numberDatas = 0;

            if (_scenario.DrawingOption.DrawSoilC)
            {
                strData += GetC();
                firstWritten = false;
                numberDatas++;
            }

            if (_scenario.DrawingOption.DrawSoilPhi)
            {
                if (!firstWritten)
                {
                    strData += ", ";
                }

                strData += GetPhi();
                firstWritten = false;
                numberDatas++;
            }

            if (_scenario.DrawingOption.DrawSoilGamma)
            {
                if (!firstWritten)
                {
                    strData += ", ";
                }

                // A third value starts a new line. Example: with all four enabled the text is "c =
                // a, φ = b, " then a line break, then "γ = c, γ' = d".
                if (numberDatas == 2)
                {
                    strData += Environment.NewLine;
                }

                strData += GetGamma();
                firstWritten = false;
                numberDatas++;
            }

            if (_scenario.DrawingOption.DrawSoilGammaPrime)
            {
                if (!firstWritten)
                {
                    strData += ", ";
                }

                if (numberDatas == 2)
                {
                    strData += Environment.NewLine;
                }

                strData += GetGammaPrime();
                firstWritten = false;
                numberDatas++;
            }

            // With every value switched off nothing is added.
            if (strData.IsNullOrEmpty())
            {
                return;
            }

            var text = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement)
            {
                Text = strData
            };

            var size = new Size(200, 400);
            text.Measure(size);

            // A one-line text sits two text heights past y, clear of the name; a two-line text is
            // twice as tall, so one of its heights gives the same clearance.
            if (numberDatas <= 2)
            {
                text.Y = y + text.DesiredSize.Height * 2;
            }
            else
            {
                text.Y = y + text.DesiredSize.Height;
            }

            // Centred on X + x like the name.
            text.X = X + x - text.DesiredSize.Width / 2;

            _texts.Add(text);
        }

        /// <summary>
        /// Formats φ after the same unit conversion as the tooltip, with a degree sign.
        /// </summary>
        private string GetPhi()
        {
            var conversionPhi = _conversionProvider.Get(DataValueType.SoilPhi) as ConversionItem<double>;
            var value = conversionPhi.FromString(conversionPhi.ToSystem(Item.PhiK), _unitSystem);

            return "φ = " + value + "°";
        }

        /// <summary>
        /// Formats γ after unit conversion; the label carries no unit.
        /// </summary>
        private string GetGamma()
        {
            var conversionGamma = _conversionProvider.Get(DataValueType.SoilGamma) as ConversionItem<double>;
            var value = conversionGamma.FromString(conversionGamma.ToSystem(Item.Gamma), _unitSystem);

            return "γ = " + value;
        }

        /// <summary>
        /// Formats γ' after unit conversion; the label carries no unit.
        /// </summary>
        private string GetGammaPrime()
        {
            var conversionGammaPrime = _conversionProvider.Get(DataValueType.SoilGammaPrime) as ConversionItem<double>;
            var value = conversionGammaPrime.FromString(conversionGammaPrime.ToSystem(Item.GammaPrime), _unitSystem);

            return "γ' = " + value;
        }

        /// <summary>
        /// Formats c after unit conversion; the label carries no unit.
        /// </summary>
        private string GetC()
        {
            var conversionC = _conversionProvider.Get(DataValueType.SoilC) as ConversionItem<double>;
            var value = conversionC.FromString(conversionC.ToSystem(Item.CK), _unitSystem);

            return "c = " + value;
        }

        /// <summary>
        /// Adds the label of the layer's top level at offset x, unless that top lies at or above
        /// the ground.
        /// </summary>
        private void DrawTextZ(double x)
        {
            // A top at or above Z0 gets no label, except on an embankment whose top is still below
            // Z1, where the level lies on the embankment face.
            if (Item.ZTop >= _ngl.Z0)
            {
                if (!(_ngl.Type == NGLType.Embankment && Item.ZTop < _ngl.Z1))
                {
                    return;
                }
            }

            // The point is relative to Y and 10 units before the top's position; it moves further
            // when Y has been clamped to _zMax.
            var position = new Point(x, Y - GetPositionFromZ(Item.ZTop) - 10);

            // Front-side layers pass true to the inherited overload; back-side layers use its
            // default.
            if (_side == SideType.FrontSide)
            {
                DrawTextZ(position, Item.ZTop, true);
            }
            else
            {
                DrawTextZ(position, Item.ZTop);
            }
        }

        /// <summary>
        /// Builds a new solid brush in the layer colour with a fixed alpha, keeping the colour's
        /// red, green and blue.
        /// </summary>
        private Brush GetBrush(Color color, bool isSelected)
        {
            var brush = new SolidColorBrush();

            // Alpha 75 of 255 (about 29 % opaque) for the normal state, 175 (about 69 %) for the
            // selected state.
            var opacity = (byte) 75;
            if (isSelected)
            {
                opacity = 175;
            }

            brush.Color = Color.FromArgb(opacity, color.R, color.G, color.B);

            return brush;
        }

        #endregion
    }
}
