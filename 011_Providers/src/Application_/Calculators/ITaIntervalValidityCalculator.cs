using Business.Shared.Interface;
using Business.Durability.Anchor;
using Common.Enums;

namespace Application_.Calculators
{
    /// <summary>
    /// Gives the allowed interval of the plate thickness (ta) of an anchoring detail.
    /// </summary>
    public interface ITaIntervalValidityCalculator
    {
        double GetMax(EnumEurocodeAnchoringCase? anchoringcase = null, ISheetSection sheetSection = null, bool? isBackPlate = null, double? daValue = null, bool? isBolt = null);

        double GetMin(EnumEurocodeAnchoringCase? anchoringcase = null, ISheetSection sheetSection = null, bool? isBackPlate = null, double? dsgValue = null, double? daValue = null, double? dValue = null, bool? isBolt = null);
    }
}
