/*
 * Turns the kernel's anchorage check into a result view model for an anchor or a bolt. The
 * constructor picks that side's fixation check and builds the child view models: the Eurocode and
 * ASD fixation results and, when the kernel flags them, the head wall and anchor wall item
 * results. The status, error and visibility properties read the current scenario's calculation
 * methods on every get to choose which children count. Update and SetProjectContext pass refreshes
 * and the scenario manager down to the children, so derived classes only change how statuses and
 * errors are combined.
 */
using System;
using System.Windows;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.ASD.Interfaces;
using Kernel.Durability.Anchoring.Eccentric.Interfaces;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.Interfaces;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using UnitsNet;
using UnitsNet.Units;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public abstract class AbstractAnchorResultViewModel : HandleConversionViewModel<IDurabilityScenario>, IAbstractAnchorResultViewModel
    {
        /// <summary>
        /// Source of every kernel result read here; _anchorage reads through it on each access, so
        /// it must be set before any property that touches _anchorage is read.
        /// </summary>
        protected IAnchorageCheck _anchorageCheck;

        /// <summary>
        /// Passes no messenger and no registration token and leaves _anchorageCheck null, so
        /// properties that go through _anchorage cannot be read on an instance built this way.
        /// </summary>
        public AbstractAnchorResultViewModel() : base(null, RegisterToken.None)
            {}

        /// <summary>
        /// Unity resolves the class through this constructor; it only stores the check and builds
        /// no children, so every result property stays null until assigned.
        /// </summary>
        [Unity.InjectionConstructor]
        public AbstractAnchorResultViewModel(IMessenger messenger,IAnchorageCheck anchorageCheck) : base(messenger, RegisterToken.All)
        {
            _anchorageCheck = anchorageCheck;
        }

        /// <summary>
        /// Builds the child results of the anchor, or with isBolt of the bolt, from the kernel's
        /// anchorage check: the fixation result for each calculation method, then the head wall
        /// anchorage items result (Eurocode or eccentric, as the kernel computed it) and, for the
        /// anchor only, the anchor wall one.
        /// </summary>
        protected AbstractAnchorResultViewModel(IMessenger messenger, IAnchorageCheck anchorageCheck, ILoadsImageViewModel loadsImageViewModel, bool isBolt)
            : this(messenger, anchorageCheck)
        {
            // The chained constructor has already stored anchorageCheck, which is why _anchorage
            // can be read from here on; the bolt and anchor sides differ only in which check and
            // context are taken.
            var fixationCheck = isBolt ? anchorageCheck.BoltCheck : anchorageCheck.AnchorCheck;
            EurocodeAnchorFixationResult = new EurocodeAnchorFixationResultViewModel(messenger, fixationCheck);
            // Both fixation view models are built whatever the scenario's calculation method; the
            // properties below choose between them when they are read.
            AsdAnchorFixationResult = GetASdAnchorFixationViewModel(anchorageCheck.Scenario,
                isBolt ? _anchorage.BoltContext : _anchorage.AnchorContext, fixationCheck, isBolt);

            var headWallItemsNeeded = isBolt ? anchorageCheck.HeadWallBoltItemsCheckNeeded : anchorageCheck.HeadWallAnchorItemsCheckNeeded;
            var headWallItemsCheck = isBolt ? anchorageCheck.HeadWallBoltItemsCheck : anchorageCheck.HeadWallAnchorItemsCheck;
            // The Eurocode test runs first, so a check that fits both interfaces gets the Eurocode
            // view model; a false flag or a check of neither type leaves both head wall results
            // null, which the total status reports as Nan when it needs one.
            if (headWallItemsNeeded && headWallItemsCheck is IAbstractEurocodeAnchorageItemsCheck eurocodeItemsCheck)
            {
                HeadWallAnchorEurocodeResult = new EurocodeAnchorageItemsResultViewModel(messenger, _anchorage.HeadWallParameters, isBolt,
                    eurocodeItemsCheck, loadsImageViewModel);
            }
            else if (headWallItemsNeeded && headWallItemsCheck is IAbstractEccentricAnchorageItemsCheck eccentricItemsCheck)
            {
                HeadWallAnchorEccentricResult = new EccentricAnchorResultViewModel(messenger, _anchorage.HeadWallParameters, eccentricItemsCheck);
            }

            // The anchor wall has no bolt items check.
            if (!isBolt && anchorageCheck.AnchorWallAnchorItemsCheckNeeded)
            {
                // The as cast gives null when the kernel's anchor wall check is not a Eurocode
                // one, and that null is handed on to the view model.
                AnchorWallEurocodeResult = new EurocodeAnchorageItemsResultViewModel(messenger, _anchorage.AnchorWallParameters, false,
                    anchorageCheck.AnchorWallAnchorItemsCheck as IAbstractEurocodeAnchorageItemsCheck, loadsImageViewModel);
            }
        }

        /// <summary>
        /// Public despite the underscore name, and read through the check each time rather than
        /// cached.
        /// </summary>
        public IAnchorage _anchorage => _anchorageCheck.Anchorage;


        #region IAnchorResultViewModel Members

        public IEurocodeAnchorFixationResultViewModel EurocodeAnchorFixationResult { get; set; }

        public IASDAnchorFixationResultViewModel AsdAnchorFixationResult { get; set; }

        public bool PlateVerificationNeeded => _anchorage.PlateVerification;
        public IEurocodeAnchorageItemsResultViewModel HeadWallAnchorEurocodeResult { get; set; }

        /// <summary>
        /// These flags read CurrentScenario on each get, so they follow scenario changes but need
        /// the scenario manager set; an anchor method other than EC35 or Eccentric leaves both head
        /// wall flags false.
        /// </summary>
        public bool HeadWallEurocodeResultNeeded => _scenarioManager.CurrentScenario.AnchorCalculationMethod
            == AnchorCalculationMethod.EC35;

        public IEurocodeAnchorageItemsResultViewModel AnchorWallEurocodeResult { get; set; }

        /// <summary>
        /// True when the anchorage asks for anchor wall verification and either the scenario has an
        /// anchor wall or the global anchor mode setting is on.
        /// </summary>
        public bool AnchorWallEurocodeResultNeeded => (_scenarioManager.CurrentScenario.IsAnchorWallPresent
                                                           || Common.Configuration.ConfigurationHandler
                                                               .DurabilityIsAnchorMode)
                                                          && _anchorage.AnchorWallVerification;

        public IEccentricAnchorResultViewModel HeadWallAnchorEccentricResult { get; set; }

        public bool HeadWallEccentricResultNeeded => _scenarioManager.CurrentScenario.AnchorCalculationMethod
            == AnchorCalculationMethod.Eccentric ;

        /// <summary>
        /// Works in two passes so that Nan outranks NotAdmissible: first each required result is
        /// tested for null or Nan, then the same results for NotAdmissible. Under EC3 with plate
        /// verification, a NotAdmissible fixation and a Nan head wall result give Nan.
        /// </summary>
        public virtual ResultsComputationType TotalResultsComputationType
        {
            get
            {
                if (_scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3)
                {
                    if (EurocodeAnchorFixationResult == null
                        || EurocodeAnchorFixationResult.ResultsComputationType == ResultsComputationType.Nan)
                        return ResultsComputationType.Nan;
                }
                else
                {
                    if (AsdAnchorFixationResult == null
                        || AsdAnchorFixationResult.ResultsComputationType == ResultsComputationType.Nan)
                        return ResultsComputationType.Nan;
                }
                // Head wall results count only under EC3 with plate verification; EC35 then
                // requires the Eurocode head wall result, and every other anchor method requires
                // the eccentric one.
                if (PlateVerificationNeeded
                    && _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3)
                {
                    if (_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35)
                    {
                        if (HeadWallAnchorEurocodeResult == null || HeadWallAnchorEurocodeResult.ResultsComputationType
                            == ResultsComputationType.Nan)
                            return ResultsComputationType.Nan;
                    }
                    else if (HeadWallAnchorEccentricResult == null
                             || HeadWallAnchorEccentricResult.ResultsComputationType == ResultsComputationType.Nan)
                        return ResultsComputationType.Nan;
                }
                // The first pass already returned Nan for any needed result that was null, so
                // these dereferences cannot meet null.
                if (_scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3)
                {
                    if (EurocodeAnchorFixationResult.ResultsComputationType == ResultsComputationType.NotAdmissible)
                        return ResultsComputationType.NotAdmissible;
                }
                else
                {
                    if (AsdAnchorFixationResult.ResultsComputationType == ResultsComputationType.NotAdmissible)
                        return ResultsComputationType.NotAdmissible;
                }
                if (PlateVerificationNeeded
                    && _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3)
                {
                    if (_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35)
                    {
                        if (HeadWallAnchorEurocodeResult.ResultsComputationType == ResultsComputationType.NotAdmissible)
                            return ResultsComputationType.NotAdmissible;
                    }
                    else if (HeadWallAnchorEccentricResult.ResultsComputationType == ResultsComputationType.NotAdmissible)
                        return ResultsComputationType.NotAdmissible;
                }
                return ResultsComputationType.Admissible;
            }
        }

        /// <summary>
        /// Same two-pass order as the total, but only the fixation result for the current
        /// calculation method is judged; head wall results are ignored.
        /// </summary>
        public virtual ResultsComputationType ResultsComputationType
        {
            get
            {
                if (_scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3)
                {
                    if (EurocodeAnchorFixationResult == null
                        || EurocodeAnchorFixationResult.ResultsComputationType == ResultsComputationType.Nan)
                        return ResultsComputationType.Nan;
                }
                else
                {
                    if (AsdAnchorFixationResult == null
                        || AsdAnchorFixationResult.ResultsComputationType == ResultsComputationType.Nan)
                        return ResultsComputationType.Nan;
                }
                if (_scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3)
                {
                    if (EurocodeAnchorFixationResult.ResultsComputationType == ResultsComputationType.NotAdmissible)
                        return ResultsComputationType.NotAdmissible;
                }
                else
                {
                    if (AsdAnchorFixationResult.ResultsComputationType == ResultsComputationType.NotAdmissible)
                        return ResultsComputationType.NotAdmissible;
                }
                return ResultsComputationType.Admissible;
            }
        }

        public virtual string TotalErrors
        {
            get
            {
                // Starts from the fixation errors of the current calculation method, which may be
                // null.
                string eErrors = _scenarioManager.CurrentScenario.CalculationMethod
                                 == CalculationMethod.EC3
                    ? EurocodeAnchorFixationResult?.Errors
                    : AsdAnchorFixationResult?.Errors;
                // Unlike the total status, head wall errors are added whenever plate verification
                // is on, under EC3 or not; the anchor calculation method picks the Eurocode or
                // eccentric result.
                if (PlateVerificationNeeded)
                {
                    string hrErrors = _scenarioManager.CurrentScenario.AnchorCalculationMethod
                                      == AnchorCalculationMethod.EC35
                        ? HeadWallAnchorEurocodeResult?.Errors
                        : HeadWallAnchorEccentricResult?.Errors;
                    // Equal strings, including two nulls, are kept once. Otherwise a newline is
                    // placed between the parts only when the first has text: "A" and "B" give "A",
                    // newline, "B"; null and "B" give "B"; "A" and null give "A" followed by a
                    // newline.
                    if (hrErrors != eErrors)
                    {
                        if (!eErrors.IsNullOrEmpty())
                            eErrors += Environment.NewLine;
                        eErrors += hrErrors;
                    }
                }
                return eErrors;
            }
        }

        public virtual string Errors => _scenarioManager.CurrentScenario.CalculationMethod ==
            CalculationMethod.EC3
            ? EurocodeAnchorFixationResult?.Errors
            : AsdAnchorFixationResult?.Errors;

        /// <summary>
        /// Reads the virtual status, so a subclass override decides; Nan and NotAdmissible both
        /// count as not valid.
        /// </summary>
        public bool Valid => ResultsComputationType != ResultsComputationType.Admissible ? false : true;

        public bool TotalValid => TotalResultsComputationType != ResultsComputationType.Admissible 
            ? false : true;

        #endregion

        
        

        /// <summary>
        /// Picks the ASD result view model by anchor type. A missing context or fixation falls back
        /// to the Torrevan view model. Otherwise isBolt chooses between the bolt and anchor variants.
        /// </summary>
        protected IASDAnchorFixationResultViewModel GetASdAnchorFixationViewModel(IDurabilityScenario scenario
            , IAnchorFixationContext anchor, IAbstractAnchorFixationCheck resultFromKernel, bool isBolt)
        {
            //CHECK IF IT IS TORREVAN OTHERWISE ADD IS BOLT TO INTENTIFY A ASDO BOLT AND ASDO ANCHOR
            if (anchor?.AnchorFixation == null || anchor.AnchorFixation.AnchorType == AnchorType.TORREVAN)
                return new AsdTorrevanAnchorFixationResultViewModel(Messenger, resultFromKernel);
            // Reached only for non-Torrevan anchors, so isBolt picks between the two ASDO
            // variants.
            if (isBolt)
                return new AsdAsdoBoltViewModel(Messenger, resultFromKernel);
            return new AsdAsdoAnchorViewModel(Messenger, resultFromKernel);
        }

        /// <summary>
        /// Raises the flags and status first, then each child property, and calls Update on every
        /// child that exists so its own values refresh.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(Errors));
            RaisePropertyChanged(nameof(Valid));
            RaisePropertyChanged(nameof(ResultsComputationType));
            RaisePropertyChanged(nameof(PlateVerificationNeeded));
            RaisePropertyChanged(nameof(AnchorWallEurocodeResultNeeded));
            RaisePropertyChanged(nameof(HeadWallEurocodeResultNeeded));
            RaisePropertyChanged(nameof(HeadWallEccentricResultNeeded));
            RaisePropertyChanged(nameof(EurocodeAnchorFixationResult));
            EurocodeAnchorFixationResult?.Update();
            RaisePropertyChanged(nameof(AsdAnchorFixationResult));
            AsdAnchorFixationResult?.Update();
            RaisePropertyChanged(nameof(HeadWallAnchorEurocodeResult));
            HeadWallAnchorEurocodeResult?.Update();
            RaisePropertyChanged(nameof(AnchorWallEurocodeResult));
            AnchorWallEurocodeResult?.Update();
            RaisePropertyChanged(nameof(HeadWallAnchorEccentricResult));
            HeadWallAnchorEccentricResult?.Update();
        }

        public override void SetProjectContext(Business.Shared.Interface.IScenarioManager<IDurabilityScenario> project)
        {
            // The base stores the manager first; the four children listed then get the same
            // manager, skipping any that were not built.
            base.SetProjectContext(project);
            EurocodeAnchorFixationResult?.SetProjectContext(project);
            AsdAnchorFixationResult?.SetProjectContext(project);
            HeadWallAnchorEurocodeResult?.SetProjectContext(project);
            AnchorWallEurocodeResult?.SetProjectContext(project);
        }
    }
}
