/*
 * Describes one anchorage level of a durability scenario for display and editing: its levels,
 * spacing, N, Ruls, Rsls, Beta and Ks as text, plate and seismic check switches, anchor and bolt
 * fixation contexts, head and anchor walings, wall load data and results.
 */
using System;
using Business.Durability.Anchor;
using Business.Interfaces;

namespace ViewModels.ViewModels.Durability.Anchor.Data {
  public interface IAnchorageViewModel : global::ViewModels.Shared.IHandleDataViewModel<Business.Durability.Interface.IDurabilityScenario> {
      IAnchorage AnchorLevel { get; }

      bool ShowAnchorWall { get; }

      bool IsToPrint { get; set; }

      bool IsAnchorEccentric { get; }

      int Number { get; set; }

      String ZAnchorMainWall { get; set; }

      String ZAnchorWall { get; set; }

      String Spacing { get; }

      String N { get; set; }

      String Ruls { get; set; }

      String Rsls { get; set; }

      String Beta { get; set; }

      String AnchorKs { get; set; }

      bool PlateVerification { get; set; }

      /// <summary>
      /// EnablePlateVerification is read-only, so whether PlateVerification can be switched on is
      /// decided by the implementation.
      /// </summary>
      bool EnablePlateVerification { get; }

      bool SismicalCheck { get; set; }

      AnchorAndBolt.IAnchorFixationContextViewModel AnchorContext { get; }

      AnchorAndBolt.IAnchorFixationContextViewModel BoltContext { get; }

      AnchorAndBolt.IAnchorFixationContextViewModel CurrentAnchorFixationContext { get; }
      SheetPilesAndPlates.IWalingContextViewModel HeadWaling { get; set; }
      SheetPilesAndPlates.IWalingContextViewModel AnchorWaling { get; set; }
      Common.Enums.EccentricDetailsDisplayType AnchorFixationType { get; }
      bool HasBolt { get; }
      Shared.IHeadWallLoadsDataViewModel HeadWallLoadsData { get; set; }
      Shared.IAnchorWallLoadsDataViewModel AnchorWallLoadsData { get; set; }
      Results.IAnchorageResultViewModel AnchorageResults { get; set; }
  }
}
