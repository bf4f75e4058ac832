/*
 * Eccentric anchorage-items contract. On top of the shared anchorage-items check, it adds the
 * chosen plate case, a check for each of the front and back plates, and the sheet-pile check.
 */
using Business.Durability.Anchor;
using Business.Shared;
using Kernel.Durability.Anchoring.Eccentric.PlatesChecks.Interfaces;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces;
using Kernel.Durability.Anchoring.Shared.Interfaces;

namespace Kernel.Durability.Anchoring.Eccentric.Interfaces
{
    public interface IAbstractEccentricAnchorageItemsCheck :IAbstractAnchorageItemsCheck
    {
        EnumCasePlate EnumCasePlate { get; }
        IAbstractEccentricPlateCheck FrontPlateCheck { get; }
        IAbstractEccentricPlateCheck BackPlateCheck { get; }
        IAbstractEccentricSheetPileAnchorageItemsCheck SheetPileCheck { get; }
    }
}
