/*
 * Checks sheet-pile bending at a chosen section. The section's W and design Fy are reduced by the
 * smallest BetaEc that any anchor-level check gives at the section's Z, and the result is compared
 * with the section moment. Each anchor-level check computes its own factor from its anchor load
 * level, so those checks must be built and complete before this check is read.
 */
using System;
using System.Collections.Generic;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces;
using Kernel.Durability.SheetPileEurocode35Method;

namespace Kernel.Durability.Anchoring.Eccentric.SheetPileChecks
{
    public class EccentricSheetPileCheckAtSomePointCheck : ICheck, IEccentricSheetPileAtSomePointCheck
    {
        #region Fields
        /// <summary>
        /// Beta factors (1, 1) feed the design section, which exists only when a section is given;
        /// Fy reads 0 otherwise.
        /// </summary>
        private BetaFactors _betaFactors;
        private DesignSheetSectionEC35 _designSheetSectionEC35;
        #endregion

        #region Constructor
        public EccentricSheetPileCheckAtSomePointCheck(ILoads loadsAtSomePoints,
            List<IAbstractEccentricSheetPileAnchorageItemsCheck> anchorLevelsCheck,
            ISheetSection sheetSection,
            IGammaFactors gammaFactors)
        {
            AnchorLevelsCheck = anchorLevelsCheck;
            LoadsAtSomePoints = loadsAtSomePoints;
            SheetSection = sheetSection;
            GammaFactors = gammaFactors;
            _betaFactors = new BetaFactors(1, 1);
            if (SheetSection != null)
                _designSheetSectionEC35 = new DesignSheetSectionEC35(SheetSection, _betaFactors, GammaFactors);
        }
        #endregion

        #region Properties
        #region Inputs
        private List<IAbstractEccentricSheetPileAnchorageItemsCheck> AnchorLevelsCheck { get; set; }
        public ILoads LoadsAtSomePoints { get; private set; }
        private List<IAnchor> Anchors { get; set; }

        public ISheetSection SheetSection { get; private set; }
        private IGammaFactors GammaFactors { get; set; }
        #endregion

        #region 1.4 Plus petit taux d'encastrement au niveau du point considéré
        /// <summary>
        /// Starts at 1, so an empty list, or levels farther than Lec/2 away, leave the section
        /// unreduced; e.g. levels giving 0.9 and 0.95 yield 0.9.
        /// </summary>
        public double BetaEcAtSomePoint
        {
            get
            {
                var minimum = 1.0;
                var l = 0.0;
                var c = 1.0;
                foreach (var x in AnchorLevelsCheck)
                {
                    l = LoadsAtSomePoints.Z;
                    c = x.BetaEcAtSomePoint(l);
                    minimum = Math.Min(minimum, c);
                }
                return minimum;
            }
        }
        #endregion

        #region 1.5 Section nette au point considéré

        /// <summary>
        /// The section's W taken as is, with no Rw reduction as used at anchor points.
        /// </summary>
        public double W
        {
            get
            {
                if (SheetSection == null)
                    return 0;
                return SheetSection.W;
            }
        }
        #endregion

        #region 1.6.1 Limite d'élasticité en pied de palplanche
        public double Fy
        {
            get
            {
                if (_designSheetSectionEC35 == null)
                    return 0;
                return _designSheetSectionEC35.Fy;
            }
        }
        #endregion

        #region 1.8 Resistance de la palplanche en flexion

        public double Gamma0
        {
            get { return GammaFactors.Gamma0; }
        }


        /// <summary>
        /// BetaEc·W·Fy/γ0, e.g. 0.9·W·355/1.0; it is 0 when γ0 ≤ 0 and also when there is no
        /// section.
        /// </summary>
        public double McRdAtSomeSection
        {
            get {
                if (Gamma0 <= 0)
                    return 0;
                return BetaEcAtSomePoint * W * Fy / Gamma0;
            }
        }
        #endregion

        #region 1.8.6 Verification de non rupture en flexion
        public double MEdAtSomeSection
        {
            get { return LoadsAtSomePoints.MEdAbs; }
        }
        #endregion

        
        #endregion

        #region ICheck Members

        /// <summary>
        /// Only a section carrying a nonzero moment needs the check; Valid still compares MEd with
        /// McRd whenever it is read.
        /// </summary>
        public bool Needed
        {
            get { return MEdAtSomeSection != 0; }
        }

        public bool Valid
        {
            get { return MEdAtSomeSection <= McRdAtSomeSection; }
        }
        #endregion
    }
}
