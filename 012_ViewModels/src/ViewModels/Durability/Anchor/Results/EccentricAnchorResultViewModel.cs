/*
 * Presents the result of an eccentric anchorage check as one sheet-pile child view model and three
 * plate or swivel child view models, all built once from the injected check. The overall status
 * and error text are derived directly from that check. Visibility of the back plate and swivel
 * sections follows the wall's eccentric case flags. Update raises change notifications for each
 * section and then refreshes the matching child, in a fixed order.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class EccentricAnchorResultViewModel : HandleConversionViewModel<IDurabilityScenario>, IEccentricAnchorResultViewModel
    {
        private IWallAnchorParameters _wallParameters;
        private Kernel.Durability.Anchoring.Eccentric.Interfaces.IAbstractEccentricAnchorageItemsCheck _result;

        /// <summary>
        /// Design-time constructor. The messenger is null and neither the check, the wall
        /// parameters nor the child view models are set.
        /// </summary>
        public EccentricAnchorResultViewModel() : base(null, RegisterToken.All)
        {
        }

        [InjectionConstructor]
        public EccentricAnchorResultViewModel
        (
            IMessenger messenger,
            IWallAnchorParameters wallParameters,
            Kernel.Durability.Anchoring.Eccentric.Interfaces.IAbstractEccentricAnchorageItemsCheck result
        ) : base(messenger, RegisterToken.All)
        {
            _result = result;
            _wallParameters = wallParameters;

            // Each child gets its part of the check through null-conditional access, so a null
            // result hands every child a null check rather than throwing here.
            SheetPileCheck = new EccentricSheetPileCheckViewModel(messenger, result?.SheetPileCheck);
            FrontPlateResult = new EccentricPlateResultViewModel(messenger, result?.FrontPlateCheck);
            BackPlateResult = new EccentricPlateResultViewModel(messenger, result?.BackPlateCheck);
            // The swivel check is read from the front plate check, not from the top-level result.
            SwivelResult = new EccentricSwivelResultViewModel(messenger, result?.FrontPlateCheck?.EccentricSwivelCheck);
        }

        public ResultsComputationType ResultsComputationType
        {
            get
            {
                // Because && binds tighter than ||, this returns Nan when there is non-empty error
                // text or when no result exists; for example, a valid result with empty error text
                // falls through to the Valid test.
                if (Errors != null && !Errors.IsNullOrEmpty() || _result == null)
                {
                    return ResultsComputationType.Nan;
                }

                if (!Valid)
                {
                    return ResultsComputationType.NotAdmissible;
                }

                return ResultsComputationType.Admissible;
            }
        }

        /// <summary>
        /// Errors is built from the result's error list on each read, so this reflects the current
        /// check without caching.
        /// </summary>
        public bool HasErrors => Errors != null && !Errors.IsNullOrEmpty();
        public string Errors => _result?.Errors?.ToMultiLineString();
        public IEccentricSheetPileCheckViewModel SheetPileCheck { get; set; }
        public IEccentricPlateResultViewModel FrontPlateResult { get; set; }
        public bool ShowFrontPlate => true;
        public IEccentricPlateResultViewModel BackPlateResult { get; set; }
        public bool ShowBackPlate => _wallParameters.EccentricCase.IsBoltPresent;
        public IEccentricSwivelResultViewModel SwivelResult { get; set; }
        public bool ShowSwivel => _wallParameters.EccentricCase.IsSwivelPresent;
        /// <summary>
        /// A missing result counts as invalid, which keeps ResultsComputationType at Nan rather
        /// than NotAdmissible in that case.
        /// </summary>
        public bool Valid => _result == null ? false : _result.Valid;

        public override void ResetValues()
        {
            
        }

        public override void SyncWithModel()
        {
            
        }

        /// <summary>
        /// Each section's visibility flag and property are announced before that child is
        /// refreshed. Every child must already have been created by the injection constructor.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("SheetPileCheck");
            SheetPileCheck.Update();
            RaisePropertyChanged("ShowFrontPlate");
            RaisePropertyChanged("FrontPlateResult");
            FrontPlateResult.Update();
            RaisePropertyChanged("ShowBackPlate");
            RaisePropertyChanged("BackPlateResult");
            BackPlateResult.Update();
            RaisePropertyChanged("ShowSwivel");
            RaisePropertyChanged("SwivelResult");
            SwivelResult.Update();
        }
    }
}
