/*
 * Assembles and combines every check for one anchorage. The constructor picks the concrete checks
 * once: fixation checks for the anchor and, if present, the bolt, then plate item and waling
 * checks for the head wall and the anchor wall. Which checks exist depends on the scenario's
 * calculation method, its anchor calculation method, the fixation type and the anchorage flags.
 * Valid then asks each check whose Needed flag is true and fails on the first invalid one.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Common.Enums;
using Common.Configuration;
using Kernel.Durability.Anchoring.ASD;
using Kernel.Durability.Anchoring.ASD.Interfaces;
using Kernel.Durability.Anchoring.Eurocode;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems;
using Kernel.Durability.Anchoring.Eurocode.AnchorFixation;
using Kernel.Durability.Anchoring.Eccentric;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using Business.Shared;

namespace Kernel.Durability.Anchoring.Shared
{
    public class AnchorageCheck : IAnchorageCheck
    {
        #region .ctor

        public AnchorageCheck(IDurabilityScenario scenario, IAnchorage anchorage)
        {
            Scenario = scenario;
            Anchorage = anchorage;
            // Fixations are created before items. Neither method reads what the other sets, since
            // both decide only from the Needed flags, the scenario and the anchorage.
            CreateAnchorFixations();
            CreateAnchorageItems();
        }
        #endregion

        #region Properties
        public IDurabilityScenario Scenario { get; }
        public IAnchorage Anchorage { get; }
        /// <summary>
        /// The anchor fixation check is always built and always counted in Valid.
        /// </summary>
        public bool AnchorCheckNeeded => true;
        public IAbstractAnchorFixationCheck AnchorCheck { get; private set; }
        /// <summary>
        /// The bolt check exists only when the scenario reports a bolt for the head wall
        /// parameters, and HeadWallBoltItemsCheckNeeded also depends on this.
        /// </summary>
        public bool BoltCheckNeeded => Scenario.HasBolt(Anchorage.HeadWallParameters);
        public IAbstractAnchorFixationCheck BoltCheck { get; private set; }
        public bool HeadWallAnchorItemsCheckNeeded => Anchorage.PlateVerification && Scenario.CalculationMethod == CalculationMethod.EC3;
        public IAbstractAnchorageItemsCheck HeadWallAnchorItemsCheck { get; private set; }
        public bool HeadWallBoltItemsCheckNeeded => Anchorage.PlateVerification && Scenario.HasBolt(Anchorage.HeadWallParameters) && Scenario.CalculationMethod == CalculationMethod.EC3;
        public IAbstractAnchorageItemsCheck HeadWallBoltItemsCheck { get; private set; }
        /// <summary>
        /// Plate items are checked only under EC3 and waling only under ASD, so for one wall at
        /// most one of the two kinds exists.
        /// </summary>
        public bool HeadWallWalingCheckNeeded => Anchorage.PlateVerification && Scenario.CalculationMethod == CalculationMethod.ASD && Scenario.HasWaling(Anchorage.HeadWallParameters) && Anchorage.HeadWallParameters.WalingContext.CheckWaling;
        public IWalingCheck HeadWallWalingCheck { get; private set; }
        public bool AnchorWallAnchorItemsCheckNeeded
        {
            get
            {
                // The anchor wall counts as present either from the scenario or when the
                // durability configuration runs in anchor mode; AnchorWallVerification must also
                // be set.
                if (Anchorage.PlateVerification && (Scenario.IsAnchorWallPresent || ConfigurationHandler.DurabilityIsAnchorMode) && Anchorage.AnchorWallVerification)
                {
                    return Scenario.CalculationMethod == CalculationMethod.EC3;
                }
                return false;
            }
        }
        public IAbstractAnchorageItemsCheck AnchorWallAnchorItemsCheck { get; private set; }
        public bool AnchorWallWalingCheckNeeded
        {
            get
            {
                if (Anchorage.PlateVerification && (Scenario.IsAnchorWallPresent || ConfigurationHandler.DurabilityIsAnchorMode) &&
                                                    Scenario.CalculationMethod == CalculationMethod.ASD &&
                                                    Anchorage.AnchorWallVerification &&
                                                    Scenario.HasWaling(Anchorage.AnchorWallParameters))
                {
                    // Even with all outer conditions met, the waling context's own CheckWaling
                    // flag decides, as it does for the head wall.
                    return Anchorage.AnchorWallParameters.WalingContext.CheckWaling;
                }
                return false;
            }
        }
        public IWalingCheck AnchorWallWalingCheck { get; private set; }

        /// <summary>
        /// The anchorage check itself is always needed; only its parts are conditional.
        /// </summary>
        public bool Needed => true;

        /// <summary>
        /// Each Needed flag is re-read here, while the checks were created once in the constructor.
        /// The checks run in a fixed order, and the first failure returns false.
        /// </summary>
        public bool Valid
        {
            get
            {
                if (AnchorCheckNeeded && !AnchorCheck.Valid)
                    return false;
                if (BoltCheckNeeded && !BoltCheck.Valid)
                    return false;
                if (HeadWallAnchorItemsCheckNeeded && !HeadWallAnchorItemsCheck.Valid)
                    return false;
                if (HeadWallBoltItemsCheckNeeded && !HeadWallBoltItemsCheck.Valid)
                    return false;
                if (HeadWallWalingCheckNeeded && !HeadWallWalingCheck.Valid)
                    return false;
                if (AnchorWallAnchorItemsCheckNeeded && !AnchorWallAnchorItemsCheck.Valid)
                    return false;
                if (AnchorWallWalingCheckNeeded && !AnchorWallWalingCheck.Valid)
                    return false;
                return true;
            }
        }
        #endregion

        #region Private Methods
        private void CreateAnchorageItems()
        {
            // EC35 selects Eurocode item checks, and any other anchor method selects eccentric
            // ones. The eccentric checks take the head wall's ZTopSheetPile in place of the beta
            // factors.
            if (Scenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35)
            {
                if (HeadWallAnchorItemsCheckNeeded)
                {
                    HeadWallAnchorItemsCheck = new AnchorEurocodeAnchorageItemsCheck(Scenario, Scenario.HeadWall.MainPicker.SheetSection, Anchorage, Anchorage.HeadWallParameters, Anchorage.AnchorContext, Scenario.GammaStandard.GammaFactor, Scenario.HeadWall.BetaFactors, false, Scenario.WalingSfFactor);
                }
                if (HeadWallBoltItemsCheckNeeded)
                {
                    // The bolt item check uses the bolt context and the anchor item check uses the
                    // anchor context; the bolt Eurocode variant takes no extra boolean.
                    HeadWallBoltItemsCheck = new BoltEurocodeAnchorageItemsCheck(Scenario, Scenario.HeadWall.MainPicker.SheetSection, Anchorage, Anchorage.HeadWallParameters, Anchorage.BoltContext, Scenario.GammaStandard.GammaFactor, Scenario.HeadWall.BetaFactors, Scenario.WalingSfFactor);
                }
            }
            else
            {
                if (HeadWallAnchorItemsCheckNeeded)
                {
                    HeadWallAnchorItemsCheck = new AnchorEccentricAnchorageItemsCheck(Scenario, Scenario.HeadWall.MainPicker.SheetSection, Anchorage, Anchorage.HeadWallParameters, Anchorage.AnchorContext, Scenario.GammaStandard.GammaFactor, Scenario.HeadWall.Geometry.ZTopSheetPile, Scenario.WalingSfFactor);
                }
                if (HeadWallBoltItemsCheckNeeded)
                {
                    HeadWallBoltItemsCheck = new BoltEccentricAnchorageItemsCheck(Scenario, Scenario.HeadWall.MainPicker.SheetSection, Anchorage, Anchorage.HeadWallParameters, Anchorage.BoltContext, Scenario.GammaStandard.GammaFactor, Scenario.HeadWall.Geometry.ZTopSheetPile, Scenario.WalingSfFactor);
                }
            }

            if (HeadWallWalingCheckNeeded)
            {
                // Each waling check takes the waling context of its own wall, but the same
                // anchorage and scenario waling safety factor.
                HeadWallWalingCheck = new WalingCheck(Scenario, Anchorage.HeadWallParameters.WalingContext, Anchorage, Scenario.HeadWall.MainPicker.SheetSection, Scenario.WalingSfFactor);
            }
            if (AnchorWallAnchorItemsCheckNeeded)
            {
                // The anchor wall always uses the Eurocode item check, with the anchor wall's
                // section and beta factors. It passes true where the head wall call passes false.
                AnchorWallAnchorItemsCheck = new AnchorEurocodeAnchorageItemsCheck(Scenario, Scenario.AnchorWall.MainPicker.SheetSection, Anchorage, Anchorage.AnchorWallParameters, Anchorage.AnchorContext, Scenario.GammaStandard.GammaFactor, Scenario.AnchorWall.BetaFactors, true, Scenario.WalingSfFactor);
            }
            if (AnchorWallWalingCheckNeeded)
            {
                AnchorWallWalingCheck = new WalingCheck(Scenario, Anchorage.AnchorWallParameters.WalingContext, Anchorage, Scenario.AnchorWall.MainPicker.SheetSection, Scenario.WalingSfFactor);
            }
        }
        private void CreateAnchorFixations()
        {
            // EC3 gets Eurocode fixation checks. Every other calculation method, not only ASD,
            // gets the ASD fixation checks, which also receive the anchor safety factors.
            if (Scenario.CalculationMethod == CalculationMethod.EC3)
            {
                if (AnchorCheckNeeded)
                {
                    // Every fixation check, for anchor or bolt and under either method, is given
                    // the head wall's main section and the scenario's standard gamma factors.
                    AnchorCheck = new AnchorEurocodeCheck(Scenario, Anchorage, Anchorage.AnchorContext, Scenario.HeadWall.MainPicker.SheetSection, Scenario.GammaStandard.GammaFactor);
                }
                if (BoltCheckNeeded)
                {
                    BoltCheck = new BoltEurocodeCheck(Scenario, Anchorage, Anchorage.BoltContext, Scenario.HeadWall.MainPicker.SheetSection, Scenario.GammaStandard.GammaFactor);
                }
            }
            else
            {
                if (AnchorCheckNeeded)
                {
                    // A null fixation, or any type other than Torrevan, goes to the Asdo check.
                    if (Anchorage.AnchorContext.AnchorFixation != null && Anchorage.AnchorContext.AnchorFixation.AnchorType == AnchorType.TORREVAN)
                    {
                        AnchorCheck = new AnchorTorrevanAsdCheck(Scenario, Anchorage, Anchorage.AnchorContext, Scenario.HeadWall.MainPicker.SheetSection, Scenario.GammaStandard.GammaFactor, Scenario.AnchorSfFactors);
                    }
                    else
                    {
                        AnchorCheck = new AnchorAsdoAsdCheck(Scenario, Anchorage, Anchorage.AnchorContext, Scenario.HeadWall.MainPicker.SheetSection, Scenario.GammaStandard.GammaFactor, Scenario.AnchorSfFactors);
                    }
                }
                // The bolt repeats the anchor's Torrevan-or-Asdo choice, reading the fixation of
                // the bolt context.
                if (BoltCheckNeeded)
                {
                    if (Anchorage.BoltContext.AnchorFixation != null && Anchorage.BoltContext.AnchorFixation.AnchorType == AnchorType.TORREVAN)
                    {
                        BoltCheck = new BoltTorrevanAsdCheck(Scenario, Anchorage, Anchorage.BoltContext, Scenario.HeadWall.MainPicker.SheetSection, Scenario.GammaStandard.GammaFactor, Scenario.AnchorSfFactors);
                    }
                    else
                    {
                        BoltCheck = new BoltAsdoAsdCheck(Scenario, Anchorage, Anchorage.BoltContext, Scenario.HeadWall.MainPicker.SheetSection, Scenario.GammaStandard.GammaFactor, Scenario.AnchorSfFactors);
                    }
                }
            }
        }
        #endregion
    }
}
