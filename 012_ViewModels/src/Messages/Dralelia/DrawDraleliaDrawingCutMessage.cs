/*
 * Carries a Dralelia scenario, its unit system, the head and anchor bottom levels for Uls and Sls,
 * an anchor top level, an anchor result level and the combination to draw, all as one immutable
 * MvvmLight message for a drawing cut.
 */
using Business.Dralelia.Interface;
using Common.Enums;
using System;

namespace ViewModels.Messages.Dralelia {
  public class DrawDraleliaDrawingCutMessage : GalaSoft.MvvmLight.Messaging.MessageBase {
    public IDraleliaScenario Scenario { get; }
    public UnitSystem UnitSystem { get; }
    /// <summary>
    /// Any level left out of the constructor stays NaN, and NaN compares false with every number,
    /// so a receiver must test double.IsNaN rather than compare.
    /// </summary>
    public double ZHeadBottomUls { get; }
    public double ZHeadBottomSls { get; }
    public double ZAnchorBottomUls { get; }
    public double ZAnchorBottomSls { get; }
    public double ZAnchorTopSls { get; }
    public double AnchorResultLevel { get; }
    public CombinationType CombinationType { get; }

    /// <summary>
    /// Only scenario and unit system are required; the levels are in the given unit system and the
    /// combination defaults to Uls.
    /// </summary>
    public DrawDraleliaDrawingCutMessage(IDraleliaScenario scenario, UnitSystem unitSystem, double zHeadBottomUls = Double.NaN,
      double zHeadBottomSls = Double.NaN, double zAnchorBottomUls = Double.NaN, double zAnchorBottomSls = Double.NaN, double zAnchorTopSls = Double.NaN,
      double anchorResultLevel = Double.NaN, CombinationType combinationType = CombinationType.Uls) {
      Scenario = scenario;
      UnitSystem = unitSystem;
      ZHeadBottomUls = zHeadBottomUls;
      ZHeadBottomSls = zHeadBottomSls;
      ZAnchorBottomUls = zAnchorBottomUls;
      ZAnchorBottomSls = zAnchorBottomSls;
      ZAnchorTopSls = zAnchorTopSls;
      AnchorResultLevel = anchorResultLevel;
      CombinationType = combinationType;
    }
  }
}
