/*
 * A manager of durability scenarios. Its flags mark partial safety, reduction factors, service
 * life, steel quantities and sheet pile section as common, and its SetCommon methods receive the
 * value to apply, some with a wall type.
 */
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;
using System.Diagnostics.CodeAnalysis;

namespace Business.Durability.Interface
{
    public interface IDurabilityProject: IScenarioManager<IDurabilityScenario>
    {
        bool IsPartialSafetyCommon { get; set; }

        bool IsReductionFactorsCommon { get; set; }

        bool IsServiceLifeCommon { get; set; }

        bool IsSteelQuantitiesCommon { get; set; }

        bool IsSheetPileSectionCommon { get; set; }

        /// <summary>
        /// If this attribut is true and if we are in complete mode CurrentAnchorFixationContext.FrontPlate.Nut.Value must be the same as BoltContext.BackPlate.Nut.Value
        /// </summary>
        bool IsCommonCurrentAnchorFixationContextFrontPlateNutValue_With_BoltContextBackPlateNutValue { get; set; }

        void SetCommonSteelQuantities(ISteelQuantities value, WallDisplayType wallType);

        void SetCommonServiceLife(int value);

        void SetCommonBetaFactors(IBetaFactors value, WallDisplayType wallType);

        /// <summary>
        /// Gamma input is split into a standard and specific factors, matching the scenario's
        /// GammaStandard and SpecificGammaFactors properties.
        /// </summary>
        void SetCommonGammaFactors(IGammaStandard value, IGammaFactors specificGammaFactors);

        void SetCommonSheetPileSection(IWall wall, WallDisplayType wallType);
    }
}
