using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common;
using Common.Enums;
using Kernel.Dralelia.Shared;
using Kernel.Dralelia.WallCase.ElementCalculation;
using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
using Kernel.Dralelia.WallCase.ElementCalculation.Soil.Class;
using Kernel.Dralelia.WallCase.ElementGeneration.ExternalLoading;
using Kernel.Dralelia.WallCase.ElementGeneration.ExternalLoading.Class;
using Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Kernel.Dralelia.WallCase.ElementGeneration
{
    /// <summary>
    /// Generates the calculation segments of the wall from its top downward, one at a time, cutting
    /// each segment at the calculation step or at the next mandatory level, whichever is reached
    /// first.
    /// </summary>
    public class Generator : IGenerator
    {
        #region Members

        private readonly IDraleliaScenario _draleliaScenario;
        private readonly DraleliaResultCase _resultCase;
        private readonly IWall _wall;
        private readonly IDraleliaFactors _partialFactors;
        private readonly double _ei;
        private readonly List<IWallElement> _wallElementItems;
        private readonly double _betaD;

        #endregion Members

        #region "Constructors"

        /// <summary>
        /// Leaves every field at its default and the get-only properties null, so no segment can be
        /// generated from an instance built this way.
        /// </summary>
        public Generator()
        {
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="draleliaScenario"></param>
        /// <param name="resultCase"></param>
        /// <param name="wall"></param>
        /// <param name="partialFactors"></param>
        /// <param name="wallElementItems"></param>
        public Generator(IDraleliaScenario draleliaScenario, DraleliaResultCase resultCase, IWall wall,
                IDraleliaFactors partialFactors, List<IWallElement> wallElementItems,bool considerDeltaA)
        {
            //Variables assignment
            _draleliaScenario = draleliaScenario;
            _resultCase = resultCase;
            _wall = wall;
            _partialFactors = partialFactors;

            //Side Loading
            FrontLoadingSide = new LoadingSide(draleliaScenario, resultCase, wall, SideType.FrontSide, _partialFactors, considerDeltaA);
            BackLoadingSide = new LoadingSide(draleliaScenario, resultCase, wall, SideType.BackSide, _partialFactors, considerDeltaA);

            //Element Calculation
            _wallElementItems = wallElementItems;

            //External Loads
            ExternalLoadsService = new ExternalLoadsService(_resultCase, wall, _partialFactors, _draleliaScenario.SeismicConditions);

            //Mandatory levels
            MandatoryLevelItems = GetMandatoryLevels();
            // -1 means no mandatory level has been consumed yet, so index + 1 points at the first
            // (highest) level below the wall top.
            _lastMandatoryLevelUsedIndex = -1;

            //Plasticization factor
            if (draleliaScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7 &&
                _wall.MainPicker.SheetSection.Type == SheetPileType.UPile)
            {
                // The beta factor reduces the bending stiffness only for plasticized sections
                // under the probabilistic method; in every other case it is 1 and leaves EI
                // unchanged.
                _betaD = _wall.BetaFactors.BetaD;
            }
            else
            {
                _betaD = 1;
            }

            //Ei Calculation: Ei [N/mm²]
            double iy;
            if (_wall.MainPicker.IsHzmPresent)
            {
                // The HZM/AZ combination inertia is scaled by 10^-8 before use, while the plain
                // section inertia IIni is used without scaling.
                iy = _wall.MainPicker.HzmAzCombination.Iy*Math.Pow(10, -8);
            }
            else
            {
                iy = wall.MainPicker.SheetSection.IIni;
            }
            // 2.1E8 is the steel modulus. For example, with iy = 1e-4 and betaD = 1, EI = 2.1E4.
            _ei = _betaD * Constants.E * iy;
        }

        #endregion "Constructors"

        #region "Properties"

        /// <summary>
        /// Loading on the proper side depending the point of calculation and DraleliaCase
        /// </summary>
        public ILoadingSide FrontLoadingSide { get; }

        /// <summary>
        /// Loading on the depending side depending on the point of calculation and DraleliaCase
        /// </summary>
        public ILoadingSide BackLoadingSide { get; }  

        /// <summary>
        /// Service to manage the Linear, Distributed and Wave Loads
        /// </summary>
        public IExternalLoadsService ExternalLoadsService { get; }

        /// <summary>
        /// Mandatory levels where there must be one wall element end and another starting (applied to Pressiometric calculation method).
        /// </summary>
        /// <returns></returns>
        private List<double> GetMandatoryLevels()
        {
            // Collects every level at which a segment must end: soil layer tops, ground levels,
            // excavation depth, loads, water and supports. Duplicates are removed after sorting.
            List<double> preList = new List<double>();

            //Load the ZTop of the front Soil layers
            for (int i = 0; i < _wall.FrontSideProperties.Soil.SoilLayers.Count; i++)
            {
                preList.Add(_wall.FrontSideProperties.Soil.SoilLayers[i].ZTop);
            }

            preList.Add(_wall.FrontSideProperties.Soil.GroundLevel.Z0);
            // The ground level lowered by DeltaA becomes a break level as well, so the front soil
            // is cut at both the ground level and the excavation level.
            preList.Add(_wall.FrontSideProperties.Soil.GroundLevel.Z0 - _wall.FrontSideProperties.Soil.GroundLevel.DeltaA);

            for (int i = 0; i < _wall.BackSideProperties.Soil.SoilLayers.Count; i++)
            {
                preList.Add(_wall.BackSideProperties.Soil.SoilLayers[i].ZTop);
            }

            preList.Add(_wall.BackSideProperties.Soil.GroundLevel.Z0);

            //CAQUOT

            preList.Add(_wall.FrontSideProperties.CaquotLoads.Z);
            preList.Add(_wall.BackSideProperties.CaquotLoads.Z);

            //BOUSSINESQ
            for (int i = 0; i < _wall.FrontSideProperties.BoussinesqLoads.Count; i++)
            {
                preList.Add(_wall.FrontSideProperties.BoussinesqLoads[i].Z);
            }

            for (int i = 0; i < _wall.BackSideProperties.BoussinesqLoads.Count; i++)
            {
                preList.Add(_wall.BackSideProperties.BoussinesqLoads[i].Z);
            }

            switch (_wall.FrontSideProperties.HydraulicCondition.Condition)
            {
                case HydraulicConditionType.Phreatic:
                    preList.Add(_wall.FrontSideProperties.HydraulicCondition.Zw);
                    break;
                case HydraulicConditionType.HydrogeologicalCondition:
                    for (int i = 0; i < _wall.FrontSideProperties.HydraulicCondition.Pressures.Count; i++)
                    {
                        preList.Add(_wall.FrontSideProperties.HydraulicCondition.Pressures[i].Z);
                    }
                    break;
            }

            switch (_wall.BackSideProperties.HydraulicCondition.Condition)
            {
                case HydraulicConditionType.Phreatic:
                    preList.Add(_wall.BackSideProperties.HydraulicCondition.Zw);
                    break;
                case HydraulicConditionType.HydrogeologicalCondition:
                    for (int i = 0; i < _wall.BackSideProperties.HydraulicCondition.Pressures.Count; i++)
                    {
                        preList.Add(_wall.BackSideProperties.HydraulicCondition.Pressures[i].Z);
                    }
                    break;
            }

            //LINEAR LOADS
            for (int i = 0; i < _wall.LinearLoads.Count; i++)
            {
                preList.Add(_wall.LinearLoads[i].Z);
            }

            //DISTRIBUTED LOADS
            for (int i = 0; i < _wall.DistributedLoads.Count; i++)
            {
                preList.Add(_wall.DistributedLoads[i].Z);
                preList.Add(_wall.DistributedLoads[i].Z2);
            }

            //WAVE LOADS
            switch (_resultCase)
            {
                case DraleliaResultCase.Favorable:
                    // Indexes 0 and 1 are read directly, so the wave service must hold at least
                    // two wave loads for the active wave case.
                    preList.Add(ExternalLoadsService.WaveService.IncomingWaveLoads[0].Z);
                    preList.Add(ExternalLoadsService.WaveService.IncomingWaveLoads[1].Z);
                    preList.Add(ExternalLoadsService.WaveService.IncomingWaveLoads[1].Z2);
                    break;
                case DraleliaResultCase.Unfavorable:
                    preList.Add(ExternalLoadsService.WaveService.OutgoingWaveLoads[0].Z);
                    preList.Add(ExternalLoadsService.WaveService.OutgoingWaveLoads[1].Z);
                    preList.Add(ExternalLoadsService.WaveService.OutgoingWaveLoads[1].Z2);
                    break;
            }

            //ANCHOR AND STRUT AND TIE RODS
            if (_draleliaScenario.ProjectType == DraleliaProjectType.AnchoredWall)
            {
                preList.Add(_draleliaScenario.Anchor.ZHeadWall);
            }
            else if (_draleliaScenario.ProjectType == DraleliaProjectType.ProppedWall)
            {
                preList.Add(_draleliaScenario.Strut.Z);
            }
            else if (_draleliaScenario.ProjectType == DraleliaProjectType.AnchorWall)
            {
                preList.Add(_draleliaScenario.AnchorTieRod.ZAnchorWall);
            }
            else if (_draleliaScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
            {
                preList.Add(_draleliaScenario.TieRods.ZHeadWall);
                preList.Add(_draleliaScenario.TieRods.ZAnchorWall);
            }
            //END ADDITIONS

            //Sort the list and reverse (descending order)
            preList.Sort();
            // Sort followed by Reverse gives descending order, top to bottom, which matches the
            // order in which segments are generated.
            preList.Reverse();

            //Remove repeated values
            List<double> sortedList = GetListWithoutRepetedValues(preList);

            // Levels at or above the wall top are dropped, because no segment can end there.
            return GetListWithoutLevelsAboveWallZTop(sortedList);
        }

        /// <summary>
        /// Remove repeated values in the list (level) with a 0.0001 approximation.
        /// </summary>
        /// <param name="list">List complete</param>
        /// <returns>List without repeated values</returns>
        private List<double> GetListWithoutRepetedValues(List<double> list)
        {
            int j = 0;

            // Reads list[0] without checking, so an empty list throws. Through GetMandatoryLevels
            // the list always holds at least the ground levels.
            List<double> newList = new List<double> {list[0]};

            for (int i = 1; i < list.Count; i++)
            {
                double accuracy = 0.0001;
                // The list arrives in descending order, so a value is kept only when it lies more
                // than 0.0001 below the last kept value. For example, 5.0, 5.00005 and 4.9 reduce
                // to 5.0 and 4.9.
                if (newList[j] - list[i] > accuracy)
                {
                    newList.Add(list[i]);
                    j++;
                }
            }
            return newList;
        }


        /// <summary>
        /// Remove the levels that are not below the top of the wall.
        /// </summary>
        /// <param name="list">List complete</param>
        /// <returns>List with only the levels below the top of the wall</returns>
        private List<double> GetListWithoutLevelsAboveWallZTop(List<double> list)
        {
            List<double> newList = new List<double>();

            foreach (var t in list)
            {
                // The comparison is strict, so a level exactly equal to the wall top is removed.
                // GetTopLevel still checks for equality within 0.0001 and skips such a level.
                if (t < _wall.Geometry.ZTopSheetPile)
                {
                    newList.Add(t);
                }
            }

            return newList;
        }

        /// <summary>
        /// Mandatory levels where there must be one wall element end and another starting (applied to Pressiometric calculation method).
        /// </summary>
        public List<double> MandatoryLevelItems { get; }

        /// <summary>
        /// Index of the last mandatory level already used as a segment boundary. It only ever
        /// increases, so each mandatory level is used at most once.
        /// </summary>
        private int _lastMandatoryLevelUsedIndex { get; set; }


        #endregion "Properties"

        #region "Methods"

        /// <summary>
        /// Returns a new element of calculation generated with a known base and the values to generate it.
        /// </summary>
        /// <param name="withSoilOnBothSides">Indicates if distributed loads must be added</param>
        /// <returns>A new IWallElement</returns>
        public IWallElement GetNewWallElementCalculation(bool withSoilOnBothSides, bool includeWaterPressure, double referenceLevelForMomentsCalculation)
        {

            // The order matters: GetTopLevel may advance the mandatory index before
            // GetNewBottomLevel looks for the next boundary.
            double topLevel = GetTopLevel();

            double bottomLevel = GetNewBottomLevel(topLevel);

            IWallElement previousElement = GetPreviousWallElement();

            return GenerateNewWallElement(topLevel, bottomLevel, previousElement, withSoilOnBothSides, includeWaterPressure, referenceLevelForMomentsCalculation);
        }

        /// <summary>
        /// Returns a new element of calculation generated with a known base and the values to generate it
        /// </summary>
        /// <param name="withSoilOnBothSides">Indicates if distributed loads must be added</param>
        /// <returns>A new IWallElement</returns>
        public IWallElement GetNewWallElementCalculation(bool withSoilOnBothSides, bool includeWaterPressure, double topLevel, double bottomLevel, IWallElement previousWallElement)
        {
            // Uses the supplied levels directly and leaves the mandatory level index unchanged.
            // The moment reference level defaults to NaN here.
            return GenerateNewWallElement(topLevel, bottomLevel, previousWallElement, withSoilOnBothSides, includeWaterPressure);
        }

        /// <summary>
        /// Get de top element of the previous wallElement, if not one exist it returns an empty WallElement
        /// </summary>
        /// <returns>The previous element</returns>
        private IWallElement GetPreviousWallElement()
        {
            if (_wallElementItems.Count <= 0)
            {
                // For the first segment an empty element stands in for the previous one.
                IWallElement newWallElement = new WallElement()
                {
                };

                return newWallElement;
            }

            return _wallElementItems[_wallElementItems.Count - 1];
        }

        /// <summary>
        /// Get de top level Z of the wall element to generate.
        /// If the _wallElementItem is empty, means that the element will start at the Top of the wall, if not, the wallElement will start in the last Bottom level Z calculted.
        /// </summary>
        /// <returns>The top level Z</returns>
        private double GetTopLevel()
        {
            if (_wallElementItems.Count > 0)
            {
                // Each segment after the first starts exactly at the bottom of the previous
                // segment, so the segments follow one another with no gaps.
                return _wallElementItems[_wallElementItems.Count - 1].BottomResultsLevel.Z;
            }

            // Only for the first segment: a mandatory level lying within 0.0001 of the wall top is
            // marked as used, so no zero-length segment is created. MandatoryLevelItems comes from
            // a list that excludes levels at or above the wall top, so in practice this check does
            // not fire.
            if (MandatoryLevelItems.Count > 0 && Math.Abs(_wall.Geometry.ZTopSheetPile - MandatoryLevelItems[_lastMandatoryLevelUsedIndex + 1])<=Constants.DoubleAccuracy)
            {
                _lastMandatoryLevelUsedIndex++;
            }

            return _wall.Geometry.ZTopSheetPile;
        }

        /// <summary>
        /// Returns the last bottom level of Z to generate (bottom level of wall element)
        /// </summary>
        /// <param name="refBottomLevelPreviousElement">The bottom level of Z of the previous element</param>
        /// <returns>The new bottom level Z</returns>
        private double GetNewBottomLevel(double refBottomLevelPreviousElement)
        {
            // The step is rounded to 3 decimals so that repeated subtraction does not accumulate
            // floating-point drift. For example, 10.0 - 0.3 gives 9.7.
            double newBottomLevel = Math.Round(refBottomLevelPreviousElement - _draleliaScenario.CalculationStep, 3);

            if (_lastMandatoryLevelUsedIndex < (MandatoryLevelItems.Count - 1))
            {
                // When stepping would reach or pass the next mandatory level, the bottom is
                // clamped to that level and the index advances. For example, stepping from 5.0 by
                // 0.5 to 4.5 past a mandatory level at 4.8 clamps the bottom to 4.8.
                if ((newBottomLevel - MandatoryLevelItems[_lastMandatoryLevelUsedIndex + 1]) <= 0 && (_wall.Geometry.ZTopSheetPile-MandatoryLevelItems[_lastMandatoryLevelUsedIndex+1])>Constants.DoubleAccuracy)
                {
                    newBottomLevel = MandatoryLevelItems[_lastMandatoryLevelUsedIndex + 1];
                    _lastMandatoryLevelUsedIndex++;
                }
            }

            return newBottomLevel;
        }

        /// <summary>
        /// Returns a new IWallElement generated with the last values for his generation
        /// </summary>
        /// <param name="topLevel">The generated top level</param>
        /// <param name="bottomLevel">The generated bottom level</param>
        /// <param name="refPreviousElement">The previous wall element</param>
        /// <param name="withSoilOnBothSides">Indicates if Distributed loads are important</param>
        /// <returns>New IWallElement</returns>
        private IWallElement GenerateNewWallElement(double topLevel, double bottomLevel, IWallElement refPreviousElement, bool withSoilOnBothSides, bool includeWaterPressure, double referenceLevelForMomentsCalculation = double.NaN)
        {
            EnumLoadingCaracter frontLoadingCharacter = EnumLoadingCaracter.Stabilizing;
            EnumLoadingCaracter backLoadingCharacter = EnumLoadingCaracter.Destabilizing;

            // By default the front soil is treated as stabilizing and the back soil as
            // destabilizing. They are swapped only for anchored or strutted walls, when the bottom
            // lies above the moment reference level.
            if (_draleliaScenario.Factors.DifferentiateDestStab)
            {
                if (_draleliaScenario.ProjectType == DraleliaProjectType.AnchoredWall || _draleliaScenario.ProjectType == DraleliaProjectType.ProppedWall)
                {
                    // When the reference level is NaN this comparison is false, so the default
                    // characters are kept.
                    if (bottomLevel - referenceLevelForMomentsCalculation > 0)
                    {
                        frontLoadingCharacter = EnumLoadingCaracter.Destabilizing;
                        backLoadingCharacter = EnumLoadingCaracter.Stabilizing;
                    }
                }
            }

            // The layer is chosen at the top level, so the whole segment uses the soil layer found
            // at its top.
            int currentSoilLayerNumber = FrontLoadingSide.GetSoilLayerNumber(topLevel);

            IStressesLevel frontTopStressesLevel, frontBottomStressesLevel;
            IStressesLevel backTopStressesLevel, backBottomStressesLevel;
            ISoilElement backSoilElement;
            WallElement newWallElement;

            //Front loading elements Creation
            ISoilLayer frontSoilLayer;
            if (currentSoilLayerNumber < 0)
            {
                // A negative layer number means there is no soil at this level on that side; an
                // empty layer stands in for it.
                frontSoilLayer = new SoilLayer();
            }
            else
            {
                frontSoilLayer = FrontLoadingSide.SideWallProperties.Soil.SoilLayers[currentSoilLayerNumber];
            }

            frontTopStressesLevel = FrontLoadingSide.GetStressesLevel(EnumElementLevel.Top, bottomLevel, topLevel, currentSoilLayerNumber, EnumElementLevel.Top,
                null, withSoilOnBothSides, includeWaterPressure, frontLoadingCharacter);

            // The top stresses are passed in so that the bottom values can be built from the top
            // ones, which means the top must be computed first.
            frontBottomStressesLevel = FrontLoadingSide.GetStressesLevel(EnumElementLevel.Bottom, bottomLevel, topLevel , currentSoilLayerNumber, EnumElementLevel.Bottom,
                frontTopStressesLevel, withSoilOnBothSides, includeWaterPressure, frontLoadingCharacter);

            ISoilElement frontSoilElement = new SoilElement(frontSoilLayer, frontTopStressesLevel,
                frontBottomStressesLevel);

            //Back loading elements Creation
            currentSoilLayerNumber=
                BackLoadingSide.GetSoilLayerNumber(topLevel);

            ISoilLayer backSoilLayer;
            if (currentSoilLayerNumber < 0)
            {
                backSoilLayer = new SoilLayer();
            }
            else
            {
                backSoilLayer = BackLoadingSide.SideWallProperties.Soil.SoilLayers[currentSoilLayerNumber];
            }

            backTopStressesLevel = BackLoadingSide.GetStressesLevel(EnumElementLevel.Top, bottomLevel, topLevel, currentSoilLayerNumber, EnumElementLevel.Top,
                null, withSoilOnBothSides, includeWaterPressure, backLoadingCharacter);

            backBottomStressesLevel = BackLoadingSide.GetStressesLevel(EnumElementLevel.Bottom, bottomLevel, topLevel, currentSoilLayerNumber, EnumElementLevel.Bottom,
                backTopStressesLevel, withSoilOnBothSides, includeWaterPressure, backLoadingCharacter);

            backSoilElement = new SoilElement(backSoilLayer, backTopStressesLevel,
                backBottomStressesLevel);

            newWallElement = new WallElement(frontSoilElement, backSoilElement, topLevel, bottomLevel, refPreviousElement, 
                    _ei, _wall.FrontSideProperties.BoussinesqLoads, _wall.BackSideProperties.BoussinesqLoads, _partialFactors);

            //Add LinearLoads, if they must be
            ExternalLoadsService.LinearLoadsService.AddLinearLoadsAtThisLevel(newWallElement.TopResultsLevel);

            //Add Dead WeightDistributed Vertical Loads
            ExternalLoadsService.DistributedLoadsService.AddDeadWeightDistributedVerticalLoad(newWallElement);

            // Distributed loads and wave loads are added only when there is soil on both sides.
            // The dead-weight load above is always added.
            if (withSoilOnBothSides)
            {
                //Add DistributedLoads, if they must be
                ExternalLoadsService.DistributedLoadsService.AddDistributedLoadsOnThisWallElement(newWallElement);

                //Add WaveLoads, if they must be
                if (_resultCase == DraleliaResultCase.Favorable || _resultCase == DraleliaResultCase.Unfavorable)
                {
                    // An incoming wave acts on the front face and a reflected wave on the back
                    // face.
                    SideType side = _resultCase == DraleliaResultCase.Favorable ? SideType.FrontSide : SideType.BackSide;
                    newWallElement.TopResultsLevel.WaveLoad = ExternalLoadsService.WaveService.GetWaveLoadAtThisLevel(newWallElement.TopResultsLevel.Z, side);
                    newWallElement.BottomResultsLevel.WaveLoad = ExternalLoadsService.WaveService.GetWaveLoadAtThisLevel(newWallElement.BottomResultsLevel.Z, side);
                }
            }

            return newWallElement;
        }

        public IWallElement GetNewLocalizedWallElement(double topLevel, double bottomLevel, IWallElement refPreviousElement, 
                    bool withSoilOnBothSides, bool includeWaterPressure, double referenceLevelForMomentsCalculation)
        {
            return GenerateNewWallElement(topLevel, bottomLevel, refPreviousElement, withSoilOnBothSides, includeWaterPressure, referenceLevelForMomentsCalculation);
        }

        /// <summary>
        /// Generates a null Stress Level
        /// </summary>
        /// <param name="level"></param>
        /// <param name="side"></param>
        /// <returns></returns>
        private IStressesLevel GetNullStressLevel(double level, SideType side)
        {
            IVerticalStresses vs = new VerticalStresses(0, 0, 0);
            IHorizontalStresses hs = new HorizontalStresses(GetNullPonderable(), GetNullBoussinesqStressItems(side));

            return new StressesLevel(level, vs, hs, GetNullPonderable(), GetNullPonderable());
        }

        private IPonderable GetNullPonderable()
        {
            return new Ponderable(0, 0, EnumVariation.Increase);
        }

        private List<IPonderable> GetNullBoussinesqStressItems(SideType side)
        {
            List<IPonderable> newList = new List<IPonderable>();
            int items;
            items = side == SideType.FrontSide ? FrontLoadingSide.SideWallProperties.BoussinesqLoads.Count : BackLoadingSide.SideWallProperties.BoussinesqLoads.Count;
            for (int i = 0; i < items; i++)
            {
                newList.Add(GetNullPonderable());
            }

            return newList;
        }

        #endregion "Methods"
    }

}
