/*
 * Computes the soil, water and Boussinesq stresses on one side of a wall, front or back, at the
 * top or bottom level of a wall element. The constructor picks that side's properties and builds a
 * soil service and a Boussinesq service from them. GetStressesLevel then combines their results in
 * a fixed order: water pressure first, then vertical stresses, horizontal effective stress and
 * vertical pressure. Each step feeds the next. When soil is excluded, the Boussinesq, effective
 * and vertical pressure terms are replaced with zero or default values.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using System.Collections.Generic;
using Business.Dralelia;
using Common.Enums;
using Kernel.Dralelia.Shared;
using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
using Kernel.Dralelia.WallCase.ElementCalculation.Soil.Class;
using Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil;
using Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil.Class;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide
{
    public class LoadingSide: ILoadingSide
    {
        #region Private Properties
        private readonly DraleliaCalculationMethod _calculationMethod;
        private readonly DraleliaResultCase _resultCase;
        private readonly IDraleliaScenario _draleliaScenario;
        private readonly SideType _side;
        private readonly IWall _wall;
        private readonly IDraleliaFactors _draleliaFactors;
        private readonly double _classicalSf;
        #endregion

        #region Construtor
        //Default Constructor
        public LoadingSide(IDraleliaScenario draleliaScenario, DraleliaResultCase resultCase, IWall wall, SideType side, IDraleliaFactors partialFactors, bool considerDeltaA)
        {
            this._calculationMethod = draleliaScenario.CalculationMethod;
            this._resultCase = resultCase;
            this._draleliaScenario = draleliaScenario;
            this._side = side;
            this._wall = wall;

            // Any side value other than BackSide takes the front properties. The soil service, the
            // Boussinesq service and the zero-stress list all read this one object.
            this.SideWallProperties = side == SideType.BackSide ? wall.BackSideProperties : wall.FrontSideProperties;
            
            this._draleliaFactors = partialFactors;
            this._classicalSf = draleliaScenario.Factors.ClassicalSf;

            //Soil Service
            this.SoilService = new SoilService(draleliaScenario, this._resultCase, this._side, wall, this.SideWallProperties, this._draleliaFactors, considerDeltaA);

            //Boussinesq Service
            this.BoussinesqService = new BoussinesqService(side, this.SideWallProperties.BoussinesqLoads,this._draleliaFactors);
        }
        #endregion

        #region Chunk of Code: PERFORMING CALCULATIONS

        /// <summary>
        /// Returns the stresses level at the top or bottom level of the element
        /// </summary>
        /// <param name="enumElement"></param>
        /// <param name="bottomLevel"></param>
        /// <param name="topLevel"></param>
        /// <param name="currentSoilLayer"></param>
        /// <param name="elementLevel"></param>
        /// <param name="topStressLevel"></param>
        /// <param name="includeSoil"></param>
        /// <returns></returns>
        public IStressesLevel GetStressesLevel(EnumElementLevel enumElement, double bottomLevel, double topLevel, int currentSoilLayer,
                                        EnumElementLevel elementLevel, IStressesLevel topStressLevel, bool includeSoil, bool includeWaterPressure, EnumLoadingCaracter loadingCaracter)
        {           
            double levelCalculation;
            // enumElement only chooses which level is evaluated: Bottom gives bottomLevel,
            // anything else gives topLevel. elementLevel is passed separately to the soil service.
            levelCalculation = enumElement == EnumElementLevel.Bottom ? bottomLevel :  topLevel;

            // A negative index means the caller has no layer, so the layer is looked up at the
            // evaluated level. For example, -1 leads to GetCurrentSoilLayer(levelCalculation).
            int currentSoilLayerNumber = currentSoilLayer >= 0? currentSoilLayer : this.SoilService.GetCurrentSoilLayer(levelCalculation);
            // Water pressure is computed even when includeWaterPressure is false. The vertical
            // stress call below needs its characteristic value; the flag only decides whether it
            // is stored in the result.
            IPonderable waterPressure = this.SoilService.GetWaterPressure(levelCalculation, currentSoilLayerNumber, this.SideWallProperties.Soil.SoilLayers, elementLevel, loadingCaracter);
            // Without soil, the list holds one zero Ponderable per Boussinesq load on this side.
            // Its length therefore still matches the load count.
            List<IPonderable> boussinesqDeltaHorizontalStresses = includeSoil ? this.BoussinesqService.GetBoussinesqDeltaHorizontalStresses(levelCalculation, loadingCaracter) : this.GetNullBoussinesqStressItems();
            // topStressLevel is null when the top of an element is evaluated. For the bottom, the
            // caller passes the top result so the soil service can build on it.
            IVerticalStresses verticalStresses = this.SoilService.GetVerticalStresses(levelCalculation, currentSoilLayerNumber, waterPressure.CharacteristicValue, elementLevel, topStressLevel, boussinesqDeltaHorizontalStresses,loadingCaracter);
            IHorizontalStresses horizontalStresses;
            // The effective stress is derived from the vertical stresses just computed, so it must
            // come after them.
            IPonderable horizontalEffectiveStress = includeSoil ? this.SoilService.GetHorizontalEffectiveStress(enumElement, bottomLevel, topLevel, verticalStresses, currentSoilLayerNumber, loadingCaracter) : new Ponderable();

            horizontalStresses = new HorizontalStresses(horizontalEffectiveStress, boussinesqDeltaHorizontalStresses);

            // The vertical pressure is derived from the combined horizontal stresses, including
            // the Boussinesq terms.
            IPonderable verticalPressure = includeSoil ? this.SoilService.GetVerticalPressure(horizontalStresses, currentSoilLayerNumber) : new Ponderable();            

            // The result is tagged with the evaluated level. If water pressure is excluded, a
            // default Ponderable replaces it.
            return new StressesLevel(levelCalculation, verticalStresses, horizontalStresses, verticalPressure, includeWaterPressure? waterPressure: new Ponderable());

        }       


        /// <summary>
        /// Get the current soil Layer of the element
        /// </summary>
        /// <param name="level">The level of reference</param>
        /// <returns>The soil layer that must be used</returns>
        public ISoilLayer GetSoilLayer(double level)
        {
            // Indexes the layer list directly with the soil service's result.
            return this.SideWallProperties.Soil.SoilLayers[this.SoilService.GetCurrentSoilLayer(level)];
        }

        /// <summary>
        /// Returns the raw index from the soil service. The generator tests it for a negative value
        /// and then uses an empty SoilLayer.
        /// </summary>
        public int GetSoilLayerNumber(double level)
        {
            return this.SoilService.GetCurrentSoilLayer(level);
        }

        #endregion

        #region Chunk of Code: Generation of Null Values

        /// <summary>
        /// Generates a null IPonderable
        /// </summary>
        /// <returns></returns>
        private IPonderable GetNullPonderable()
        {
            return new Ponderable(0, 0, EnumVariation.Increase);
        }
        /// <summary>
        /// Generates a null list of IPonderables; for Boussinesq Horizontal Stress Items
        /// </summary>
        /// <returns></returns>
        private List<IPonderable> GetNullBoussinesqStressItems()
        {
            List<IPonderable> newList = new List<IPonderable>();
            int items;
            // Counts this side's Boussinesq loads, so a zeroed list lines up item by item with a
            // computed one.
            items = this.SideWallProperties.BoussinesqLoads.Count;
            for (int i = 0; i < items; i++)
            {
                newList.Add(this.GetNullPonderable());
            }

            return newList;
        }

        #endregion

        #region Services

        private ISoilService SoilService { get; }

        private IBoussinesqService BoussinesqService { get; }
        #endregion

        public ISideWallProperties SideWallProperties
        {
            get; private set;
        }

    }
}
