/*
 * Editor for the strut of the current Dralelia scenario. Alpha is a plain number; Z is a length
 * that the model keeps in meters but that is shown and typed in the current unit system. Both
 * getters re-run their StrutValidatable check on each read. Both setters go through SetPropertyNew
 * and then notify the main Dralelia view model. SetProjectContext must run before any binding
 * reads, because it creates the validator.
 */
using Business.Dralelia;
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
   public class StrutViewModel : HandleConversionViewModel<IDraleliaScenario>, IStrutViewModel
   {
      #region Fields

      /// <summary>
      /// Created in SetProjectContext from the strut, its scenario, the head wall and _provider; it
      /// is null before that call.
      /// </summary>
      private StrutValidatable _validatable;
      #endregion /Fields

      #region Constructors

      public StrutViewModel()
      {
         /* Constructor for Unity */
      }

      [InjectionConstructor]
      public StrutViewModel(IMessenger messenger)
         : base(messenger, RegisterToken.Dralelia)
      {}

      #endregion /Constructors

      #region Properties

      public string Alpha
      {
         get
         {
            CheckFieldInError("Alpha", _validatable.CheckAlpha(_scenarioManager.CurrentScenario.Strut.Alpha), DataValueType.StrutAlpha, LanguageProvider.GetError("StrutAlphaError"));
            return _scenarioManager.CurrentScenario.Strut.Alpha.FromDouble("N2");
         }
         set
         {
            _scenarioManager.CurrentScenario.Strut.Alpha = SetPropertyNew(value, _scenarioManager.CurrentScenario.Strut.Alpha, () => Alpha, "Alpha", DataValueType.StrutAlpha, double.NaN, x => _validatable.CheckAlpha(x), LanguageProvider.GetError("StrutAlphaError"));
            Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
         }
      }
      /// <summary>
      /// Wraps the model's bare meter value as a UnitsNet Length. For example, a stored 3 becomes 3
      /// m, which reads as about 9.84 ft when the feet system is active.
      /// </summary>
      private Length _z
      {
         get { return Length.FromMeters(_scenarioManager.CurrentScenario.Strut.Z); }
         set { _scenarioManager.CurrentScenario.Strut.Z = value.Meters; }
      }

      public string Z
      {
         get
         {
            CheckFieldInError("Z", _validatable.CheckZ(_scenarioManager.CurrentScenario.Strut.Z), DataValueType.Z, null);
            return _z.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);
         }
         set
         {
            // The text is parsed in the current unit, but the check receives x.Meters, so the Z
            // rule is applied in meters regardless of the display unit.
            _z = SetPropertyNew(value, _z, () => Z, "Z", DataValueType.Z, _z, x => _validatable.CheckZ(x.Meters));
            Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
         }
      }
      #endregion /Properties

      #region Methods

      public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
      {
         base.SetProjectContext(project);
         _validatable = new StrutValidatable(_scenarioManager.CurrentScenario.Strut, _scenarioManager.CurrentScenario, _scenarioManager.CurrentScenario.HeadWall, _provider);
      }
      public override void ResetValues()
      {}
      public override void SyncWithModel()
      {}
      public override void Update()
      {
         RaisePropertyChanged(() => Z);
         RaisePropertyChanged(() => Alpha);
      }
      #endregion
   }
}
