/*
 * Gathers the results for one anchorage from a single injected anchorage check. It always builds
 * an anchor result, and builds a bolt result and head-wall and anchor-wall waling results only
 * when the check asks for them. Errors, Valid and ResultsComputationType judge only the anchor and
 * the bolt, while the Total variants also fold in the waling results. SetProjectContext and Update
 * are passed down to every child that exists.
 */
using System;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using Unity;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class AnchorageResultViewModel : HandleConversionViewModel<IDurabilityScenario>, IAnchorageResultViewModel
    {
        /// <summary>
        /// Null when the parameterless constructor was used or a null check was given. Every Needed
        /// flag then reads false and both categories read Nan.
        /// </summary>
        private IAnchorageCheck _anchorageCheck;

        private IAnchorage _anchorage => _anchorageCheck?.Anchorage;

        public AnchorageResultViewModel() : base(null, RegisterToken.None)
        {

        }

        [InjectionConstructor]
        public AnchorageResultViewModel(IMessenger messenger, IAnchorageCheck anchorageCheck, ILoadsImageViewModel loadsImageViewModel) : base(messenger)
        {
            _anchorageCheck = anchorageCheck;
            // With no check, no children are built, so every child property stays null.
            if (_anchorageCheck == null) return;
            AnchorResult = new AnchorResultViewModel(messenger, _anchorageCheck, loadsImageViewModel);
            // Children are created only when needed, so code must test the matching Needed flag
            // before reading BoltResult or a waling result.
            if (_anchorageCheck.BoltCheckNeeded) BoltResult = new BoltResultViewModel(messenger, _anchorageCheck, loadsImageViewModel);
            if (anchorageCheck.HeadWallWalingCheckNeeded) HeadWallWalingResult = new WalingResultViewModel(Messenger, anchorageCheck.HeadWallWalingCheck);
            if (anchorageCheck.AnchorWallWalingCheckNeeded) AnchorWallWalingResult = new WalingResultViewModel(Messenger, anchorageCheck.AnchorWallWalingCheck);
        }

        public int AnchorageNumber { get; set; }

        /// <summary>
        /// Joins the anchor, bolt and waling error texts, one per line; a skipped part adds
        /// nothing. With no check there are no texts.
        /// </summary>
        public string TotalErrors
        {
            get
            {
                var totalErrors = AnchorResult?.TotalErrors;
                if (BoltNeeded) totalErrors += Environment.NewLine + BoltResult.TotalErrors;
                if (HeadWallWalingResultNeeded) totalErrors += Environment.NewLine + HeadWallWalingResult.Errors;
                if (AnchorWallWalingResultNeeded) totalErrors += Environment.NewLine + AnchorWallWalingResult.Errors;
                return totalErrors;
            }
        }

        /// <summary>
        /// Holds only the anchor and bolt error texts; waling errors appear only in TotalErrors.
        /// For example, anchor "A" and a needed bolt "B" give "A", a newline, then "B".
        /// </summary>
        public string Errors
        {
            get
            {
                var errors = AnchorResult?.Errors;
                if (BoltNeeded) errors += Environment.NewLine + BoltResult.Errors;
                return errors;
            }
        }


        /// <summary>
        ///     The anchor result property
        /// </summary>
        public IAbstractAnchorResultViewModel AnchorResult { get; set; }

        /// <summary>
        ///     The bolt result property
        /// </summary>
        public IAbstractAnchorResultViewModel BoltResult { get; set; }

        public bool BoltNeeded => _anchorageCheck?.BoltCheckNeeded == true;

        public IWalingResultViewModel HeadWallWalingResult { get; set; }

        public bool HeadWallWalingResultNeeded => _anchorageCheck?.HeadWallWalingCheckNeeded == true;

        public IWalingResultViewModel AnchorWallWalingResult { get; set; }

        public bool AnchorWallWalingResultNeeded => _anchorageCheck?.AnchorWallWalingCheckNeeded == true;

        /// <summary>
        /// The checks run in a fixed order and the first match wins. No check, or any error text,
        /// gives Nan. Under plate verification with EC3, a needed waling result that is missing or
        /// Nan also gives Nan. Next, a not-admissible waling result, or an anchor or needed bolt
        /// that is not totally valid, gives NotAdmissible. Anything else is Admissible. Outside the
        /// EC3 plate case, a Nan waling result does not decide the outcome.
        /// </summary>
        public ResultsComputationType TotalResultsComputationType
        {
            get
            {
                if (_anchorageCheck == null) return ResultsComputationType.Nan;
                if (TotalErrors != null && !TotalErrors.IsNullOrWhiteSpace()) return ResultsComputationType.Nan;
                // Reads the current scenario through the scenario manager held by the base class,
                // so the project context must be set before this branch is reached.
                if (_anchorage.PlateVerification && _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3)
                {
                    if (HeadWallWalingResultNeeded)
                    {
                        if (HeadWallWalingResult == null || HeadWallWalingResult.ResultsComputationType == ResultsComputationType.Nan)
                            return ResultsComputationType.Nan;
                    }

                    if (AnchorWallWalingResultNeeded)
                    {
                        if (AnchorWallWalingResult == null || AnchorWallWalingResult.ResultsComputationType == ResultsComputationType.Nan)
                            return ResultsComputationType.Nan;
                    }
                }

                // && binds tighter than ||, so each side pairs one Needed flag with its own waling
                // result.
                if (HeadWallWalingResultNeeded && HeadWallWalingResult.ResultsComputationType == ResultsComputationType.NotAdmissible ||
                    AnchorWallWalingResultNeeded && AnchorWallWalingResult.ResultsComputationType == ResultsComputationType.NotAdmissible)
                    return ResultsComputationType.NotAdmissible;

                if (!AnchorResult.TotalValid || BoltNeeded && !BoltResult.TotalValid) return ResultsComputationType.NotAdmissible;
                return ResultsComputationType.Admissible;
            }
        }

        /// <summary>
        /// Follows the same order as the total verdict but covers only the anchor and the bolt.
        /// Error text gives Nan before validity is looked at, so a result with both errors and
        /// failed checks reads Nan.
        /// </summary>
        public ResultsComputationType ResultsComputationType
        {
            get
            {
                if (_anchorageCheck == null) return ResultsComputationType.Nan;
                if (Errors != null && !Errors.IsNullOrWhiteSpace()) return ResultsComputationType.Nan;
                if (!AnchorResult.Valid || BoltNeeded && !BoltResult.Valid) return ResultsComputationType.NotAdmissible;
                return ResultsComputationType.Admissible;
            }
        }

        /// <summary>
        /// Requires the joined error text to be empty as well as the category to be Admissible.
        /// </summary>
        public bool Valid => Errors.IsNullOrEmpty() && ResultsComputationType == ResultsComputationType.Admissible;

        public bool TotalValid => TotalErrors.IsNullOrEmpty() && TotalResultsComputationType == ResultsComputationType.Admissible;

        public bool TotalHasErrors => TotalResultsComputationType == ResultsComputationType.Nan;

        public bool HasErrors => ResultsComputationType == ResultsComputationType.Nan;


        /// <summary>
        /// The base context is set first and then passed to each child that was built; absent
        /// children are skipped.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
            AnchorResult?.SetProjectContext(project); // this will set the current scenario in every child
            BoltResult?.SetProjectContext(project); // this will set the current scenario in every child
            HeadWallWalingResult?.SetProjectContext(project); // this will set the current scenario in every child
            AnchorWallWalingResult?.SetProjectContext(project); // this will set the current scenario in every child

        }

        public override void ResetValues()
        {

        }

        public override void SyncWithModel()
        {

        }

        /// <summary>
        /// Each child is announced and refreshed before the aggregate properties are raised, so
        /// bindings on the totals read children that are already up to date.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("AnchorResult");
            AnchorResult?.Update();
            RaisePropertyChanged("BoltNeeded");
            RaisePropertyChanged("BoltResult");
            BoltResult?.Update();

            RaisePropertyChanged("HeadWallWalingResultNeeded");
            RaisePropertyChanged("HeadWallWalingResult");
            HeadWallWalingResult?.Update();

            RaisePropertyChanged("AnchorWallWalingResultNeeded");
            RaisePropertyChanged("AnchorWallWalingResult");
            AnchorWallWalingResult?.Update();

            RaisePropertyChanged("TotalValid");
            RaisePropertyChanged("TotalResultsComputationType");
            RaisePropertyChanged("Valid");
            RaisePropertyChanged("ResultsComputationType");
        }


    }
}
