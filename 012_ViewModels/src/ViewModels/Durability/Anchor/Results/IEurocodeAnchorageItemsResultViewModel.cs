/*
 * Declares the contract for the Eurocode anchorage items result over an IDurabilityScenario. It
 * groups four kinds of get-only sub-results; the plate kind is used twice, for PlateCheck and
 * BackPlateCheck. Each kind has a get-only Needed flag. Shared status members close the interface:
 * ResultsComputationType, Errors, HasErrors and Valid.
 */
using Business.Durability.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public interface IEurocodeAnchorageItemsResultViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        IEurocodeAnchorPlateResultViewModel PlateCheck { get; }
        IEurocodeAnchorPlateResultViewModel BackPlateCheck { get; }
        IShearResistanceOfFlangeResultViewModel ShearResistanceOfFlangeCheck { get; }
        ITensileResistanceWebsResultViewModel TensileResistanceCheck { get; }
        IShearResistanceToLocalForceResultViewModel ShearResistanceToLocalForce { get; }
        /// <summary>
        /// SwivelCheckNeeded is the only Needed flag here without a sub-result of the same name.
        /// </summary>
        bool PlateCheckNeeded { get; }
        bool SwivelCheckNeeded { get; }
        bool ShearResistanceOfFlangeCheckNeeded { get; }
        bool TensileResistanceCheckNeeded { get; }
        bool ShearResistanceToLocalForceNeeded { get; }

        ResultsComputationType ResultsComputationType { get; }
        string Errors { get; }
        bool HasErrors { get; }
        bool Valid { get; }
    }
}
