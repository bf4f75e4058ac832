using Business.Durability.Anchor;
using Common.Enums;

namespace Application_.Calculators
{
    /// <summary>
    /// Gives the allowed interval of the plate height (ha) of an anchoring detail.
    /// </summary>
    public interface IHaIntervalValidityCalculator
    {
        double GetMax(EnumEurocodeAnchoringCase? anchoringcase = null, SheetPileType? sheetPileType = null, double? widthFlangeMm = null, double? wallingSpace = null, bool? isBackPlate = null, double? baValue = null, bool? isBolt = null);

        double GetMin(EnumEurocodeAnchoringCase? anchoringcase = null, SheetPileType? sheetPileType = null, double? wallingSpace = null, bool? isBackPlate = null, double? dsgValue = null, double? taValue = null, bool? isBolt = null);
    }
}
