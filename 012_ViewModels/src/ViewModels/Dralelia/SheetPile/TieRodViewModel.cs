/*
 * Editor for the current Dralelia scenario's tie rods. Z1 maps to ZHeadWall and Z2 to ZAnchorWall;
 * both are stored in meters and shown in the current unit system. Rod length L and angle Alpha are
 * read-only values taken from the scenario. The editable getters re-check their value through
 * DraleliaTieRodValidatable on each read, and the setters go through SetPropertyNew before sending
 * OnDataChangedMessage to the main Dralelia view model. SetProjectContext has to run first to
 * create that validator.
 */
using Business.Durability.Anchor;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using UnitsNet;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.SheetPile
{
   /// <summary>
   /// Tie rod ViewModel
   /// </summary>
   public class TieRodViewModel : HandleConversionViewModel<IDraleliaScenario>, ITieRodViewModel
   {
      #region Fields

      /// <summary>
      /// Created in SetProjectContext from the tie rods, their scenario and _provider. The Z1 and
      /// Z2 getters read it, so it must be set before they are bound.
      /// </summary>
      private DraleliaTieRodValidatable _validatable;

      #endregion /Fields

      #region Constructors

      public TieRodViewModel()
      {
         /* Constructor for Unity */
      }

      [InjectionConstructor]
      public TieRodViewModel(IMessenger messenger)
         : base(messenger, RegisterToken.Dralelia)
      {}

      #endregion /Constructors

      #region Properties

      private Length _z1
      {
         // The model keeps the head-wall value as a bare meter count; this wrapper turns it into a
         // Length so it can be shown in meters or feet.
         get { return Length.FromMeters(_scenarioManager.CurrentScenario.TieRods.ZHeadWall); }
         set { _scenarioManager.CurrentScenario.TieRods.ZHeadWall = value.Meters; }
      }

      public string Z1
      {
         get
         {
            CheckFieldInError("Z1", _validatable.CheckZ1(_scenarioManager.CurrentScenario.TieRods.ZHeadWall), DataValueType.Z, null);
            return _z1.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);
         }
         set
         {
            // The check receives the parsed length converted back to meters, matching the unit in
            // which ZHeadWall is stored. Z2 below follows the same pattern against ZAnchorWall.
            _z1 = SetPropertyNew(value, _z1, () => Z1, "Z1", DataValueType.Z, _z1, x => _validatable.CheckZ1(x.Meters));
            Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
         }
      }
      private Length _z2
      {
         get { return Length.FromMeters(_scenarioManager.CurrentScenario.TieRods.ZAnchorWall); }
         set { _scenarioManager.CurrentScenario.TieRods.ZAnchorWall = value.Meters; }
      }

      public string Z2
      {
         get
         {
            CheckFieldInError("Z2", _validatable.CheckZ2(_scenarioManager.CurrentScenario.TieRods.ZAnchorWall), DataValueType.Z, null);
            return _z2.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);
         }
         set
         {
            _z2 = SetPropertyNew(value, _z2, () => Z2, "Z2", DataValueType.Z, _z2, x => _validatable.CheckZ2(x.Meters));
            Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
         }
      }
      /// <summary>
      /// Length and angle are not editable here; they come from the scenario. The view only picks
      /// up new values when Update re-raises L and Alpha.
      /// </summary>
      private Length _l => Length.FromMeters(_scenarioManager.CurrentScenario.TieRodLength);

      public string L => _l.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);

      public string Alpha => _scenarioManager.CurrentScenario.TieRodAngle.FromDouble("N2");
      #endregion /Properties

      #region Methods

      public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
      {
         base.SetProjectContext(project);
         _validatable = new DraleliaTieRodValidatable(_scenarioManager.CurrentScenario.TieRods, _scenarioManager.CurrentScenario, _provider);
      }
      public override void ResetValues()
      {}
      public override void SyncWithModel()
      {}

      public override void Update()
      {
         RaisePropertyChanged(() => Z1);
         RaisePropertyChanged(() => Z2);
         RaisePropertyChanged(() => L);
         RaisePropertyChanged(() => Alpha);
      }
      #endregion
   }
}
