using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eccentric.Interfaces;
using Kernel.Durability.Anchoring.ASD;
using Kernel.Durability.Anchoring.Eccentric.PlatesChecks.Interfaces;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces;
using Kernel.Durability.Anchoring.Shared;

namespace Kernel.Durability.Anchoring.Eccentric
{
    /// <summary>
    /// Abstract eccentric anchorage items check class
    /// </summary>
    public abstract class AbstractEccentricAnchorageItemsCheck : AbstractAnchorageItemsCheck, IAbstractEccentricAnchorageItemsCheck
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="scenario"></param>
        /// <param name="sheetSection"></param>
        /// <param name="anchorage"></param>
        /// <param name="wallAnchorParameters"></param>
        /// <param name="anchorFixationContext"></param>
        /// <param name="gammaFactors"></param>
        /// <param name="zTop"></param>
        /// <param name="walingSfFactor"></param>
        public AbstractEccentricAnchorageItemsCheck(IDurabilityScenario scenario, 
                                                    ISheetSection sheetSection, 
                                                    IAnchorage anchorage, 
                                                    IWallAnchorParameters wallAnchorParameters, 
                                                    IAnchorFixationContext anchorFixationContext, 
                                                    IGammaFactors gammaFactors,
                                                    double zTop,
                                                    IWalingSfFactor walingSfFactor) 
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, gammaFactors, walingSfFactor)
        {
            // The top coordinate of the eccentric wall, passed on to the sheet pile checks built
            // by subclasses.
            ZTop = zTop;
            _scenario = scenario;
        }

        /// <summary>
        /// Gets the top of the Eccentric wall coordinate.
        /// </summary>
        public double ZTop { get; protected set; }

        /// <summary>
        /// Gets the internal eccentric plate case.
        /// </summary>
        public EnumCasePlate EnumCasePlate
        {           
            // The internal plate case comes from the eccentric case in the wall anchor parameters.
            get { return WallAnchorParameters.EccentricCase.InternalCase; }
        }

        /// <summary>
        /// Gets and sets the front plate check.
        /// </summary>
        public IAbstractEccentricPlateCheck FrontPlateCheck { get; protected set; }

        /// <summary>
        /// Gets and sets the back plate check.
        /// </summary>
        public IAbstractEccentricPlateCheck BackPlateCheck { get; protected set; }

        /// <summary>
        /// Gets and sets the eccentric sheetpile anchorage items check.
        /// </summary>
        public IAbstractEccentricSheetPileAnchorageItemsCheck SheetPileCheck { get; protected set; }

        /// <summary>
        /// Gets the calculation method.
        /// </summary>
        public override AnchorCalculationMethod AnchorCalculationMethod
        {
            get { return AnchorCalculationMethod.EC35; }
        }

        /// <summary>
        /// Gets if the check is needed.
        /// </summary>
        public override bool Needed
        {
            // Runs only when plate verification is requested on the anchorage.
            get { return Anchorage.PlateVerification; }
        }

        /// <summary>
        /// Gets if the plate check is valid.
        /// </summary>
        public override bool Valid
        {
            // Each sub-check counts only when Needed, and a missing back plate counts as passing.
            // FrontPlateCheck, its swivel check and SheetPileCheck must be set by the subclass
            // constructor, or this throws. SheetPileCheck is always required, whatever its Needed
            // flag.
            get { return (FrontPlateCheck.Needed ? FrontPlateCheck.Valid : true) && (FrontPlateCheck.EccentricSwivelCheck.Needed ? FrontPlateCheck.EccentricSwivelCheck.Valid : true)
                &&
                    ((BackPlateCheck != null) ? (BackPlateCheck.Needed ? BackPlateCheck.Valid : true) && (BackPlateCheck.EccentricSwivelCheck.Needed ? BackPlateCheck.EccentricSwivelCheck.Valid : true) : true)
                &&
                    (WalingCheck.Needed ? WalingCheck.Valid : true) && SheetPileCheck.Valid; }
        }
    }
}
