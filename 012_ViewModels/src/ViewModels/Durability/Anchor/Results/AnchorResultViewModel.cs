/*
 * Anchor-side result view model: it builds its children with isBolt false and changes how statuses
 * and errors are combined. In the total, it judges the anchor wall items result instead of the
 * head wall one. Its remaining overrides pass straight to the base or do nothing.
 */
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using Unity;
using ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates;
namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class AnchorResultViewModel : AbstractAnchorResultViewModel, IAnchorResultViewModel
    {
        #region IAnchorResultViewModel Members

        /// <summary>
        /// Chains implicitly to the base parameterless constructor, so no messenger or anchorage
        /// check is set.
        /// </summary>
        public AnchorResultViewModel()
            {}

        public AnchorResultViewModel(IMessenger messenger, IAnchorageCheck anchorageCheck, ILoadsImageViewModel loadsImageViewModel)
            : base(messenger, anchorageCheck, loadsImageViewModel, false)
        {
        }
        

        /// <summary>
        /// Mirrors the base status: Nan and NotAdmissible pass through, and any other value becomes
        /// Admissible.
        /// </summary>
        public override ResultsComputationType ResultsComputationType
        {
            get
            {
                var baseResultsComputationType = base.ResultsComputationType;
                if (baseResultsComputationType == ResultsComputationType.Nan) return ResultsComputationType.Nan;
                if (baseResultsComputationType == ResultsComputationType.NotAdmissible)
                    return ResultsComputationType.NotAdmissible;
                return ResultsComputationType.Admissible;
            }
        }

        /// <summary>
        /// Starts from the fixation-only base status, not the base total, so head wall results do
        /// not count. A Nan fixation wins first. Then, under EC3 with plate verification and a
        /// needed anchor wall, a missing or Nan anchor wall result gives Nan even when the fixation
        /// is NotAdmissible.
        /// </summary>
        public override ResultsComputationType TotalResultsComputationType
        {
            get
            {
                var baseResultsComputationType = base.ResultsComputationType;
                if (baseResultsComputationType == ResultsComputationType.Nan) return ResultsComputationType.Nan;
                if (PlateVerificationNeeded
                    && _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3
                    && AnchorWallEurocodeResultNeeded ) 
                {
                    if (AnchorWallEurocodeResult == null
                        || AnchorWallEurocodeResult.ResultsComputationType == ResultsComputationType.Nan)
                        return ResultsComputationType.Nan;
                    if (AnchorWallEurocodeResult.ResultsComputationType == ResultsComputationType.NotAdmissible) 
                        return ResultsComputationType.NotAdmissible;
                }
                if (baseResultsComputationType == ResultsComputationType.NotAdmissible) 
                    return ResultsComputationType.NotAdmissible;
                return ResultsComputationType.Admissible;
            }
        }
        
        /// <summary>
        /// Appends the anchor wall errors with no separator, so "A" and "B" give "AB". Unlike the
        /// total status, this is not limited to EC3, and head wall errors are left out.
        /// </summary>
        public override string TotalErrors
        {
            get
            {
                var total = base.Errors;
                if (PlateVerificationNeeded
                    && AnchorWallEurocodeResultNeeded)
                {
                    total += AnchorWallEurocodeResult?.Errors;
                }
                
                return total;
            }
        }
        public override string Errors => base.Errors;
        #endregion

        #region Overrides of HandleConversionViewModel<IDurabilityScenario>

        /// <summary>
        /// Empty overrides: this view model holds no values of its own to reset or sync.
        /// </summary>
        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        public override void SetProjectContext(Business.Shared.Interface.IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
        }

        public override void Update()
        {
            base.Update();
        }

        #endregion
    }
}
