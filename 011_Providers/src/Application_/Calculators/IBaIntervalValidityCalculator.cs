/*
 * Declares the lower and upper bounds of the plate width ba. Every argument is optional and
 * defaults to null, so a caller passes only the inputs it has.
 */
using Business.Shared.Interface;
using Business.Durability.Anchor;
using Common.Enums;

namespace Application_.Calculators
{
    /// <summary>
    /// Gives the allowed interval of the plate width (ba) of an anchoring detail.
    /// </summary>
    public interface IBaIntervalValidityCalculator
    {
        /// <summary>
        /// Upper bound of ba. It takes the same argument list as GetMin, so one set of values
        /// serves both bounds.
        /// </summary>
        double GetMax(EnumEurocodeAnchoringCase? anchoringcase = null, SheetPileType? sheetPileType = null, ISheetSection sheetSection = null, double? wallingSpace = null, bool? isBackPlate = null, double? dsgValue = null, double? taValue = null, double? fyValue = null, double? haValue = null, bool? isBolt = null);

        /// <summary>
        /// Lower bound of ba. Asked with the same arguments as GetMax, it gives the other end of
        /// the same interval.
        /// </summary>
        double GetMin(EnumEurocodeAnchoringCase? anchoringcase = null, SheetPileType? sheetPileType = null, ISheetSection sheetSection = null, double? wallingSpace = null, bool? isBackPlate = null, double? dsgValue = null, double? taValue = null, double? fyValue = null, double? haValue = null, bool? isBolt = null);
    }
}
