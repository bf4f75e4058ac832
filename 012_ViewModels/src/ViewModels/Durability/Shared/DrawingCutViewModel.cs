using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared;
using Business.Shared.Interface;
using Common.Configuration;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Utils;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using ViewModels.Shared;
using ViewModels.ViewModels.Shared;
using DataValueEval = Common.Enums.DataValueType;

namespace ViewModels.ViewModels.Durability.Shared
{
    #region DrawingCutViewModel
    /// <summary>
    ///   Durability drawing cut view model.
    /// </summary>
    /// <seealso cref="T:ViewModels.ViewModels.Durability.Shared.IDrawingCutViewModel" />
    public class DrawingCutViewModel : HandleConversionViewModel<IDurabilityScenario>, IDrawingCutViewModel
    {
        #region Fields

        /// <summary>
        /// Le fournisseur de calcul.
        /// </summary>
        private IDurabilityCalculationProvider _calculationProvider;

        /// <summary>
        ///     The selected drawing cut type index
        /// </summary>
        private int _selectedDrawingCutTypeIndex;

        /// <summary>
        /// Les types disponibles EC3.
        /// </summary>
        private List<DisplayDrawingCutType> _displayDrawingCutTypesEC35 = new()
        {
            DisplayDrawingCutType.MEd,
            DisplayDrawingCutType.VEd,
            DisplayDrawingCutType.NEd,
        };

