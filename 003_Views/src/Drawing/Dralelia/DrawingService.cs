/*
 * Builds the list of drawing objects for a Dralelia sheet pile scenario on a WPF Canvas, and keeps
 * the z and x bounds that every object uses to place itself. Each of the three entry points
 * (DrawLeftPartDrawingCut, DrawRightPartDrawingCut and DrawFullDrawingCut) first clears the canvas
 * and calls GetScenarioDimensions, which gets the raw extents of each wall from GetWallDimension.
 * The entry point then pads those bounds and, for an orthonormal drawing, trims them to equal
 * ranges. Only after that does it add soil layers, walls with their loads and water, anchorage and
 * seismic objects. Each object receives the bounds as they are when it is created, so the bounds
 * must be final before any Draw helper runs. MarginTop, MarginBottom and the ZMin to XMax
 * properties read the bounds left by the last draw call.
 */
using CommonServiceLocator;
using Business.Durability.Anchor;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Utils;
using Providers.Conversion;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Views.Drawing.Dralelia
{
    /// <summary>
    /// Implements IDrawingService. Holds the scenario, the toe levels given at construction and the
    /// mutable drawing bounds that every method in the class shares.
    /// </summary>
    public class DrawingService : IDrawingService
    {
        #region Attributes

        //List of added drawing objects
        private List<IDrawingObject> _drawingObjects = new List<IDrawingObject>();
        /// <summary>
        /// Toe levels per wall and per combination, supplied by the caller. NaN means there is no
        /// level: DrawLeftPartDrawingCut returns early on it, and GetWallDimension then places the
        /// bottom at DefaultWallMinZ from the wall top.
        /// </summary>
        private double _zHeadWallBottomUls;
        private double _zHeadWallBottomSls;
        private double _zAnchorWallBottomUls;
        private double _zAnchorWallBottomSls;
        /// <summary>
        /// SLS top level of the anchor wall. When it is not NaN, GetScenarioDimensions puts it in
        /// place of the computed _zMax for anchor wall drawings, and every DrawingSheetPile
        /// receives it.
        /// </summary>
        private double _zAnchorWallTopSls;
        private IDraleliaScenario _scenario;
        /// <summary>
        /// Drawing bounds in model units. GetScenarioDimensions sets them, the Draw*Cut methods pad
        /// them, and each drawing object gets a copy when it is created. They stay 0 until the
        /// first draw call.
        /// </summary>
        private double _zMin;
        private double _zMax;
        private double _xMin;
        private double _xMax;
        /// <summary>
        /// Target canvas. Its Height turns fixed margins in canvas units into z units, and its
        /// Children are cleared at the start of each cut.
        /// </summary>
        private Canvas _container;

        /// <summary>
        /// Anchor result level
        /// </summary>
        double _anchorResultLevel;

        #endregion

        #region Properties

        /// <summary>
        /// Soil Layer First Wall back side
        /// used for Orthonormal calculations
        /// </summary>
        public List<DrawingSoilLayer> HeadWallBackSoilLayers { get; private set; } = new List<DrawingSoilLayer>();

        /// <summary>
        /// Soil Layer First wall front side
        /// used for Orthonormal calculations
        /// </summary>
        public List<DrawingSoilLayer> HeadWallFrontSoilLayers { get; private set; } = new List<DrawingSoilLayer>();

        /// <summary>
        /// Soil Layer Second wall front side
        /// used for Orthonormal calculations
        /// </summary>
        public List<DrawingSoilLayer> AnchorWallFrontSoilLayers { get; private set; } = new List<DrawingSoilLayer>();

        /// <summary>
        /// Soil Layer Second wall Back side
        /// used for Orthonormal calculations
        /// </summary>
        public List<DrawingSoilLayer> AnchorWallBackSoilLayers { get; private set; } = new List<DrawingSoilLayer>();


        /// <summary>
        /// Unit system of drawing physcial values
        /// </summary>
        public UnitSystem UnitSystem { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Create a new instance of <see cref="DrawingService"/> class.
        /// </summary>
        public DrawingService(IDraleliaScenario scenario,
            double zHeadWallBottomUls,
            double zHeadWallBottomSls,
            double zAnchorWallBottomUls,
            double zAnchorWallBottomSls,
            double zAnchorWallTopSls,
            UnitSystem unitSystem,
            Canvas container)
        {
            //scenario to be drwan
            _scenario = scenario;
            UnitSystem = unitSystem;

            //z of left bottom sheet pile
            _zHeadWallBottomUls = zHeadWallBottomUls;
            //z of left bottom sheet pile
            _zHeadWallBottomSls = zHeadWallBottomSls;
            //z of right bottom sheet pile
            _zAnchorWallBottomUls = zAnchorWallBottomUls;
            //z of right bottom sheet pile
            _zAnchorWallBottomSls = zAnchorWallBottomSls;
            //z of right top sheet pile in sls
            _zAnchorWallTopSls = zAnchorWallTopSls;

            _container = container;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Return the margin between the top of the canvas and the sheet pile top
        /// </summary>
        /// <param name="type">type of the wall queried</param>
        public double MarginTop(WallDisplayType type)
        {
            // Takes the top of the head wall for HeadWall, and the top of the anchor wall for any
            // other display type.
            double zTopWall = type == WallDisplayType.HeadWall ? _scenario.HeadWall.Geometry.ZTopSheetPile : _scenario.AnchorWall.Geometry.ZTopSheetPile;

            // Reads _zMin and _zMax as the last draw call left them, so the margin is meaningful
            // only after one of the Draw*Cut methods has run; before that both bounds are still 0.
            return _container.Height - Utils.LinearInterpolation(
                //f(_container.Height)=0
                0,

                _container.Height,
                this._zMin,
                this._zMax,

                zTopWall);
        }

        /// <summary>
        /// Return the level of the sheet pile bottom
        /// </summary>
        /// <param name="type">type of the wall queried</param>
        /// <param name="combinationType">is it ULS or SLS</param>
        /// <returns></returns>
        double ZBottom(WallDisplayType type, CombinationType combinationType)
        {
            // For Sls or Uls the stored toe level is returned directly. For UlsAndSls it returns
            // the lower of the two through Utils.NoNaNMin, so a combined drawing reaches the
            // deeper toe: a ULS toe of -12 and an SLS toe of -10 give -12.
            if (type == WallDisplayType.HeadWall)
            {
                if(combinationType == CombinationType.Sls)
                {
                    return _zHeadWallBottomSls;
                }
                else if(combinationType == CombinationType.Uls)
                {
                    return _zHeadWallBottomUls;
                }
                else
                {
                    return Utils.NoNaNMin(_zHeadWallBottomSls, _zHeadWallBottomUls);
                }
            }
            else
            {
                if (combinationType == CombinationType.Sls)
                {
                    return _zAnchorWallBottomSls;
                }
                else if (combinationType == CombinationType.Uls)
                {
                    return _zAnchorWallBottomUls;
                }
                else
                {
                    return Utils.NoNaNMin(_zAnchorWallBottomSls, _zAnchorWallBottomUls);
                }
            }
        }

        /// <summary>
        /// Return the margin between the bottom of the canvas and the sheet pile bottom
        /// </summary>
        /// <param name="type">type of the wall queried</param>
        /// <param name="combinationType">is it ULS or SLS</param>
        public double MarginBottom(WallDisplayType type, CombinationType combinationType)
        {
            // Maps the toe level chosen by ZBottom onto the canvas, with the z bounds passed in
            // reverse order compared with MarginTop. Like MarginTop, it depends on bounds set by
            // an earlier draw call.
            return Utils.LinearInterpolation(               
                //f(0)=_container.Height
                _container.Height,
                //f(_container.Height)=0
                0,

                this._zMax,
                this._zMin,

                ZBottom(type, combinationType));
        }

        /// <summary>
        /// Read-only public views of the current bounds; only code inside this class changes them.
        /// </summary>
        public double ZMin
        {
            get { return _zMin; }
            private set { _zMin = value; }
        }

        public double ZMax
        {
            get { return _zMax; }
            private set { _zMax = value; }
        }

        public double XMin
        {
            get { return _xMin; }
            private set { _xMin = value; }
        }

        public double XMax
        {
            get { return _xMax; }
            private set { _xMax = value; }
        }

        /// <summary>
        /// Return all drawing lines
        /// </summary>
        public IEnumerable<IDrawingObject> GetDrawingObjects()
        {
            // Returns the list object itself rather than a snapshot, so objects added by later
            // draw calls also appear through this reference.
            return _drawingObjects;
        }

        protected IConversionProvider _conversionProvider
        {
            get
            {
                // Resolved from the service locator on every access, so the locator must be
                // configured before the first read.
                return ServiceLocator.Current.GetInstance<IConversionProvider>();
            }
        }

        #region Drawing Cut

        public void DrawLeftPartDrawingCut(CombinationType combinationType)
        {
            // The canvas is emptied before any early return, so an AnchorWall project or a missing
            // toe level leaves a blank canvas.
            _container.Children.Clear();

            //no partial drawing for coupled sheet piles
            if (_scenario.ProjectType == DraleliaProjectType.AnchorWall)
            {
                return;
            }

            // Stops when the head wall toe for the requested combination is NaN. For UlsAndSls it
            // stops only when both toes are NaN.
            if ((double.IsNaN(_zHeadWallBottomUls) && combinationType == CombinationType.Uls) ||
                (double.IsNaN(_zHeadWallBottomSls) && combinationType == CombinationType.Sls) ||
                (double.IsNaN(_zHeadWallBottomUls) && double.IsNaN(_zHeadWallBottomSls) && combinationType == CombinationType.UlsAndSls))
            {
                return;
            }
            // Head wall bounds only (drawAllWalls false, isHeadWall true). For an AnchoredWall
            // project these already cover the anchor length LEmbedded + LFree in _xMax.
            GetScenarioDimensions(combinationType, false, true);

            if (this._scenario.ProjectType == DraleliaProjectType.AnchoredWall)
            {
                //ajout du bal d'encastrement
                _xMax = Utils.NoNaNMax(_xMax, _scenario.Anchor.LEmbedded + _scenario.Anchor.LFree);
            }

            // Makes the x range symmetric around x = 0 using the larger side. For example, xMin -3
            // and xMax 7 give -7..7.
            if (Math.Abs(_xMin) > Math.Abs(_xMax))
            {
                _xMax = Math.Abs(_xMin);
            }
            else
            {
                _xMin = -Math.Abs(_xMax);
            }

            // Both ranges are measured after the symmetric step; they feed the padding and the
            // orthonormal check below.
            double DrawingHeight = Math.Abs(_zMax - _zMin);
            double DrawingLength = Math.Abs(_xMax - _xMin);

            //Se réjouir des effets de bords
            int bouss = 0;
            // bouss is a top margin in canvas units. The larger value applies when the drawing
            // shows a single combination and the head wall carries Boussinesq loads on either
            // side.
            if (combinationType != CombinationType.UlsAndSls && ((_scenario.HeadWall.FrontSideProperties.BoussinesqLoads.Count > 0) || (_scenario.HeadWall.BackSideProperties.BoussinesqLoads.Count > 0)))
            {
                bouss = 112;
            }
            else
            {
                bouss = 74;
            }

            // Pads each x side by a tenth of the width. A range of -7..7 has width 14 and becomes
            // -8.4..8.4.
            this._xMin -= DrawingLength / 10;
            this._xMax += DrawingLength / 10;

            // DrawingHeight divided by the canvas height gives z units per canvas unit, so this
            // adds bouss canvas units above the top. The bottom margin of 55 canvas units is then
            // scaled with the enlarged height. Example: z -20..5 on a canvas 500 high with bouss
            // 74 gives zMax 8.7, a height of 28.7, and zMin of about -23.16.
            this._zMax += DrawingHeight / this._container.Height * bouss;
            DrawingHeight = Math.Abs(_zMax - _zMin);
            this._zMin -= DrawingHeight / this._container.Height * 55;

            //Final check for ortho
            if (_scenario.DrawingOption.IsOrthonormal)
            {
                // For an orthonormal drawing, the larger of the two measured ranges is cut down to
                // the smaller one. Only _zMin or _xMin moves, so the top edge and the right edge
                // stay where they are.
                if (DrawingHeight > DrawingLength)
                {
                    _zMin = _zMax - DrawingLength;
                }
                else
                {
                    _xMin = _xMax - DrawingHeight;
                }
            }

            //soils of head wall
            DrawSoilLayers(_scenario.HeadWall, WallDisplayType.HeadWall, _scenario.HeadWall.FrontSideProperties, SideType.FrontSide, false);

            // Both soil sides are added before the wall, so the soil layer objects come before the
            // sheet pile and its loads in the object list.
            DrawSoilLayers(_scenario.HeadWall, WallDisplayType.HeadWall, _scenario.HeadWall.BackSideProperties, SideType.BackSide, false);

            //wall of left part 
            DrawWall(_scenario.HeadWall, WallDisplayType.HeadWall, combinationType, false);

            //draw left part anchor
            DrawAnchorage(false, DrawingAnchorMode.Left, combinationType);

            // Seismic conditions are added last, with drawAllWalls false like every other object
            // in this cut.
            DrawSeismicCondition(false);
        }

        public void DrawRightPartDrawingCut(double anchorResultLevel, CombinationType combinationType)
        {
            // Only the AnchorWall and HeadWallAndAnchorWall project types have a right part. Other
            // types return before the canvas is cleared, so the previous drawing stays on it.
            if (_scenario.ProjectType != DraleliaProjectType.AnchorWall &&
                _scenario.ProjectType != DraleliaProjectType.HeadWallAndAnchorWall)
            {
                return;
            }

            _container.Children.Clear();

            // Kept in a field for the second anchorage object that is drawn when the anchor wall's
            // EarthSupport is Fixed.
            _anchorResultLevel = anchorResultLevel;

            // isHeadWall false selects the anchor wall. For AnchorWall projects this also lowers
            // XMin to make room for the tie rod reaction, and may replace _zMax with the SLS top
            // level.
            GetScenarioDimensions(combinationType, false, false);

            // Same symmetric step, padding and orthonormal trim as the left cut. The only
            // difference is that the top margin depends on the anchor wall's Boussinesq loads.
            if (Math.Abs(_xMin) > Math.Abs(_xMax))
            {
                _xMax = Math.Abs(_xMin);
            }
            else
            {
                _xMin = -Math.Abs(_xMax);
            }

            double DrawingHeight = Math.Abs(_zMax - _zMin);
            double DrawingLength = Math.Abs(_xMax - _xMin);

            //Se réjouir des effets de bords
            int bouss = 0;
            if (combinationType != CombinationType.UlsAndSls && ((_scenario.AnchorWall.FrontSideProperties.BoussinesqLoads.Count > 0) || (_scenario.AnchorWall.BackSideProperties.BoussinesqLoads.Count > 0)))
            {
                bouss = 112;
            }
            else
            {
                bouss = 74;
            }

            this._xMin -= DrawingLength / 10;
            this._xMax += DrawingLength / 10;

            this._zMax += DrawingHeight / this._container.Height * bouss;
            DrawingHeight = Math.Abs(_zMax - _zMin);
            this._zMin -= DrawingHeight / this._container.Height * 55;

            //Final check for ortho
            if (_scenario.DrawingOption.IsOrthonormal)
            {
                if (DrawingHeight > DrawingLength)
                {
                    _zMin = _zMax - DrawingLength;
                }
                else
                {
                    _xMin = _xMax - DrawingHeight;
                }
            }

            //soils of right wall
            DrawSoilLayers(_scenario.AnchorWall, WallDisplayType.AnchorWall, _scenario.AnchorWall.FrontSideProperties, SideType.FrontSide, false);

            DrawSoilLayers(_scenario.AnchorWall, WallDisplayType.AnchorWall, _scenario.AnchorWall.BackSideProperties, SideType.BackSide, false);

            //wall of first part 
            DrawWall(_scenario.AnchorWall, WallDisplayType.AnchorWall, combinationType, false);

            //anchored blocks
            if (_scenario.ProjectType == DraleliaProjectType.AnchorWall)
            {
                // With Fixed earth support, two anchorage objects are added. The first comes from
                // the scenario's tie rod; the second comes from the CopyFrom result with
                // ZAnchorWall set to the anchor result level. The flag after drawAllWalls is true
                // for the first and false for the second; without Fixed support only one object is
                // added, with that flag false.
                if (_scenario.AnchorWall.EarthSupport == EarthSupportType.Fixed)
                {
                    // The last argument is false only for Sls, and true for Uls and UlsAndSls.
                    _drawingObjects.Add(new DrawingAnchorAnchorWall(_scenario, _scenario.AnchorTieRod, _zMin, _zMax, _xMin, _xMax, _container, UnitSystem, false, true, combinationType != CombinationType.Sls));

                    // ZAnchorWall is written on the object returned by CopyFrom, not on
                    // _scenario.AnchorTieRod itself.
                    IAnchorage rightAnchored = _scenario.AnchorTieRod.CopyFrom();
                    rightAnchored.ZAnchorWall = _anchorResultLevel;

                    _drawingObjects.Add(new DrawingAnchorAnchorWall(_scenario, rightAnchored, _zMin, _zMax, _xMin, _xMax, _container, UnitSystem, false, false, combinationType != CombinationType.Sls));
                }
                else
                {
                    _drawingObjects.Add(new DrawingAnchorAnchorWall(_scenario, _scenario.AnchorTieRod, _zMin, _zMax, _xMin, _xMax, _container, UnitSystem, false, false, combinationType != CombinationType.Sls));
                }
            }
            else if (_scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
            {
                // Same two-object pattern for the double wall project, using TieRods and
                // DrawingAnchorMode.Right.
                if (_scenario.AnchorWall.EarthSupport == EarthSupportType.Fixed)
                {
                    _drawingObjects.Add(new DrawingAnchorHeadWallAndAnchorWall(_scenario, _scenario.TieRods, _zMin, _zMax, _xMin, _xMax, _container, UnitSystem, false, true, DrawingAnchorMode.Right));

                    IAnchorage rightAnchored = _scenario.TieRods.CopyFrom();
                    rightAnchored.ZAnchorWall = _anchorResultLevel;

                    _drawingObjects.Add(new DrawingAnchorHeadWallAndAnchorWall(_scenario, rightAnchored, _zMin, _zMax, _xMin, _xMax, _container, UnitSystem, false, false, DrawingAnchorMode.Right));
                }
                else
                {
                    _drawingObjects.Add(new DrawingAnchorHeadWallAndAnchorWall(_scenario, _scenario.TieRods, _zMin, _zMax, _xMin, _xMax, _container, UnitSystem, false, false, DrawingAnchorMode.Right));
                }
            }
        }

        #endregion

        #region Full Drawing cut

        public void DrawFullDrawingCut()
        {
            // Bounds are computed for both combinations at once. isHeadWall is false only for
            // AnchorWall projects, which matches the single wall that GetScenarioDimensions reads
            // for each single-wall type.
            _container.Children.Clear();

            GetScenarioDimensions(CombinationType.UlsAndSls, true, _scenario.ProjectType != DraleliaProjectType.AnchorWall);

            // Measured before the margins; these same values drive the orthonormal check below.
            double DrawingHeight = Math.Abs(_zMax - _zMin);
            double DrawingLength = Math.Abs(_xMax - _xMin);

            //Ajout marge
            this._zMax += DrawingHeight / 5;
            // The margin is a fifth of the height above, and a tenth of the height below and of
            // the width on each side. Example: z -20..5 and x -8..8 become -22.5..10 and
            // -9.6..9.6.
            this._zMin -= DrawingHeight / 10;
            this._xMin -= DrawingLength / 10;
            this._xMax += DrawingLength / 10;

            // Trims the larger range to the smaller one while keeping the top and right edges, as
            // in the partial cuts.
            if (_scenario.DrawingOption.IsOrthonormal)
            {
                if (DrawingHeight > DrawingLength)
                {
                    _zMin = _zMax - DrawingLength;
                }
                else
                {
                    _xMin = _xMax - DrawingHeight;
                }
            }

            // An AnchorWall project draws only the anchor wall. The double wall project adds every
            // soil layer of both walls before either wall, so the walls and their loads follow all
            // the soil objects. Every other type draws the head wall.
            if (_scenario.ProjectType == DraleliaProjectType.AnchorWall)
            {
                //soils of left wall
                DrawSoilLayers(_scenario.AnchorWall, WallDisplayType.AnchorWall, _scenario.AnchorWall.FrontSideProperties, SideType.FrontSide, true);

                DrawSoilLayers(_scenario.AnchorWall, WallDisplayType.AnchorWall, _scenario.AnchorWall.BackSideProperties, SideType.BackSide, true);

                //first drawing cut
                DrawWall(_scenario.AnchorWall, WallDisplayType.AnchorWall, CombinationType.UlsAndSls, true);
            }
            else if (_scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
            {
                //soils of left wall
                DrawSoilLayers(_scenario.AnchorWall, WallDisplayType.AnchorWall, _scenario.AnchorWall.FrontSideProperties, SideType.FrontSide, true);

                DrawSoilLayers(_scenario.AnchorWall, WallDisplayType.AnchorWall, _scenario.AnchorWall.BackSideProperties, SideType.BackSide, true);

                //soils of right wall
                DrawSoilLayers(_scenario.HeadWall, WallDisplayType.HeadWall, _scenario.HeadWall.FrontSideProperties, SideType.FrontSide, true);

                DrawSoilLayers(_scenario.HeadWall, WallDisplayType.HeadWall, _scenario.HeadWall.BackSideProperties, SideType.BackSide, true);

                //first drawing cut
                DrawWall(_scenario.AnchorWall, WallDisplayType.AnchorWall, CombinationType.UlsAndSls, true);

                //second drawing cut
                DrawWall(_scenario.HeadWall, WallDisplayType.HeadWall, CombinationType.UlsAndSls, true);
            }
            else
            {
                //soils of left wall
                DrawSoilLayers(_scenario.HeadWall, WallDisplayType.HeadWall, _scenario.HeadWall.FrontSideProperties, SideType.FrontSide, true);

                DrawSoilLayers(_scenario.HeadWall, WallDisplayType.HeadWall, _scenario.HeadWall.BackSideProperties, SideType.BackSide, true);

                //first drawing cut
                DrawWall(_scenario.HeadWall, WallDisplayType.HeadWall, CombinationType.UlsAndSls, true);
            }

            // The anchorage is drawn in Full mode with Uls, so for AnchorWall projects its ULS
            // flag is true.
            DrawAnchorage(true, DrawingAnchorMode.Full, CombinationType.Uls);

            DrawSeismicCondition(true);
        }

        #endregion

        #region Drawing Sub function
        /// <summary>
        /// Ajoute l'objet de dessin des bouchons sismiques
        /// </summary>
        /// <param name="drawAllWalls">Draw the full parement</param>
        void DrawSeismicCondition(bool drawAllWalls)
        {
            // The seismic object gets the current bounds. Of the two partial cuts, only
            // DrawLeftPartDrawingCut calls this method.
            this._drawingObjects.Add(new DrawingSeismicConditions(
                this._scenario,
                _scenario.SeismicConditions,
                this._zMin,
                this._zMax,
                this._xMin,
                this._xMax,
                this._container,
                this.UnitSystem,
                drawAllWalls));
        }

        /// <summary>
        /// Adds one anchorage object chosen by project type; project types not listed add nothing.
        /// anchorMode is used only for HeadWallAndAnchorWall, and combinationType only for
        /// AnchorWall.
        /// </summary>
        void DrawAnchorage(bool drawAllWalls, DrawingAnchorMode anchorMode, CombinationType combinationType)
        {
            if (_scenario.ProjectType == DraleliaProjectType.AnchoredWall)
            {
                //input the shape of the upland anchor and its position in the SheetPile0 coordinates
                this._drawingObjects.Add(new DrawingAnchor(
                     this._scenario,
                     _scenario.Anchor,
                     this._zMin,
                     this._zMax,
                     this._xMin,
                     this._xMax,
                      this._container,
                     this.UnitSystem,
                     drawAllWalls));
            }
            //draw strutting
            else if (_scenario.ProjectType == DraleliaProjectType.ProppedWall)
            {
                //input the shape of the strut and its position in the SheetPile0 coordinates
                this._drawingObjects.Add(new DrawingStrut(
                     this._scenario,
                     _scenario.Strut,
                     this._zMin,
                     this._zMax,
                     this._xMin,
                     this._xMax,
                      this._container,
                     this.UnitSystem,
                     drawAllWalls));
            }
            //draw AnchorWall
            else if (_scenario.ProjectType == DraleliaProjectType.AnchorWall)
            {
                // The ULS flag is true unless combinationType is Sls. The last argument is always
                // true here, whereas the Fixed branch in DrawRightPartDrawingCut passes both
                // values.
                this._drawingObjects.Add(
                    new DrawingAnchorAnchorWall(_scenario,
                        _scenario.AnchorTieRod,
                        _zMin, _zMax, _xMin, _xMax,
                        _container,
                        UnitSystem,
                        drawAllWalls,
                        combinationType != CombinationType.Sls,
                        true));
            }
            else if (_scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
            {
                // Passes false together with the given mode, so the full cut draws the tie rods in
                // Full mode and the left cut draws them in Left mode.
                this._drawingObjects.Add(new DrawingAnchorHeadWallAndAnchorWall(_scenario,
                    _scenario.TieRods,
                    _zMin, _zMax, _xMin, _xMax,
                    _container,
                    UnitSystem,
                    drawAllWalls,
                    false,
                    anchorMode));
            }
        }

        /// <summary>
        /// Adds the sheet pile, then the ground levels, the wave description (head wall only),
        /// Caquot, Boussinesq, distributed, linear and hydraulic objects. GetDrawingObjects
        /// enumerates them in this same order.
        /// </summary>
        void DrawWall(IWall wall, WallDisplayType wallDisplayType, CombinationType combinationType, bool drawAllWalls)
        {
            // The sheet pile always receives both the ULS and the SLS toe of this wall, whatever
            // the combination; combinationType is passed to it separately.
            this._drawingObjects.Add(
                new DrawingSheetPile(_scenario,
                                      wall,
                                      wallDisplayType,
                                      combinationType,
                                      ZBottom(wallDisplayType, CombinationType.Uls),
                                      ZBottom(wallDisplayType, CombinationType.Sls),
                                      _zAnchorWallTopSls,
                                      _zMin,
                                      _zMax,
                                      _xMin,
                                      _xMax,
                                      _container,
                                      UnitSystem,
                                      drawAllWalls));

            DrawNGL(wall, wallDisplayType, wall.FrontSideProperties, SideType.FrontSide, drawAllWalls);
            DrawNGL(wall, wallDisplayType, wall.BackSideProperties, SideType.BackSide, drawAllWalls);

            //check it's wave
            if (wallDisplayType == WallDisplayType.HeadWall)
            {
                // Added for every head wall drawing. This method does not check
                // WaveLoads.IsActive, although GetWallDimension does.
                DrawWaveDescription(drawAllWalls);
            }

            DrawCaquot(wall, wallDisplayType, wall.FrontSideProperties, SideType.FrontSide, drawAllWalls);
            DrawCaquot(wall, wallDisplayType, wall.BackSideProperties, SideType.BackSide, drawAllWalls);

            DrawBoussinesq(wall, wallDisplayType, wall.FrontSideProperties, SideType.FrontSide, drawAllWalls);
            DrawBoussinesq(wall, wallDisplayType, wall.BackSideProperties, SideType.BackSide, drawAllWalls);

            DrawDistributedLoads(wall, wallDisplayType, drawAllWalls);

            DrawLinearLoads(wall, wallDisplayType, drawAllWalls);

            DrawHydraulic(wall, wallDisplayType, wall.FrontSideProperties, SideType.FrontSide, drawAllWalls);
            DrawHydraulic(wall, wallDisplayType, wall.BackSideProperties, SideType.BackSide, drawAllWalls);
        }

        void DrawWaveDescription(bool drawAllWalls)
        {
            //point to drawing
            IWaveDescription waveDescription = _scenario.HeadWall.GetWaveDescription();

            _drawingObjects.Add(new DrawingWaveDescription(
                _scenario,
                waveDescription,
                _zMin,
                _zMax,
                _xMin,
                _xMax,
                _container,
                UnitSystem,
                drawAllWalls));
        }

        void DrawDistributedLoads(IWall wall, WallDisplayType wallDisplayType, bool drawAllWalls)
        {
            // A distributed load is skipped only when both of its levels, Z and Z2, lie below
            // _zMin.
            foreach (IDistributedLoads loads in wall.DistributedLoads)
            {
                //check under ngl
                if (_zMin <= loads.Z || _zMin <= loads.Z2)
                {
                    this._drawingObjects.Add(new DrawingDistributedLoads(
                        _scenario,
                        wall,
                        loads,
                        wallDisplayType,
                        _zMin,
                        _zMax,
                        _xMin,
                        _xMax,
                        _container,
                        UnitSystem,
                        drawAllWalls));
                }
            }
        }

        void DrawLinearLoads(IWall wall, WallDisplayType wallDisplayType, bool drawAllWalls)
        {
            // A linear load is kept when its level Z is at or above _zMin.
            foreach (ILinearLoads loads in wall.LinearLoads)
            {
                //check under ngl
                if (_zMin <= loads.Z)
                {
                    this._drawingObjects.Add(new DrawingLinearLoads(
                        _scenario,
                        wall,
                        loads,
                        wallDisplayType,
                        _zMin,
                        _zMax,
                        _xMin,
                        _xMax,
                        _container,
                        UnitSystem,
                        drawAllWalls));
                }
            }
        }

        /// <summary>
        /// Group boussinesq acording to their Z abd create the drawing for each
        /// </summary>
        /// <param name="wall">2 sheet pile or left sheet pile</param>
        void DrawBoussinesq(IWall wall, WallDisplayType wallDisplayType, ISideWallProperties sideWall, SideType sideType, bool drawAllWalls)
        {
            // The loads are copied into a new list, so sorting does not reorder the side's own
            // collection.
            List<IBoussinesqLoads> boussinesqs = new List<IBoussinesqLoads>(sideWall.BoussinesqLoads);

            // Sorts by Z from highest to lowest, which puts loads at the same level next to each
            // other.
            boussinesqs.Sort((x, y) => y.Z.CompareTo(x.Z));

            for (int i = 0; i < boussinesqs.Count; i++)
            {
                //if boussinesq level is under ngl
                if (_zMin <= boussinesqs[i].Z)
                {
                    double currentZ = boussinesqs[i].Z;

                    // Collects every load at exactly this level. The group always contains the
                    // current load, because a NaN level has already failed the check above.
                    List<IBoussinesqLoads> sameHeightBoussinesq = boussinesqs.FindAll(x => x.Z == currentZ);

                    if (sameHeightBoussinesq.Count > 0)
                    {
                        // A single load is drawn as it is, with its first-piece flag set to true.
                        // Several loads at one level go to FindNewBoussinesq, which splits them
                        // into strips.
                        if (sameHeightBoussinesq.Count == 1)
                        {
                            this._drawingObjects.Add(new DrawingBoussinesq(
                                _scenario,
                                wall,
                                sameHeightBoussinesq[0],
                                sideType,
                                wallDisplayType,
                                true,
                                _zMin,
                                _zMax,
                                _xMin,
                                _xMax,
                                _container,
                                UnitSystem,
                                drawAllWalls));
                        }
                        else
                        {
                            FindNewBoussinesq(sameHeightBoussinesq, wall, wallDisplayType, sideWall, sideType, drawAllWalls);
                        }
                        // Skips the rest of the group; the loop's own increment adds one more.
                        // Three loads at one level found at i = 0 give i = 2 here, and the loop
                        // then continues at 3.
                        i += sameHeightBoussinesq.Count - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Turns overlapping Boussinesq loads at one level into non-overlapping strips with summed
        /// intensity. It first collects every start A and end A + L as breakpoints in rising order.
        /// Each strip between two neighbouring breakpoints then gets the sum of Q over the loads
        /// that cover the strip's start.
        /// </summary>
        void FindNewBoussinesq(List<IBoussinesqLoads> sameHeightBoussinesq, IWall wall, WallDisplayType wallDisplayType, ISideWallProperties sideWall, SideType sideType, bool drawAllWalls)
        {
            double currentZ = sameHeightBoussinesq[0].Z;
            List<IBoussinesqLoads> theRest = null;

            List<double> stepPoints = new List<double>();

            // The first breakpoint is the smallest start A.
            stepPoints.Add(sameHeightBoussinesq.NoNaNMin(x => x.A));

            double currentStep = stepPoints[0];
            // find all possible combinations
            double bestStep = double.MaxValue;
            // Each pass takes the smallest start or end strictly above currentStep as the next
            // breakpoint, and the loop stops once no load starts or ends above it. Example: loads
            // with A 0, L 4, Q 10 and A 2, L 4, Q 5 give breakpoints 0, 2, 4 and 6.
            do
            {
                theRest = sameHeightBoussinesq.Where(x => x.A > currentStep || (x.A + x.L) > currentStep).ToList();

                if (theRest.Count > 0)
                {
                    bestStep = theRest.NoNaNMin(x =>
                    {
                        if (x.A > currentStep)
                        {
                            return x.A;
                        }
                        if (x.A + x.L > currentStep)
                        {
                            return x.A + x.L;
                        }
                        return double.MaxValue;
                    });

                    if (bestStep != double.MaxValue)
                    {
                        currentStep = bestStep;
                        stepPoints.Add(currentStep);
                    }
                }
            }
            while (bestStep != double.MaxValue && theRest.Count > 0);

            // create pieces
            for (int i = 0; i < stepPoints.Count; i++)
            {
                // n breakpoints make n - 1 strips; the last breakpoint only closes the strip
                // before it.
                if (i + 1 == stepPoints.Count)
                {
                    return;
                }
                // load
                double load = 0;
                // A load counts for a strip when it starts at or before the strip's start and ends
                // after it. With the breakpoints in the example above, the strips are 0..2 with Q
                // 10, 2..4 with Q 15 and 4..6 with Q 5.
                foreach (IBoussinesqLoads sameHeight in sameHeightBoussinesq)
                {
                    if (sameHeight.A <= stepPoints[i] && (sameHeight.A + sameHeight.L) > stepPoints[i])
                    {
                        load += sameHeight.Q;
                    }
                }

                // A new BoussinesqLoads built only for drawing; it is not added to the scenario.
                IBoussinesqLoads loads = new BoussinesqLoads
                {
                    Z = currentZ,
                    Q = load,
                    A = stepPoints[i],
                    L = stepPoints[i + 1] - stepPoints[i]
                };

                // Only the first strip passes true for the flag that DrawBoussinesq also sets to
                // true for a single load.
                this._drawingObjects.Add(new DrawingBoussinesq(
                    _scenario,
                    wall,
                    loads,
                    sideType,
                    wallDisplayType,
                    i == 0,
                    _zMin,
                    _zMax,
                    _xMin,
                    _xMax,
                    _container,
                    UnitSystem,
                    drawAllWalls));
            }
        }

        /// <summary>
        /// The Caquot load is drawn only when its level is not below _zMin.
        /// </summary>
        void DrawCaquot(IWall wall, WallDisplayType wallDisplayType, ISideWallProperties sideWall, SideType sideType, bool drawAllWalls)
        {
            //check if higher than ngl
            if (_zMin <= sideWall.CaquotLoads.Z)
            {
                this._drawingObjects.Add(new DrawingCaquot(
                    _scenario,
                    wall,
                    sideWall.CaquotLoads,
                    sideType,
                    wallDisplayType,
                    _zMin,
                    _zMax,
                    _xMin,
                    _xMax,
                    _container,
                    UnitSystem,
                    drawAllWalls));
            }
        }

        void DrawHydraulic(IWall wall, WallDisplayType wallDisplayType, ISideWallProperties sideWall, SideType sideType, bool drawAllWalls)
        {
            //check for it
            if (_zMin > sideWall.HydraulicCondition.Zw && sideWall.HydraulicCondition.Condition == HydraulicConditionType.Phreatic)
            {
                return;
            }
            if (sideWall.HydraulicCondition.Condition == HydraulicConditionType.HydrogeologicalCondition && (sideWall.HydraulicCondition.Pressures.Count == 0 || (_zMin > sideWall.HydraulicCondition.Pressures.Min(x => x.Z))))
            {
                return;
            }

            this._drawingObjects.Add(new DrawingHydraulic(
                _scenario,
                wall,
                sideWall.HydraulicCondition,
                sideType,
                wallDisplayType,
                _zMin,
                _zMax,
                _xMin,
                _xMax,
                _container,
                UnitSystem,
                drawAllWalls));
        }

        /// <summary>
        /// Draws each soil layer of one side from its top down to the top of the next lower layer;
        /// the lowest layer goes down to _zMin.
        /// </summary>
        void DrawSoilLayers(IWall wall, WallDisplayType wallDisplayType, ISideWallProperties sideWall, SideType sideType, bool drawAllWalls)
        {
            //sort soils layers
            List<ISoilLayer> layers = new List<ISoilLayer>(sideWall.Soil.SoilLayers);

            // Sorting by ZTop in descending order makes layers[i + 1] the next layer below.
            layers.Sort((x, y) => y.ZTop.CompareTo(x.ZTop));

            for (int i = 0; i < layers.Count; i++)
            {
                //check layer under Ngl
                if (_zMin <= layers[i].ZTop)
                {
                    // Example: tops of 5, 0 and -8 with _zMin -20 give the bands 5..0, 0..-8 and
                    // -8..-20.
                    double zLayerBottom = ((i + 1) < layers.Count) ? layers[i + 1].ZTop : _zMin;

                    DrawingSoilLayer drawingSoilLayer = new DrawingSoilLayer(
                        _scenario,
                        wall,
                        sideWall.Soil,
                        layers[i],
                        sideType,
                        wallDisplayType,
                        zLayerBottom,
                        _zMin,
                        _zMax,
                        _xMin,
                        _xMax,
                        _container,
                        UnitSystem,
                        drawAllWalls);

                    // Each layer object is also stored in the list for its wall and side. Layers
                    // of any other display type go only into _drawingObjects.
                    if (wallDisplayType == WallDisplayType.HeadWall)
                    {
                        if (sideType == SideType.BackSide)
                        {
                            this.HeadWallBackSoilLayers.Add(drawingSoilLayer);
                        }
                        else
                        {
                            this.HeadWallFrontSoilLayers.Add(drawingSoilLayer);
                        }
                    }
                    else if (wallDisplayType == WallDisplayType.AnchorWall)
                    {
                        if (sideType == SideType.FrontSide)
                        {
                            this.AnchorWallFrontSoilLayers.Add(drawingSoilLayer);
                        }
                        else
                        {
                            this.AnchorWallBackSoilLayers.Add(drawingSoilLayer);
                        }
                    }

                    this._drawingObjects.Add(drawingSoilLayer);
                }
            }
        }

        /// <summary>
        /// Only left side NGL can be negative
        /// </summary>
        void DrawNGL(IWall wall, WallDisplayType wallDisplayType, ISideWallProperties sideWall, SideType sideType, bool drawAllWalls)
        {
            // One ground level object per side is added, with no check against the bounds.
            this._drawingObjects.Add(new DrawingNaturalGroundLevel(
                   _scenario,
                   wall,
                   sideWall.Soil.GroundLevel,
                   sideType,
                   wallDisplayType,
                   _zMin,
                   _zMax,
                   _xMin,
                   _xMax,
                   _container,
                   UnitSystem,
                   drawAllWalls));
        }

        #endregion

        /// <summary>
        /// Return the z and X length values for the combination type for the wall chosen
        /// </summary>
        private void GetScenarioDimensions(CombinationType combinationType, bool drawAllWalls, bool isHeadWall)
        {
            // Sets the four bounds for the wall selected by project type and isHeadWall.
            // AnchorWall projects only have bounds for the anchor wall, and the other single-wall
            // types only for the head wall; a call asking for the other wall returns with the
            // bounds unchanged.
            if (_scenario.ProjectType == DraleliaProjectType.AnchorWall)
            {
                //right part
                if (isHeadWall)
                {
                    return;
                }
                // The out parameters write straight into the bound fields.
                GetWallDimension(_scenario.AnchorWall, WallDisplayType.AnchorWall, combinationType, out _zMin, out _zMax, out _xMin, out _xMax, drawAllWalls);

                //SLS drawing, viewing the top of the sheet pile, Borum method 1
                if (!double.IsNaN(_zAnchorWallTopSls))
                {
                    // For AnchorWall projects, a known SLS top level replaces _zMax for every
                    // combination.
                    _zMax = _zAnchorWallTopSls;
                }

                //include the heigth of the anchor
                double xAnchorMin = _scenario.AnchorTieRod.ReactionUlsAxialPerUnitLength / _scenario.DrawingOption.LoadsWallRatio;
                XMin = Utils.NoNaNMin(XMin, -xAnchorMin);

                if (drawAllWalls)
                {
                    //coef directeur
                    _zMin = Utils.NoNaNMin(_zMin, _scenario.AnchorTieRod.ZAnchorWall);
                    // coef is the z range per unit of x range. _zMin then goes down to ZAnchorWall
                    // minus coef times xAnchorMin times the sine of Beta, with Beta converted by
                    // ToRadians. Example: a z range of 20 over an x range of 10 gives coef 2; with
                    // xAnchorMin 3 and a sine of 0.5, the bound is 3 below ZAnchorWall.
                    double coef = (_zMax - _zMin) / (XMax - XMin);
                    _zMin = Utils.NoNaNMin(_zMin, _scenario.AnchorTieRod.ZAnchorWall - (coef * xAnchorMin * Math.Sin(_scenario.AnchorTieRod.Beta.ToRadians())));
                }
            }
            else if (_scenario.ProjectType == DraleliaProjectType.AnchoredWall)
            {
                //ne regarder que le mur avant
                if (!isHeadWall)
                {
                    return;
                }
                GetWallDimension(_scenario.HeadWall, WallDisplayType.HeadWall, combinationType, out _zMin, out _zMax, out _xMin, out _xMax, drawAllWalls);

                //ajout du bal d'encastrement
                _xMax = Utils.NoNaNMax(_xMax, _scenario.Anchor.LEmbedded + _scenario.Anchor.LFree);

                //include the heigth of the anchor
                if (drawAllWalls)
                {
                    //coef directeur
                    _zMin = Utils.NoNaNMin(_zMin, _scenario.Anchor.ZHeadWall);
                    // Same slope rule as for the anchor wall, but using the anchor length.
                    // Example: coef 2, a length of 5 and a sine of 0.5 put _zMin 5 below
                    // ZHeadWall.
                    double coef = (_zMax - _zMin) / (_xMax - _xMin);
                    _zMin = Utils.NoNaNMin(_zMin, _scenario.Anchor.ZHeadWall - (coef * (_scenario.Anchor.LEmbedded + _scenario.Anchor.LFree) * Math.Sin(_scenario.Anchor.Beta.ToRadians())));
                }
            }
            else if (_scenario.ProjectType != DraleliaProjectType.HeadWallAndAnchorWall)
            {
                //ne regarder que le mur avant
                if (!isHeadWall)
                {
                    return;
                }
                // ProppedWall and any other single-wall type use the head wall alone.
                GetWallDimension(_scenario.HeadWall, WallDisplayType.HeadWall, combinationType, out _zMin, out _zMax, out _xMin, out _xMax, drawAllWalls);
            }
            //double wall mode
            else
            {
                //get scenario global dimensions
                if (drawAllWalls)
                {
                    // Full double wall drawing: the z bounds cover both walls, and x runs from the
                    // head wall's xMin to the anchor wall's xMax shifted by DistanceBetweenWalls.
                    double zMin1, zMax1, xMin1, xMax1;
                    GetWallDimension(_scenario.HeadWall, WallDisplayType.HeadWall, combinationType, out zMin1, out zMax1, out xMin1, out xMax1, drawAllWalls);

                    double zMin2, zMax2, xMin2, xMax2;
                    GetWallDimension(_scenario.AnchorWall, WallDisplayType.AnchorWall, combinationType, out zMin2, out zMax2, out xMin2, out xMax2, drawAllWalls);

                    _zMin = Utils.NoNaNMin(zMin1, zMin2);
                    _zMax = Utils.NoNaNMax(zMax1, zMax2);
                    _xMin = xMin1;
                    _xMax = _scenario.DistanceBetweenWalls + xMax2;
                }
                else
                {
                    if (isHeadWall)
                    {
                        GetWallDimension(_scenario.HeadWall, WallDisplayType.HeadWall, combinationType, out _zMin, out _zMax, out _xMin, out _xMax, drawAllWalls);
                    }
                    else
                    {
                        GetWallDimension(_scenario.AnchorWall, WallDisplayType.AnchorWall, combinationType, out _zMin, out _zMax, out _xMin, out _xMax, drawAllWalls);

                        //SLS drawing, viewing the top of the sheet pile, Borum method 1
                        if (_scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7 && combinationType == CombinationType.Sls)
                        {
                            if (!double.IsNaN(_zAnchorWallTopSls))
                            {
                                _zMax = _zAnchorWallTopSls;
                            }
                        }
                    }
                }
                // Returns before the symmetric step, so double wall bounds keep their own x range;
                // the partial cuts make the range symmetric themselves.
                return;
            }

            // Example: xMin -2 and xMax 5 give -5..5, while xMin -6 and xMax 5 give -6..6.
            if (Math.Abs(_xMin) > Math.Abs(_xMax))
            {
                _xMax = Math.Abs(_xMin);
            }
            else
            {
                _xMin = -Math.Abs(_xMax);
            }
        }

        /// <summary>
        /// Get minimum and maximum Z and X if front and back side of wall
        /// </summary>
        private void GetWallDimension(IWall wall, WallDisplayType type, CombinationType combinationtype, out double zMin, out double zMax, out double xMin, out double xMax, bool drawAllWalls)
        {
            // Starts from a default band of plus and minus DefaultWallX around x = 0.
            xMin = -DrawingUtils.DefaultWallX;
            xMax = DrawingUtils.DefaultWallX;

            zMax = wall.Geometry.ZTopSheetPile;
            // Without a toe level, or with a toe equal to the top, zMin is the top offset by
            // DefaultWallMinZ. ZBottom is evaluated up to three times with the same arguments.
            if (ZBottom(type, combinationtype) == zMax || double.IsNaN(ZBottom(type, combinationtype)))
            {
                zMin = zMax + DrawingUtils.DefaultWallMinZ;
            }
            else
            {
                zMin = ZBottom(type, combinationtype);
            }

            //dimensions of walls
            double zMaxSoil = Utils.NoNaNMax(wall.FrontSideProperties.Soil.GroundLevel.Z0, wall.BackSideProperties.Soil.GroundLevel.Z0);
            
            
            // zMaxSoil is the higher of the two ground levels Z0 and zMinSoil the lower.
            double zMinSoil = Utils.NoNaNMin(wall.FrontSideProperties.Soil.GroundLevel.Z0, wall.BackSideProperties.Soil.GroundLevel.Z0);


            // An inclined back ground adds its level Z1 and stretches xMax to its extent B. A berm
            // in front adds its level Z1 and stretches xMin to minus its width B.
            if (wall.BackSideProperties.Soil.GroundLevel.Type == NGLType.Inclined)
            {
                zMaxSoil = Utils.NoNaNMax(zMaxSoil, wall.BackSideProperties.Soil.GroundLevel.Z1);
                xMax = Utils.NoNaNMax(xMax, wall.BackSideProperties.Soil.GroundLevel.B);

            }
            if (wall.FrontSideProperties.Soil.GroundLevel.Type == NGLType.Berm)
            {
                xMin = Utils.NoNaNMin(xMin, -wall.FrontSideProperties.Soil.GroundLevel.B);
                zMinSoil = Utils.NoNaNMin(zMinSoil, wall.FrontSideProperties.Soil.GroundLevel.Z1);
            }

            // Levels above the wall top raise zMax only when drawAllWalls is true, here and in the
            // blocks below, while zMin and the x extents always count.
            if(drawAllWalls)
            {
                zMax = Utils.NoNaNMax(zMax, zMaxSoil);
            }
            zMin = Utils.NoNaNMin(zMin, zMinSoil);

            //dimensions of hydraulic
            if (wall.FrontSideProperties.HydraulicCondition.Condition == HydraulicConditionType.Phreatic)
            {
                if (drawAllWalls)
                {
                    zMax = Utils.NoNaNMax(zMax, wall.FrontSideProperties.HydraulicCondition.Zw);
                }
            }
            else if (wall.FrontSideProperties.HydraulicCondition.Pressures.Count > 0)
            {
                if (drawAllWalls)
                {
                    zMax = Utils.NoNaNMax(zMax, wall.FrontSideProperties.HydraulicCondition.Pressures.NoNaNMax(x => x.Z));
                }
                // Front pressures reach left by the largest U divided by LoadsHydraulicRatio; back
                // pressures reach right by the same measure.
                xMin = Utils.NoNaNMin(xMin, -wall.FrontSideProperties.HydraulicCondition.Pressures.NoNaNMax(x => x.U / _scenario.DrawingOption.LoadsHydraulicRatio));
            }

            if (wall.BackSideProperties.HydraulicCondition.Condition == HydraulicConditionType.Phreatic)
            {
                if (drawAllWalls)
                {
                    zMax = Utils.NoNaNMax(zMax, wall.BackSideProperties.HydraulicCondition.Zw);
                }
            }
            else if (wall.BackSideProperties.HydraulicCondition.Pressures.Count > 0)
            {
                if (drawAllWalls)
                {
                    zMax = Utils.NoNaNMax(zMax, wall.BackSideProperties.HydraulicCondition.Pressures.NoNaNMax(x => x.Z));
                }
                xMax = Utils.NoNaNMax(xMax, wall.BackSideProperties.HydraulicCondition.Pressures.NoNaNMax(x => x.U / _scenario.DrawingOption.LoadsHydraulicRatio));
            }

            //dimensions of caquot
            if (drawAllWalls)
            {
                // A Caquot load is drawn as a height of Q divided by LoadsSoilRatio above its
                // level; it counts only in full drawings.
                zMax = Utils.NoNaNMax(zMax, wall.FrontSideProperties.CaquotLoads.Z + (wall.FrontSideProperties.CaquotLoads.Q / _scenario.DrawingOption.LoadsSoilRatio));
                zMax = Utils.NoNaNMax(zMax, wall.BackSideProperties.CaquotLoads.Z + (wall.BackSideProperties.CaquotLoads.Q / _scenario.DrawingOption.LoadsSoilRatio));
            }

            //dimensions of boussinesq
            if (wall.FrontSideProperties.BoussinesqLoads.Count > 0)
            {
                if (drawAllWalls)
                {
                    zMax = Utils.NoNaNMax(zMax, wall.FrontSideProperties.BoussinesqLoads.NoNaNMax(x => x.Z + (x.Q / _scenario.DrawingOption.LoadsSoilRatio)));
                }
                // Front Boussinesq loads reach left to -(A + L), and back loads reach right to A +
                // L.
                xMin = Utils.NoNaNMin(xMin, wall.FrontSideProperties.BoussinesqLoads.NoNaNMin(x => -x.L - x.A));
            }
            if (wall.BackSideProperties.BoussinesqLoads.Count > 0)
            {
                if (drawAllWalls)
                {
                    zMax = Utils.NoNaNMax(zMax, wall.BackSideProperties.BoussinesqLoads.NoNaNMax(x => x.Z + (x.Q / _scenario.DrawingOption.LoadsSoilRatio)));

                }
                xMax = Utils.NoNaNMax(xMax, wall.BackSideProperties.BoussinesqLoads.NoNaNMax(x => x.L + x.A));
            }

            //dimensions of linear loads
            if (wall.LinearLoads.Count > 0)
            {
                // Linear and distributed loads stretch x by their absolute force or intensity
                // divided by LoadsWallRatio, so all of these values are non-negative.
                xMin = Utils.NoNaNMin(xMin, wall.LinearLoads.NoNaNMin(x => Math.Abs(x.F) / _scenario.DrawingOption.LoadsWallRatio));
                xMax = Utils.NoNaNMax(xMax, wall.LinearLoads.NoNaNMax(x => Math.Abs(x.F) / _scenario.DrawingOption.LoadsWallRatio));
            }
            //dimensions of distributed loads
            if (wall.DistributedLoads.Count > 0)
            {
                xMin = Utils.NoNaNMin(xMin, wall.DistributedLoads.NoNaNMin(x => Utils.NoNaNMin(Math.Abs(x.Q1) / _scenario.DrawingOption.LoadsWallRatio, Math.Abs(x.Q2) / _scenario.DrawingOption.LoadsWallRatio)));
                xMax = Utils.NoNaNMax(xMax, wall.DistributedLoads.NoNaNMax(x => Utils.NoNaNMax(Math.Abs(x.Q1) / _scenario.DrawingOption.LoadsWallRatio, Math.Abs(x.Q2) / _scenario.DrawingOption.LoadsWallRatio)));
            }

            //dimensions of wave description
            if (this._scenario.HeadWall.WaveLoads.IsActive)
            {
                //point to drawing
                IWaveDescription waveDescription = this._scenario.HeadWall.GetWaveDescription();
                //null pressure from zero to inf point
                if (!double.IsInfinity(waveDescription.FrontNullPresureLevel))
                {
                    //X = 0 is in Z max
                    if (drawAllWalls)
                    {
                        zMax = Utils.NoNaNMax(zMax, waveDescription.FrontNullPresureLevel);
                    }
                }

                //min Z
                if (!double.IsInfinity(waveDescription.P1Level))
                {
                    // Finite wave pressure levels lower zMin. The wave description is always taken
                    // from the head wall, even when this call is measuring the anchor wall.
                    zMin = Utils.NoNaNMin(zMin, waveDescription.P1Level);
                }

                if (!double.IsInfinity(waveDescription.P2Level))
                {
                    zMin = Utils.NoNaNMin(zMin, waveDescription.P2Level);
                }

                if (!double.IsInfinity(waveDescription.P3Level))
                {
                    zMin = Utils.NoNaNMin(zMin, waveDescription.P3Level);
                }

                //min X of the drawing
                if (!double.IsInfinity(waveDescription.P1))
                {
                    // Finite, non-negative P1 and P2 values, divided by LoadsHydraulicRatio, are
                    // compared with xMin.
                    if (waveDescription.P1 >= 0)
                        xMin = Utils.NoNaNMin(xMin, waveDescription.P1 / _scenario.DrawingOption.LoadsHydraulicRatio);
                }

                if (!double.IsInfinity(waveDescription.P2))
                {
                    if (waveDescription.P2 >= 0)
                        xMin = Utils.NoNaNMin(xMin, waveDescription.P2 / _scenario.DrawingOption.LoadsHydraulicRatio);
                }
                //in left direction
                if (!double.IsInfinity(waveDescription.P3))
                {
                    if (waveDescription.P3 >= 0)
                        xMax = Utils.NoNaNMin(xMax, waveDescription.P3 / _scenario.DrawingOption.LoadsHydraulicRatio);
                }
            }
            
            // Zstep is half the height between the back and front ground levels. For the full
            // drawing, zMax is rounded up to the front ground level plus a whole number of steps.
            // Example: front 0 and back 4 give Zstep 2, and a zMax of 5 gives ceil(2.5) = 3 steps,
            // so zMax becomes 6.
            double Zstep = (wall.BackSideProperties.Soil.GroundLevel.Z0 - wall.FrontSideProperties.Soil.GroundLevel.Z0) / 2;// soil width is the dimension of an intervall
            
            // Equal ground levels give a Zstep of 0, which skips the rounding and the division by
            // zero.
            if (Zstep != 0)
            {
                double ZStepNumber = Math.Ceiling((zMax - wall.FrontSideProperties.Soil.GroundLevel.Z0) / Zstep);

                if (drawAllWalls)
                {
                    zMax = Utils.NoNaNMax(zMax, wall.FrontSideProperties.Soil.GroundLevel.Z0 + Zstep * ZStepNumber);
                }
            }
            
        }

        #endregion
    }

}
