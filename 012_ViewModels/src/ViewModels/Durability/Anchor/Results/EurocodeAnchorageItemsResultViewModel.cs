/*
 * Builds the Eurocode anchorage-items results panel from one check result. The constructor splits
 * that result among child view models for the front plate, back plate, swivel, flange shear, web
 * tension and local transverse force. Sub-results that only anchor or only bolt results carry are
 * reached through casts, so they come out null for the other kind. The Needed flags come from the
 * wall's Eurocode case on each read and decide which child sections are shown. Update refreshes
 * each flag and child, then the summary state, which ResultsComputationType reduces to Nan,
 * Admissible or NotAdmissible.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Eccentric.PlatesChecks;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.Interfaces;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using Unity;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class EurocodeAnchorageItemsResultViewModel : HandleConversionViewModel<IDurabilityScenario>, IEurocodeAnchorageItemsResultViewModel
    {
        #region Private fields

        /// <summary>
        /// The Eurocode case here drives both the plate view model chosen in the constructor and
        /// the Needed flags, which are re-read on every access.
        /// </summary>
        private readonly IWallAnchorParameters _wallParameters;
        private readonly IAbstractEurocodeAnchorageItemsCheck _eurocodeResult;

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves the result, the wall parameters and every child view model unset.
        /// </summary>
        public EurocodeAnchorageItemsResultViewModel() : base(null, RegisterToken.None) { }

        [InjectionConstructor]
        public EurocodeAnchorageItemsResultViewModel(IMessenger messenger, IWallAnchorParameters wallParameters, bool isBolt,
            IAbstractEurocodeAnchorageItemsCheck result, ILoadsImageViewModel loadsImageViewModel) : base(messenger)
        {
            _wallParameters = wallParameters;

            _eurocodeResult = result;

            // The eccentric plate view model is used only for a non-bolt result in one of the two
            // double cases. For example, isBolt false with Double_Case_E_A_E takes this branch,
            // while isBolt true with the same case takes the else branch.
            if (!isBolt && _wallParameters.EurocodeCase.Case is EnumEurocodeAnchoringCase.Double_Case_E_A_E or EnumEurocodeAnchoringCase.Double_Case_F_A_E)
            {
                // The as cast yields null when the plate check is not the eccentric Eurocode kind,
                // and that null is what gets passed on.
                PlateCheck = new EccentricAnchorPlateResultViewModelAtEurocode(Messenger, result?.PlateCheck as EccentricPlateAnchorCheckWithEurocodeData);
            }
            else
            {
                PlateCheck = new EurocodeAnchorPlateResultViewModel(loadsImageViewModel, wallParameters, result?.PlateCheck, Messenger, isFrontPlate: true);
            }

            // Built even for anchor results, where the bolt cast gives null; BackPlateCheckNeeded
            // decides whether it is shown.
            BackPlateCheck = new EurocodeAnchorPlateResultViewModel(loadsImageViewModel, wallParameters, _boltEurocodeResult?.BackPlateCheck, Messenger, null, true);

            // The swivel and local-transverse-force results exist only on anchor results, so for
            // bolt results these children get null.
            SwivelCheck = new EurocodeSwivelResultViewModel(Messenger)
            {
                Result = _anchorEurocodeResult?.SwivelCheck
            };

            // The flange and web checks come from the common result interface, so both anchor and
            // bolt results supply them.
            ShearResistanceOfFlangeCheck = new ShearResistanceOfFlangeResultViewModel(Messenger)
            {
                Result = result?.ShearResistanceFlangeCheck
            };

            TensileResistanceCheck = new TensileResistanceWebsResultViewModel(Messenger)
            {
                Result = result?.TensileResistanceWebsCheck
            };

            ShearResistanceToLocalForce = new ShearResistanceToLocalForceResultViewModel(Messenger)
            {
                Result = _anchorEurocodeResult?.ShearResistanceToLocalTransverseForceCheck,
            };
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Both casts are re-evaluated on each read; at most one of them is non-null for a given
        /// result, and both are null when the result implements neither interface.
        /// </summary>
        private IAnchorEurocodeAnchorageItemsCheck _anchorEurocodeResult => _eurocodeResult as IAnchorEurocodeAnchorageItemsCheck;

        private IBoltEurocodeAnchorageItemsCheck _boltEurocodeResult => _eurocodeResult as IBoltEurocodeAnchorageItemsCheck;

        #endregion

        #region IEurocodeAnchorageItemsResultViewModel properties

        #region Plate Result View Model
        public IEurocodeAnchorPlateResultViewModel PlateCheck { get; private set; }

        /// <summary>
        /// The front plate section is always shown, unlike the other sections.
        /// </summary>
        public bool PlateCheckNeeded => true;

        #endregion

        #region Back Plate Result View Model
        public IEurocodeAnchorPlateResultViewModel BackPlateCheck { get; private set; }

        public bool BackPlateCheckNeeded => _wallParameters.EurocodeCase.IsBoltPresent;

        #endregion

        #region Swivel Result View Model

        public IEurocodeSwivelResultViewModel SwivelCheck { get; private set; }

        public bool SwivelCheckNeeded => _wallParameters.EurocodeCase.IsSwivelPresent;

        #endregion

        #region Shear Resistance Of Flange Result View Model
        /// <summary>
        /// Reference to viewmodel for the Shear Resistance Of Flange datas.
        /// </summary>
        public IShearResistanceOfFlangeResultViewModel ShearResistanceOfFlangeCheck { get; private set; }

        public bool ShearResistanceOfFlangeCheckNeeded => _wallParameters.EurocodeCase.NeedToCheckShearResistanceOfFlange;

        #endregion

        #region Tensile Resistance Webs Result View Model
        public ITensileResistanceWebsResultViewModel TensileResistanceCheck { get; private set; }

        public bool TensileResistanceCheckNeeded => _wallParameters.EurocodeCase.NeedToCheckTensileResistanceWebs;

        #endregion

        #region Shear Resistance To Local Force Result View Model

        public IShearResistanceToLocalForceResultViewModel ShearResistanceToLocalForce { get; private set; }

        public bool ShearResistanceToLocalForceNeeded => _wallParameters.EurocodeCase.NeedToCheckShearResistanceToLocalTransverseForce;

        #endregion

        /// <summary>
        /// The sheet-pile section is shown when any one of its three checks applies.
        /// </summary>
        public bool SheetPileCheckNeeded => ShearResistanceToLocalForceNeeded || TensileResistanceCheckNeeded || ShearResistanceOfFlangeCheckNeeded;

        public ResultsComputationType ResultsComputationType
        {
            get
            {
                // && binds tighter than ||, so this returns Nan when there is a non-empty error
                // text, or when no result is set. Otherwise Valid picks between Admissible and
                // NotAdmissible.
                if (Errors != null && !Errors.IsNullOrEmpty() || _eurocodeResult == null)
                    return ResultsComputationType.Nan;

                return Valid ? ResultsComputationType.Admissible : ResultsComputationType.NotAdmissible;
            }
        }

        public bool HasErrors => Errors != null && !Errors.IsNullOrEmpty();

        /// <summary>
        /// Joins the result's error list into one multi-line string; it is null when there is no
        /// result or no error list.
        /// </summary>
        public string Errors => _eurocodeResult?.Errors?.ToMultiLineString();

        public bool Valid => _eurocodeResult.Valid;

        #endregion


        #region HandleConversionViewModel Members

        /// <summary>
        /// Both stay empty because the children and the result are fixed at construction; only
        /// Update refreshes the view.
        /// </summary>
        public override void ResetValues() { }

        /// <summary>
        /// Each section raises its flag, then the child reference, then the child's own Update. The
        /// summary properties come last, so ResultsComputationType is re-read together with Valid
        /// and Errors.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(() => PlateCheckNeeded);
            RaisePropertyChanged(() => PlateCheck);
            PlateCheck?.Update();

            RaisePropertyChanged(() => BackPlateCheckNeeded);
            RaisePropertyChanged(() => BackPlateCheck);
            BackPlateCheck?.Update();

            RaisePropertyChanged(() => SwivelCheckNeeded);
            RaisePropertyChanged(() => SwivelCheck);
            SwivelCheck?.Update();

            RaisePropertyChanged(() => ShearResistanceOfFlangeCheckNeeded);
            RaisePropertyChanged(() => ShearResistanceOfFlangeCheck);
            ShearResistanceOfFlangeCheck?.Update();

            RaisePropertyChanged(() => TensileResistanceCheckNeeded);
            RaisePropertyChanged(() => TensileResistanceCheck);
            TensileResistanceCheck?.Update();

            RaisePropertyChanged(() => ShearResistanceToLocalForceNeeded);
            RaisePropertyChanged(() => ShearResistanceToLocalForce);
            ShearResistanceToLocalForce?.Update();

            RaisePropertyChanged(() => SheetPileCheckNeeded);

            RaisePropertyChanged(() => Valid);
            RaisePropertyChanged(() => HasErrors);
            RaisePropertyChanged(() => Errors);
            RaisePropertyChanged(() => ResultsComputationType);
        }

        /// <summary>
        /// Resynchronize the viewmodel with the model.
        /// </summary>
        public override void SyncWithModel() { }

        #endregion
    }
}
