/*
 * Computes lower and upper bounds for a width in an anchor check, chosen by anchoring case, sheet
 * pile type, and the bolt and back-plate flags. GetMin and GetMax each test a fixed sequence of
 * case combinations, and the first match returns. Some matches call the same method again with
 * different flags, so one case's answer is defined by another. Most results are sheet-section
 * dimensions times 1000 or a factor of them. The haValue, dsgValue and taValue formulas are not
 * scaled. Any combination that matches nothing gets an open bound: 0 for the minimum and
 * Double.MaxValue for the maximum.
 */
using Application_.Calculators;
using Business.Durability.Anchor;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using System;
using Unity;

namespace BootStrap.Calculators
{
  /// <summary>
  /// Stateless. Each call depends only on its arguments, so one instance can be shared.
  /// </summary>
  class BaIntervalValidityCalculator: IBaIntervalValidityCalculator
  {
    #region Constructors

    /// <summary>
    /// Unity uses this parameterless constructor when it resolves the calculator.
    /// </summary>
    [InjectionConstructor]
    public BaIntervalValidityCalculator() {}

    #endregion

    #region Methods

    /// <summary>
    /// The flag tests use lifted nullable comparisons, so a null isBolt or isBackPlate matches
    /// neither the true nor the false tests. For example, ZPile with Case74 and isBolt null reaches
    /// the final return.
    /// </summary>
    public double GetMax(EnumEurocodeAnchoringCase? anchoringcase = default(EnumEurocodeAnchoringCase?), SheetPileType? sheetPileType = default(SheetPileType?), ISheetSection sheetSection = default(ISheetSection), double? wallingSpace = default(double?), bool? isBackPlate = default(bool?), double? dsgValue = default(double?), double? taValue = default(double?), double? fyValue = default(double?), double? haValue = default(double?), bool? isBolt = default(bool?))
    {
      // Widens BfIn by twice C_Plate divided by the tangent of Alpha after ToRadians. If that
      // tangent is 1, BfIn 0.2 and C_Plate 0.01 give (0.2 + 0.02) * 1000 = 220.
      if (sheetPileType == SheetPileType.ZPile && (anchoringcase == EnumEurocodeAnchoringCase.Case74 || anchoringcase == EnumEurocodeAnchoringCase.Case75a) && isBolt == false)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        var bfIn = sheetSection.BfIn;
        var cPlate = sheetSection.C_Plate;
        var alphaRadian = sheetSection.Alpha.ToRadians();
        return (bfIn + (2 * (cPlate / Math.Tan(alphaRadian)))) * 1000;
      }

      // Only isBolt is tested here. isBackPlate has no effect on this result.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case74_Swivel && isBolt == true)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return sheetSection.BfIn * 1000;
      }

      // No flag is tested. haValue is scaled by 1.5 but not by 1000, so haValue 200 gives 300.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case75a_Swivel)
      {
        if (!haValue.HasValue) throw new ArgumentNullException(nameof(haValue));
        return haValue.Value * 1.5;
      }