        /// <summary>
        /// Les types disponibles ASD.
        /// </summary>
        private List<DisplayDrawingCutType> _displayDrawingCutTypesASD = new()
        {
            DisplayDrawingCutType.M,
            DisplayDrawingCutType.N,
        };

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DrawingCutViewModel" /> class.
        /// </summary>
        public DrawingCutViewModel() : base(null, RegisterToken.All)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DrawingCutViewModel" /> class.
        /// </summary>
        [InjectionConstructor]
        public DrawingCutViewModel(IDurabilityCalculationProvider calculationProvider,IMessenger messenger) : base(messenger, RegisterToken.None)
        {
            _calculationProvider = calculationProvider;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Obtient ou définit un booléen si la méthode de calcul est EC3.
        /// </summary>
        /// <value> <c>true</c> si méthode de calcul est EC3; Sinon, <c>false</c>. </value>
        public bool IsCalculationMethodEC3
        {
            // Reads the current scenario on every get, so it is raised again in Update after each
            // redraw; picks between the EC35 and ASD cut type lists.
            get { return _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3; }
        }

        /// <summary>
        /// Obtient ou définit les charges.
        /// </summary>
        /// <value> Les charges. </value>
        private List<ILoads> _loads
        {
            get { return _wall.Loads; }
        }

        /// <summary>
        /// Obtient ou définit les ancrages.
        /// </summary>
        /// <value> Les ancrages. </value>
        private List<IAnchorage> _anchors
        {
            get { return _scenarioManager.CurrentScenario.Anchors; }
        }

        /// <summary>
        /// Obtient ou définit les corrosions.
        /// </summary>
        /// <value> Les corrosions. </value>
        private ICorrosionRates _corrosion
        {
            get { return _wall.CorrosionRates; }
        }

        /// <summary>
        /// Obtient ou définit z haut.
        /// </summary>
        /// <value> z haut. </value>
        private double _zTop => _wall.Geometry.ZTopSheetPile;

        /// <summary>
        /// Obtient ou définit z haut.
        /// </summary>
        /// <value> z haut. </value>
        public double ZTop
        {
            get
            {
                // A NaN top (wall geometry not entered) falls back to 1 so the chart axis always
                // has a finite upper bound.
                if (!double.IsNaN(_zTop))
                {
                    return _zTop;
                }
                return 1;
            }

        }

        /// <summary>
        /// Obtient ou définit z bottom.
        /// </summary>
        /// <value> z bottom. </value>
        public double ZBottom { get; set; }

        #region Chart

        /// <summary>
        /// Obtient la propriété centerline.
        /// </summary>
        /// <value> La propriété centerline. </value>
        public ChartControl.Data.Series CenterLine { get; private set; }

        /// <summary>
        /// Obtient les charges.
        /// </summary>
        /// <value> Les charges. </value>
        public ChartControl.Data.Series Loads { get; private set; }

        /// <summary>
        /// Obtient les ancrages.
        /// </summary>
        /// <value> Les ancrages. </value>
        public ChartControl.Data.Series Anchors { get; private set; }

        /// <summary>
        /// Obtient les arrieres des corrosions.
        /// </summary>
        /// <value> Les arrieres des corrosions. </value>
        public ChartControl.Data.Series CorrosionsBack { get; private set; }

        /// <summary>
        /// Obtient les fronts des corrosions.
        /// </summary>
        /// <value> Les fronts des corrosions. </value>
        public ChartControl.Data.Series CorrosionsFront { get; private set; }

        /// <summary>
        /// Obtient les fronts des protections.
        /// </summary>
        /// <value> Les fronts des protections. </value>
        public ChartControl.Data.Series ProtectionsFront { get; private set; }

        /// <summary>
        /// Obtient les arrieres des protections.
        /// </summary>
        /// <value> Les arrieres des protections. </value>
        public ChartControl.Data.Series ProtectionsBack { get; private set; }
        /// <summary>
        /// Obtient les fronts des niveaux d'eau.
        /// </summary>
        /// <value> Les fronts des niveaux d'eau. </value>
        public ChartControl.Data.Series WaterLevelFront { get; private set; }

        /// <summary>
        /// Obtient les arrieres des niveaux d'eau.
        /// </summary>
        public ChartControl.Data.Series WaterLevelBack { get; private set; }
        /// <summary>
        ///     Gets or sets the name of the selected drawing cut.
        /// </summary>
        /// <value>
        ///     The name of the selected drawing cut.
        /// </value>
        public string SelectedDrawingCutTypeName
        {
            get
            {
                var to = _selectedDrawingCutType;
                return to?.ToString();
            }

        }

        /// <summary>
        ///     Gets or sets the selected drawing cut type.
        /// </summary>
        /// <value>
        ///     The selected drawing cut type.
        /// </value>
        private DisplayDrawingCutType? _selectedDrawingCutType
        {
            get
            {
                // Guards an empty list and an index outside the list, e.g. an index kept from the
                // longer EC35 list (3 entries) that exceeds the ASD list (2 entries).
                if (DisplayDrawingCutTypes != null && DisplayDrawingCutTypes.Count > 0 && SelectedDrawingCutTypeIndex >= 0 && _selectedDrawingCutTypeIndex < DisplayDrawingCutTypes.Count)
                {
                    return DisplayDrawingCutTypes[_selectedDrawingCutTypeIndex];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        ///     Gets or sets the index of the selected drawing cut type.
        /// </summary>
        /// <value>
        ///     The index of the selected drawing cut type.
        /// </value>
        public int SelectedDrawingCutTypeIndex
        {
            get { return _selectedDrawingCutTypeIndex; }
            set
            {
                if (value == _selectedDrawingCutTypeIndex)
                {
                    return;
                }

                // A -1 from the view is mapped to 0, so the first cut type is chosen instead of
                // none.
                if (value == -1)
                {
                    value = 0;
                }
                _selectedDrawingCutTypeIndex = value;
                // Any index change redraws the whole chart and raises every bound property.
                Update();
            }
        }

        /// <summary>
        ///     Gets a list of display drawing cut types.
        /// </summary>
        /// <value>
        ///     A list of display drawing cut types.
        /// </value>
        public List<DisplayDrawingCutType> DisplayDrawingCutTypes
        {
            get
            {
                // The same index is reused when the method switches, so index 1 means Shear under
                // EC35 and Permissible under ASD.
                if (IsCalculationMethodEC3)
                {
                    return _displayDrawingCutTypesEC35;
                }
                return _displayDrawingCutTypesASD;
            }
        }

        /// <summary>
        ///     Gets or sets the minimum x coordinate.
        /// </summary>
        /// <value>
        ///     The minimum x.
        /// </value>
        public double MinX { get; set; }

        /// <summary>
        ///     Gets or sets the maximum x coordinate.
        /// </summary>
        /// <value>
        ///     The maximum x.
        /// </value>
        public double MaxX { get; set; }

        /// <summary>
        ///     Gets the center x.
        /// </summary>
        /// <value>
        ///     The center x.
        /// </value>
        private double CenterX
        {
            get { return (0); }
        }

        /// <summary>
        ///     Gets the x corrosion.
        /// </summary>
        /// <value>
        ///     The x corrosion.
        /// </value>
        private double XCorrosion
        {
            // Dividing by 1.1 keeps the widest corrosion line inside the half-width; with MaxX =
            // 11 the 0..7 scale maps onto 0..10.
            get { return Math.Abs(CenterX - MaxX) / 1.1; }
        }

        /// <summary>
        ///     Gets the x protection.
        /// </summary>
        /// <value>
        ///     The x protection.
        /// </value>
        private double XProtection
        {
            get { return Math.Abs(CenterX - MaxX) / 1.1; }
        }

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Methode permettant de dessiner le graphique.
        /// </summary>
        private void Draw()
        {
            // Start from the extreme opposites so the first Math.Min/Math.Max in the draw helpers
            // takes the first real value.
            ZBottom = Double.MaxValue;
            MinX = Double.MaxValue;
            MaxX = Double.MinValue;

            // With no top level nothing can be placed, so all series are cleared and a fixed -1..1
            // by 0 frame is used.
            if (Double.IsNaN(_zTop))
            {
                Loads = null;
                Anchors = null;
                ProtectionsBack = null;
                ProtectionsFront = null;
                CorrosionsBack = null;
                CorrosionsFront = null;
                MaxX = 1;
                MinX = -1;
                ZBottom = 0;
            }
            else
            {
                // Loads must be drawn first: they alone set MinX/MaxX, which the anchor, corrosion
                // and water level series then use as their width.
                DrawLoads();
                // A single load or equal values give a zero-width range; it is widened around
                // zero, e.g. MinX = MaxX = 5 becomes -5..5, and 0..0 becomes -1..1.
                if(MinX == MaxX)
                {
                    if(MaxX == 0)
                    {
                        MaxX = 1;
                    }
                    MaxX = Math.Abs(MaxX);
                    MinX = -Math.Abs(MaxX);
                }
                // Sentinels still in place mean no load was shown, so a default half-width of 1 is
                // used.
                if(MinX == Double.MaxValue)
                {
                    MinX = -1;
                }
                if(MaxX == Double.MinValue)
                {
                    MaxX = 1;
                }
                // Makes the range symmetric about the centre line, e.g. -3..8 becomes -8..8, so
                // front and back drawings share one scale.
                double newValue = Math.Max(Math.Abs(MinX), Math.Abs(MaxX));
                MaxX = newValue;
                MinX = -newValue;
                DrawAnchors();
                DrawCorrosions();
                DrawWaterLevels();
                // No series lowered ZBottom, so the bottom falls back to 0.
                if (ZBottom == Double.MaxValue) ZBottom = 0;
                // Avoids a zero-height chart when the only level found equals the top.
                if (ZBottom == ZTop) ZBottom -= 1;
                // When the sheet pile length is known, the bottom reaches at least the pile toe,
                // e.g. top 5 and LSsp 12 give a bottom of -7 or lower.
                if (!double.IsNaN(_wall.SteelQuantities.LSsp))
                {
                    ZBottom = Math.Min(ZBottom, ZTop - _wall.SteelQuantities.LSsp);
                }
            }

            CenterLine = new ChartControl.Data.Series(new[] { CenterX, CenterX}, new[] { ZBottom, ZTop });
        }

        /// <summary>
        /// Draws the water levels.
        /// </summary>
        private void DrawWaterLevels()
        {
            // Water levels are drawn only under EC35 and when the level is set; the front one
            // spans from the left edge to the centre line.
            if (_scenarioManager.CurrentScenario.CalculationMethod != CalculationMethod.EC3 || double.IsNaN(_wall.Geometry.ZWFront))
            {
                WaterLevelFront = null;
            }
            else
            {
                ZBottom = Math.Min(ZBottom, _wall.Geometry.ZWFront);
                List<double> zFront = new();
                List<double> xFront = new();
                zFront.Add(_wall.Geometry.ZWFront);
                zFront.Add(_wall.Geometry.ZWFront);
                xFront.Add(MinX);
                xFront.Add(CenterX);
                WaterLevelFront = new ChartControl.Data.Series(xFront.ToArray(), zFront.ToArray());
            }
            // The back level spans from the centre line to the right edge.
            if (_scenarioManager.CurrentScenario.CalculationMethod != CalculationMethod.EC3 || double.IsNaN(_wall.Geometry.ZWBack))
            {
                WaterLevelBack = null;
            }
            else
            {
                ZBottom = Math.Min(ZBottom, _wall.Geometry.ZWBack);
                List<double> zBack = new();
                List<double> xBack = new();
                zBack.Add(_wall.Geometry.ZWBack);
                zBack.Add(_wall.Geometry.ZWBack);
                xBack.Add(MaxX);
                xBack.Add(CenterX);
                WaterLevelBack = new ChartControl.Data.Series(xBack.ToArray(), zBack.ToArray());
            }
        }

        /// <summary>
        /// Methode permettant de dessiner les corrosions.
        /// </summary>
        private void DrawCorrosions()
        {
            List<string> messages = new();
            // Corrosion rates are recomputed for the service life before each drawing, so
            // _corrosion reflects current inputs; messages from the computation are discarded.
            _calculationProvider.ComputeCorrosion(_scenarioManager.CurrentScenario, _wall ,_scenarioManager.CurrentScenario.ServiceLife, messages);
            if (_corrosion is null || _corrosion.Corrosions is null || _corrosion.Corrosions.Count == 0)
            {
                CorrosionsFront = null;
                CorrosionsBack = null;
                ProtectionsFront = null;
                ProtectionsBack = null;
                return;
            }
            List<double> zBack = new();
            List<double> xBack = new();
            List<double> zFront = new();
            List<double> xFront = new();
            List<double> zBackP = new();
            List<double> xBackP = new();
            List<double> zFrontP = new();
            List<double> xFrontP = new();
            // Trie
            _corrosion.Corrosions.Sort((x,y)=> y.Z.CompareTo(x.Z));

            // Z haut
            zBack.Add(_zTop);
            // The first segment starts at the top of the pile with the width of the highest
            // corrosion level.
            zFront.Add(_zTop);
            xBack.Add(GetBackCorrosionX(_corrosion.Corrosions.First()));
            xFront.Add(GetFrontCorrosionX(_corrosion.Corrosions.First()));
            zBackP.Add(_zTop);
            zFrontP.Add(_zTop);
            xBackP.Add(GetBackProtectionX(_corrosion.Corrosions.First()));
            xFrontP.Add(GetFrontProtectionX(_corrosion.Corrosions.First()));

            for (int i = 0; i < _corrosion.Corrosions.Count; i++)
            {
                if (IsCorrosionToDisplay(_wall,_corrosion.Corrosions[i]))
                {
                    ICorrosionValue rate = _corrosion.Corrosions[i];

                    ZBottom = Math.Min(ZBottom, rate.Z);

                    zBack.Add(rate.Z);
                    zFront.Add(rate.Z);
                    xBack.Add(GetBackCorrosionX(rate));
                    xFront.Add(GetFrontCorrosionX(rate));
                    zBackP.Add(rate.Z);
                    zFrontP.Add(rate.Z);
                    xBackP.Add(GetBackProtectionX(rate));
                    xFrontP.Add(GetFrontProtectionX(rate));

                    // Adds a horizontal step at this level to the next level's width, giving a
                    // stair-shaped profile.
                    if(i + 1 < _corrosion.Corrosions.Count)
                    {
                        zBack.Add(rate.Z);
                        zFront.Add(rate.Z);
                        xBack.Add(GetBackCorrosionX(_corrosion.Corrosions[i + 1]));
                        xFront.Add(GetFrontCorrosionX(_corrosion.Corrosions[i + 1]));

                        zBackP.Add(_corrosion.Corrosions[i].Z);
                        zFrontP.Add(_corrosion.Corrosions[i].Z);
                        xBackP.Add(GetBackProtectionX(_corrosion.Corrosions[i + 1]));
                        xFrontP.Add(GetFrontProtectionX(_corrosion.Corrosions[i + 1]));
                    }
                    else if (ZBottom != rate.Z)
                    {
                        zBack.Add(rate.Z);
                        zFront.Add(rate.Z);
                        xBack.Add(CenterX);
                        xFront.Add(CenterX);

                        zBack.Add(ZBottom);
                        zFront.Add(ZBottom);
                        xBack.Add(CenterX);
                        xFront.Add(CenterX);

                        zBackP.Add(rate.Z);
                        zFrontP.Add(rate.Z);
                        xBackP.Add(CenterX);
                        xFrontP.Add(CenterX);

                        zBackP.Add(ZBottom);
                        zFrontP.Add(ZBottom);
                        xBackP.Add(CenterX);
                        xFrontP.Add(CenterX);
                    }
                    
                }
            }

            CorrosionsBack = new ChartControl.Data.Series(xBack.ToArray(), zBack.ToArray());
            CorrosionsFront = new ChartControl.Data.Series(xFront.ToArray(), zFront.ToArray());
            // Manual back-only entry shows corrosion without the protection series.
            if (_corrosion.CorrosionType == CorrosionEntryType.Manual && _corrosion.ManualCorrosionEntryType == ManualCorrosionEntryType.TotalLoss)
            {
                ProtectionsBack = null;
                ProtectionsFront = null;
                return;
            }
            ProtectionsBack = new ChartControl.Data.Series(xBackP.ToArray(), zBackP.ToArray());
            ProtectionsFront = new ChartControl.Data.Series(xFrontP.ToArray(), zFrontP.ToArray());
        }

        /// <summary>
        /// Methode permettant de dessiner les ancrages.
        /// </summary>
        private void DrawAnchors()
        {
            List<double> zAnchorage = new();
            List<double> xAnchorage = new();
            List<string> labelsAnchorage = new();

            if (_anchors == null || _anchors.Count == 0)
            {
                Anchors = null;
                return;
            }

            // Sorts the scenario's anchor list in place by the level on the wall being drawn,
            // highest first.
            _anchors.Sort((x, y) => (_wall == _scenarioManager.CurrentScenario.HeadWall ? y.ZHeadWall.CompareTo(x.ZHeadWall) : y.ZAnchorWall.CompareTo(x.ZAnchorWall)));
            for (int i = 0; i < _anchors.Count; i++)
            {
                IAnchorage anchor = _anchors[i];
                // The same anchor has one level on the head wall and another on the anchor wall;
                // anchors with no level on this wall are skipped.
                double z = _wall == _scenarioManager.CurrentScenario.HeadWall ? anchor.ZHeadWall : anchor.ZAnchorWall;
                if (!double.IsNaN(z))
                {
                    zAnchorage.Add(z);
                    xAnchorage.Add(CenterX);
                    labelsAnchorage.Add("");

                    // The angle sign is flipped on the anchor wall so the tie slopes the same way
                    // when drawn toward the left edge.
                    double beta = _wall == _scenarioManager.CurrentScenario.HeadWall ? anchor.Beta.ToRadians() : -anchor.Beta.ToRadians();
                    double x = _wall == _scenarioManager.CurrentScenario.HeadWall ? CenterX + (MaxX) : CenterX + (MinX);
                    // The end of the tie is two units lower per unit of tan(beta), e.g. beta = 45°
                    // at z = 10 gives an end at z = 8.
                    double y = z - 2 * Math.Tan(beta);
                    zAnchorage.Add(y);
                    xAnchorage.Add(x);
                    // Only the end point carries the label Z1, Z2…, numbered by position after
                    // sorting, including skipped anchors.
                    labelsAnchorage.Add(string.Concat("Z", (i + 1)));

                    zAnchorage.Add(z);
                    xAnchorage.Add(CenterX);
                    labelsAnchorage.Add("");

                    // Continues along the centre line to the next anchor so the whole list is
                    // drawn as a single polyline.
                    if (i + 1 < _anchors.Count)
                    {
                        double zsuivant = _wall == _scenarioManager.CurrentScenario.HeadWall ? _anchors[i + 1].ZHeadWall : _anchors[i + 1].ZAnchorWall;
                        zAnchorage.Add(zsuivant);
                        xAnchorage.Add(CenterX);
                        labelsAnchorage.Add("");
                    }
                    ZBottom = Math.Min(ZBottom, z);
                }
            }
            Anchors = new ChartControl.Data.Series(xAnchorage.ToArray(), zAnchorage.ToArray(), labelsAnchorage.ToArray());
        }

        /// <summary>
        /// Methode permettant de dessiner les charges.
        /// </summary>
        private void DrawLoads()
        {
            List<double> z = new();
            List<double> X = new();
            if (_loads == null || _loads.Count == 0)
            {
                Loads = null;
                return;
            }

            // Sorts the wall's load list in place, top to bottom.
            _loads.Sort((x, y) => y.Z.CompareTo(x.Z));
            foreach (ILoads load in _loads)
            {
                if (IsLoadToDisplay(load))
                {
                    double xSpecific = Double.NaN;
                    ZBottom = Math.Min(ZBottom, load.Z);
                    z.Add(load.Z);
                    // Values are scaled by 1000 for display; the chosen cut type decides which
                    // internal force is plotted.
                    switch (_selectedDrawingCutType)
                    {
                        case DisplayDrawingCutType.MEd:
                        case DisplayDrawingCutType.M:
                            xSpecific = load.MEd * 1000d;
                            break;
                        case DisplayDrawingCutType.NEd:
                        case DisplayDrawingCutType.N:
                            xSpecific = load.NEd * 1000d;
                            break;
                        case DisplayDrawingCutType.VEd:
                            xSpecific = load.VEd * 1000d;
                            break;
                        // No cut type selected means no load curve, and loads already added are
                        // dropped.
                        case null:
                            Loads = null;
                            return;
                        default:
                            break;
                    }
                    X.Add(xSpecific);
                    MinX = Math.Min(MinX, xSpecific);
                    MaxX = Math.Max(MaxX, xSpecific);
                }
            }
            Loads = new ChartControl.Data.Series(X.ToArray(), z.ToArray());
        }


        /// <summary>
        /// Gets the back corrosion x.
        /// </summary>
        /// <param name="corrosion">The loaded corrosion.</param>
        /// <returns></returns>
        private double GetBackCorrosionX(ICorrosionValue corrosion)
        {
            double total = _scenarioManager.CurrentScenario.GetTotalCorrosion(_wall, corrosion, false);
            return Common.Utils.Utils.LinearInterpolation(CenterX, CenterX + XCorrosion, 0, 7, total);
        }

        /// <summary>
        /// Gets the front corrosion x.
        /// </summary>
        /// <param name="corrosion">The loaded corrosion.</param>
        /// <returns></returns>
        private double GetFrontCorrosionX(ICorrosionValue corrosion)
        {
            double total = _scenarioManager.CurrentScenario.GetTotalCorrosion(_wall, corrosion, true);
            return Common.Utils.Utils.LinearInterpolation(CenterX, CenterX - XCorrosion, 0, 7, total);
        }

        /// <summary>
        /// Gets the back protection x.
        /// </summary>
        /// <param name="corrosion">The loaded corrosion.</param>
        /// <returns></returns>
        private double GetBackProtectionX(ICorrosionValue corrosion)
        {
            double total = _scenarioManager.CurrentScenario.GetTotalCorrosion(_wall, corrosion, false);
            // The loss the protection spares: the unprotected loss less the protected one.
            ICorrosionValue unprotected = corrosion.CopyFrom();
            unprotected.ProtectionBack = 0;
            double total2 = _scenarioManager.CurrentScenario.GetTotalCorrosion(_wall, unprotected, false);
            return Common.Utils.Utils.LinearInterpolation(CenterX, CenterX + XCorrosion, 0, 7, total2 - total);
        }

        /// <summary>
        /// Gets the front protection x.
        /// </summary>
        /// <param name="corrosion">The loaded corrosion.</param>
        /// <returns></returns>
        private double GetFrontProtectionX(ICorrosionValue corrosion)
        {
            double total = _scenarioManager.CurrentScenario.GetTotalCorrosion(_wall, corrosion, true);
            // The loss the protection spares: the unprotected loss less the protected one.
            ICorrosionValue unprotected = corrosion.CopyFrom();
            unprotected.ProtectionFront = 0;
            double total2 = _scenarioManager.CurrentScenario.GetTotalCorrosion(_wall, unprotected, true);
            return Common.Utils.Utils.LinearInterpolation(CenterX, CenterX - XCorrosion, 0, 7, total2 - total);
        }

        /// <summary>
        /// Determines whether [is corrosion to display] [the specified loaded corrosion].
        /// </summary>
        /// <param name="wall">The wall.</param>
        /// <param name="corrosion">The loaded corrosion.</param>
        /// <returns>
        ///   <c>true</c> if [is corrosion to display] [the specified loaded corrosion]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsCorrosionToDisplay(IWall wall ,ICorrosionValue corrosion)
        {
            // Levels above the top of the pile or undefined are not drawn.
            if (double.IsNaN(_zTop) || corrosion.Z > _zTop || double.IsNaN(corrosion.Z))
            {
                return false;
            }
            // Manual entry of both faces is checked on the entered rates; other modes are checked
            // on the computed totals.
            if(wall.CorrosionRates.CorrosionType == CorrosionEntryType.Manual && wall.CorrosionRates.ManualCorrosionEntryType == ManualCorrosionEntryType.CorrosionRate)
            {
                return !double.IsNaN(corrosion.CorrosionBackRates) && !double.IsNaN(corrosion.CorrosionFrontRates);
            }
            return !double.IsNaN(corrosion.CorrosionBackTotal) && !double.IsNaN(corrosion.CorrosionFrontTotal);
        }

        /// <summary>
        /// Determines whether [is load to display] [the specified load].
        /// </summary>
        /// <param name="load">The load.</param>
        /// <returns>
        ///   <c>true</c> if [is load to display] [the specified load]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsLoadToDisplay(ILoads load)
        {
            // A load is drawn only if every force value is defined, even those not shown for the
            // current cut type.
            return !Double.IsNaN(_zTop) && load.Z <= _zTop && !Double.IsNaN(load.Z) && !Double.IsNaN(load.MEd) && !Double.IsNaN(load.VEd) && !Double.IsNaN(load.NEd) && !Double.IsNaN(load.E);
        }

        #endregion

        #region Public methods

        /// <summary>
        ///     Resets the values.
        /// </summary>
        public override void ResetValues()
        {
            // Default frame before any drawing.
            MinX = -20;
            MaxX = 20;
            ZBottom = 0;
        }

        /// <summary>
        ///     Synchronizes with the model.
        /// </summary>
        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        public override void Update()
        {
            // The list and index are raised before Draw so the view's selection matches the method
            // in use.
            RaisePropertyChanged("DisplayDrawingCutTypes");
            RaisePropertyChanged("SelectedDrawingCutTypeIndex");
            Draw();
            RaisePropertyChanged("ZBottom");
            RaisePropertyChanged("ZTop");
            RaisePropertyChanged("MaxX");
            RaisePropertyChanged("MinX");
            RaisePropertyChanged("CenterLine");
            RaisePropertyChanged("Anchors");
            RaisePropertyChanged("Loads");
            RaisePropertyChanged("IsCalculationMethodEC3");
            RaisePropertyChanged("SelectedDrawingCutTypeName");
            RaisePropertyChanged("CorrosionsBack");
            RaisePropertyChanged("CorrosionsFront");
            RaisePropertyChanged("ProtectionsBack");
            RaisePropertyChanged("ProtectionsFront");
            RaisePropertyChanged("WaterLevelFront");
            RaisePropertyChanged("WaterLevelBack");
        }
        #endregion
    }
    #endregion
}
