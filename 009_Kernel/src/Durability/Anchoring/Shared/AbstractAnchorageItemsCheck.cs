/*
 * Holds the shared inputs for anchorage item checks and builds the waling check they use. The full
 * constructor stores the scenario, section, anchorage, wall parameters, fixation context and
 * factors, then creates a WalingCheck from the wall parameters' waling context. Subclasses decide
 * the calculation method, Needed and Valid.
 */
using Business.Durability;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using Kernel.Durability.Anchoring.ASD;
using Kernel.Durability.Anchoring.ASD.Interfaces;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using System.Collections.Generic;

namespace Kernel.Durability.Anchoring.Shared
{
    public abstract class AbstractAnchorageItemsCheck : IAbstractAnchorageItemsCheck
    {
        #region Fields
        protected IDurabilityScenario _scenario;
        #endregion

        #region ctor
        /// <summary>
        /// Leaves every input and WalingCheck unset; only Errors starts as an empty list.
        /// </summary>
        public AbstractAnchorageItemsCheck()
        {

        }
        public AbstractAnchorageItemsCheck(IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IGammaFactors gammaFactors, IWalingSfFactor walingSfFactor)
        {
            _scenario = scenario;
            SheetSection = sheetSection;
            GammaFactors = gammaFactors;
            AnchorFixationContext = anchorFixationContext;
            Anchorage = anchorage;
            WallAnchorParameters = wallAnchorParameters;
            WalingSfFactor = walingSfFactor;
            // Built last, from the same scenario, section, anchorage and waling factor.
            // wallAnchorParameters must be non-null because its WalingContext is read here.
            WalingCheck = new WalingCheck(_scenario, wallAnchorParameters.WalingContext, anchorage, sheetSection, walingSfFactor);
        }
        #endregion

        #region Properties
        public ISheetSection SheetSection { get; set; }
        public IWallAnchorParameters WallAnchorParameters { get; }
        public IAnchorage Anchorage { get; set; }
        public IGammaFactors GammaFactors { get; }
        public IWalingSfFactor WalingSfFactor { get; }
        public IAnchorFixationContext AnchorFixationContext { get; set; }
        public IWalingCheck WalingCheck { get; set; }
        public List<string> Errors { get; set; } = new List<string>();
        public abstract AnchorCalculationMethod AnchorCalculationMethod { get; }
        public abstract bool Needed { get; }
        public abstract bool Valid { get; }

        #endregion
    }
}