      // isBackPlate is not tested here, so any back-plate value with no bolt gives Bc * 1000.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case76 && isBolt == false)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return sheetSection.Bc * 1000;
      }

      if (sheetPileType == SheetPileType.UPile && anchoringcase == EnumEurocodeAnchoringCase.Case74 && isBolt == false)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return sheetSection.BfIn * 1000;
      }

      // Forwards with isBolt = false and isBackPlate = null, so the UPile / Case74 / no-bolt
      // case answers. The result is BfIn * 1000.
      if (sheetPileType == SheetPileType.UPile && anchoringcase == EnumEurocodeAnchoringCase.Case74 && isBolt == true && isBackPlate == false)
      {
        return GetMax(EnumEurocodeAnchoringCase.Case74, SheetPileType.UPile, sheetSection, null, null, null, null, null, null, false);
      }

      // With a back plate the bound uses Bf instead of BfIn, so it differs from the no-back-plate
      // forward above.
      if (sheetPileType == SheetPileType.UPile && anchoringcase == EnumEurocodeAnchoringCase.Case74 && isBolt == true && isBackPlate == true)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return sheetSection.Bf * 1000;
      }

      if (sheetPileType == SheetPileType.UPile && anchoringcase == EnumEurocodeAnchoringCase.Case75a_Swivel)
      {
        if (!haValue.HasValue) throw new ArgumentNullException(nameof(haValue));
        return haValue.Value * 1.5;
      }

      // isBolt is not tested, so Case75a on a U pile always uses BfIn * 1000.
      if (sheetPileType == SheetPileType.UPile && anchoringcase == EnumEurocodeAnchoringCase.Case75a)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return sheetSection.BfIn * 1000;
      }

      // The maximum is 1.5 times the UPile / Case74_Swivel minimum, (Bf + 2 * R0) * 1000. Example:
      // Bf 0.1 and R0 0.01 give a minimum of 120 and a maximum of 180. No inputs other than the
      // section are passed on.
      if (sheetPileType == SheetPileType.UPile && anchoringcase == EnumEurocodeAnchoringCase.Case74_Swivel)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return GetMin(EnumEurocodeAnchoringCase.Case74_Swivel, SheetPileType.UPile, sheetSection, null, null, null, null, null, null, null) * 1.5;
      }

      // Forwards with isBolt = false and isBackPlate = null, so the Z / Case76 /
      // no-bolt case answers with Bc * 1000. A null section therefore throws there.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case76 && isBolt == true && isBackPlate == false)
      {
        return GetMax(EnumEurocodeAnchoringCase.Case76, SheetPileType.ZPile, sheetSection, null, null, null, null, null, null, false);
      }

      // Gives the same value as the no-bolt Case76 case. The back plate changes nothing in the
      // maximum.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case76 && isBolt == true && isBackPlate == true)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return sheetSection.Bc * 1000;
      }

      // Passes Case76 with both flags true, so the answer comes from the Z /
      // Case76 / bolt / back-plate case: Bc * 1000.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case75b && isBolt == true && isBackPlate == true)
      {
        return GetMax(EnumEurocodeAnchoringCase.Case76, SheetPileType.ZPile, sheetSection, null, true, null, null, null, null, true);
      }

      // Forwards to the first ZPile Case74/Case75a case with isBolt false. The result is the
      // tangent formula, and a null section throws there.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case74 && isBolt == true && isBackPlate == false)
      {
        return GetMax(EnumEurocodeAnchoringCase.Case74, SheetPileType.ZPile, sheetSection, null, null, null, null, null, null, false);
      }

      // Needs haValue, not the section. A missing haValue throws even when a section is supplied.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case74 && isBolt == true && isBackPlate == true)
      {
        if (!haValue.HasValue) throw new ArgumentNullException(nameof(haValue));
        return haValue.Value * 1.5;
      }

      // Passes Case76 with a bolt and no back plate. That case forwards again to
      // the no-bolt case, so the answer is Bc * 1000 after two calls.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case75b && isBolt == true && isBackPlate == false)
      {
        return GetMax(EnumEurocodeAnchoringCase.Case76, SheetPileType.ZPile, sheetSection, null, false, null, null, null, null, true);
      }

      // No case matched, so the maximum is left unbounded. ZPile Case75b without a bolt also ends
      // here.
      return Double.MaxValue;
    }

    /// <summary>
    /// Mirrors GetMax case by case. Unmatched combinations, including null flags, fall through to
    /// 0, so the minimum is left open.
    /// </summary>
    public double GetMin(EnumEurocodeAnchoringCase? anchoringcase = default(EnumEurocodeAnchoringCase?), SheetPileType? sheetPileType = default(SheetPileType?), ISheetSection sheetSection = default(ISheetSection), double? wallingSpace = default(double?), bool? isBackPlate = default(bool?), double? dsgValue = default(double?), double? taValue = default(double?), double? fyValue = default(double?), double? haValue = default(double?), bool? isBolt = default(bool?))
    {
      // This case uses only taValue and fyValue, so it does not need a section. The
      // Case74 bolt case relies on this by passing a null section.
      if (sheetPileType == SheetPileType.ZPile && (anchoringcase == EnumEurocodeAnchoringCase.Case74 || anchoringcase == EnumEurocodeAnchoringCase.Case75a) && isBolt == false)
      {
        if (!taValue.HasValue) throw new ArgumentNullException(nameof(taValue));
        if (!fyValue.HasValue) throw new ArgumentNullException(nameof(fyValue));

        var a = 0d;
        const int angle = 3;
        // Worked example: taValue 16 gives alpha = 4 - 0.5 = 3.5. Max(3, 3.5) / cos 45° is about
        // 4.95, so a is about 19.95.
        var alpha = Math.Sqrt(taValue.Value) - 0.5;
        // The constant 3 is a floor. Any taValue up to 12.25 leaves alpha at or below 3, so betha
        // is 3 / cos 45°.
        var betha = Math.Max(angle, alpha) / Math.Cos(45d.ToRadians());
        a = 15d + betha;
        double first = 10 * a;
        double third = fyValue.Value + 2 * a;
        // Continuing the example, first is 199.5. fyValue 235 gives third = 235 + 39.9 = 274.9,
        // and the larger value, 274.9, is returned.
        return Math.Max(first, third);
      }

      // 80% of the full flange width. Bf 0.3 gives 240. The matching maximum uses BfIn * 1000
      // instead.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case74_Swivel && isBolt == true)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return 0.8 * sheetSection.Bf * 1000;
      }

      // Uses the same widening by twice R0 as the UPile Case74_Swivel case. Bf 0.1 and R0 0.01
      // give 120.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case74_Swivel && isBolt == false)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return (sheetSection.Bf + (2 * sheetSection.R0)) * 1000;
      }

      // Not scaled by 1000. dsgValue 30 and taValue 10 give 30 + 20 = 50.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case75a_Swivel)
      {
        if (!dsgValue.HasValue) throw new ArgumentNullException(nameof(dsgValue));
        if (!taValue.HasValue) throw new ArgumentNullException(nameof(taValue));
        return dsgValue.Value + (2 * taValue.Value);
      }

      // 80% of Bc. The maximum for the same case is the full Bc * 1000, so Bc 0.5 gives the range
      // 400 to 500.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case76 && isBolt == false)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return sheetSection.Bc * 0.8 * 1000;
      }

      if (sheetPileType == SheetPileType.UPile && anchoringcase == EnumEurocodeAnchoringCase.Case74 && isBolt == false)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return 0.8 * sheetSection.Bf * 1000;
      }

      // Forwards with isBolt = false, so the UPile / Case74 / no-bolt case answers with 0.8
      // * Bf * 1000. fyValue is passed on but not used there.
      if (sheetPileType == SheetPileType.UPile && anchoringcase == EnumEurocodeAnchoringCase.Case74 && isBolt == true && isBackPlate == false)
      {
        return GetMin(EnumEurocodeAnchoringCase.Case74, SheetPileType.UPile, sheetSection, null, null, null, null, fyValue, null, false);
      }

      // Same value as the no-bolt case. The back plate does not change this minimum.
      if (sheetPileType == SheetPileType.UPile && anchoringcase == EnumEurocodeAnchoringCase.Case74 && isBolt == true && isBackPlate == true)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return 0.8 * sheetSection.Bf * 1000;
      }

      // Same formula as the ZPile Case75a_Swivel case, so pile type has no effect for this
      // anchoring case.
      if (sheetPileType == SheetPileType.UPile && anchoringcase == EnumEurocodeAnchoringCase.Case75a_Swivel)
      {
        if (!dsgValue.HasValue) throw new ArgumentNullException(nameof(dsgValue));
        if (!taValue.HasValue) throw new ArgumentNullException(nameof(taValue));
        return dsgValue.Value + (2 * taValue.Value);
      }

      if (sheetPileType == SheetPileType.UPile && anchoringcase == EnumEurocodeAnchoringCase.Case75a)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return 0.8 * sheetSection.Bf * 1000;
      }

      // GetMax for this case returns 1.5 times this value, so the two bounds always keep that
      // ratio.
      if (sheetPileType == SheetPileType.UPile && anchoringcase == EnumEurocodeAnchoringCase.Case74_Swivel)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return (sheetSection.Bf + (2 * sheetSection.R0)) * 1000;
      }

      // Forwards with isBolt false and isBackPlate null, so the ZPile Case76 no-bolt case answers
      // with Bc * 0.8 * 1000. A null section throws there.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case76 && isBolt == true && isBackPlate == false)
      {
        return GetMin(EnumEurocodeAnchoringCase.Case76, SheetPileType.ZPile, sheetSection, null, null, null, null, fyValue, null, false);
      }

      // Scales Bc by 80/100 and then by 1000. The maximum for this case is the full Bc * 1000.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case76 && isBolt == true && isBackPlate == true)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return sheetSection.Bc * 80/100 * 1000;
      }

      // Passes Case76 with a bolt and no back plate. That case forwards again to
      // the no-bolt case, giving Bc * 0.8 * 1000.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case75b && isBolt == true && isBackPlate == false)
      {
        return GetMin(EnumEurocodeAnchoringCase.Case76, SheetPileType.ZPile, sheetSection, null, false, null, null, fyValue, null, true);
      }

      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case75b && isBolt == true && isBackPlate == true)
      {
        var anchoringCase = EnumEurocodeAnchoringCase.Case76;
        var sheetpilewall = SheetPileType.ZPile;
        var section = sheetSection;
        bool? flag = new bool?(true);
        // The same flag is passed as both isBackPlate and isBolt, so the Case76
        // bolt / back-plate case answers with Bc * 0.8 * 1000.
        return GetMin(anchoringCase, sheetpilewall, section, null, flag, null, null, fyValue, null, flag);
      }

      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case74 && isBolt == true && isBackPlate == false)
      {
        var anchoringCase = EnumEurocodeAnchoringCase.Case74;
        var sheetpilewall = SheetPileType.ZPile;
        bool? flag = new bool?(false);
        // The section is passed as null on purpose. The no-bolt Case74 case needs only
        // taValue and fyValue and throws if either is missing.
        return GetMin(anchoringCase, sheetpilewall, null, null, null, null, taValue, fyValue, null, flag);
      }

      // Uses the section, but GetMax for this same case uses haValue * 1.5. A caller must supply
      // both inputs to get both bounds.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case74 && isBolt == true && isBackPlate == true)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return sheetSection.Bf * 0.8 * 1000;
      }

      // The minimum is the full Bc * 1000. GetMax has no Case75b case without a bolt, so its
      // maximum is Double.MaxValue.
      if (sheetPileType == SheetPileType.ZPile && anchoringcase == EnumEurocodeAnchoringCase.Case75b && isBolt == false)
      {
        if (sheetSection == null) throw new ArgumentNullException(nameof(sheetSection));
        return sheetSection.Bc * 1000;
      }

      // Returning 0 as the minimum leaves every unmatched combination unconstrained from below.
      return 0;
    }
    #endregion
  }
}
