/*
 * Seismic tab of the Dralelia editor. It reads and writes the current scenario's seismic
 * conditions (calculation method, wall-equilibrium flag, Kh, Kv) and the head wall's per-side
 * Westergaard flags, and it displays the theta angles read-only. The enum and boolean setters
 * record old and new values with MonitoredUndo, while Kh and Kv go through SetPropertyNew; every
 * setter then sends OnDataChangedMessage to the main Dralelia view model. The front and back soil
 * lists share this tab as undo root and receive SetProjectContext, ResetValues, SyncWithModel and
 * Update after it. SetProjectContext must run before bindings read Kh or Kv, because it creates
 * the validator those getters use.
 */
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using System.Windows;
using System.Windows.Input;
using Unity;
using ViewModels.Messages;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels.Dralelia.Soil;

namespace ViewModels.ViewModels.Dralelia.Seismic
{
   public class DraleliaSeismicTabViewModel : HandleConversionViewModel<IDraleliaScenario>, IDraleliaSeismicTabViewModel
   {
      #region Fields

      private ICommand _showWestergaardImageViewModel;
      /// <summary>
      /// Validator for Kh and Kv. It is null until SetProjectContext builds it from the scenario
      /// that is current at that call.
      /// </summary>
      private SeismicConditionsValidatable _validatable;
      #endregion /Fields

      #region Constructors

      public DraleliaSeismicTabViewModel()
      {
         /* Constructor for Unity */
      }

      [InjectionConstructor]
      public DraleliaSeismicTabViewModel(IMessenger messenger, IHeadWallFrontSoilLayerListViewModel frontSoil, IHeadWallBackSoilLayerListViewModel backSoil, IWestergaardImageViewModel westergaardImage)
         : base(messenger, RegisterToken.Dralelia)
      {
         // This tab and both soil lists use this tab as their undo root, so soil edits and seismic
         // edits are recorded against the same root.
         UndoRootValue = this;
         FrontSoil = frontSoil;
         FrontSoil.UndoRootValue = this;
         BackSoil = backSoil;
         BackSoil.UndoRootValue = this;
         WestergaardImage = westergaardImage;
      }

      #endregion /Constructors

      #region Commands

      public ICommand ShowWestergaardImageViewModel
      {
         get
         {
            // The command is built on first read and cached, so the view gets the same instance on
            // every read.
            if (_showWestergaardImageViewModel == null)
            {
               // The command parameter is the window the view passes in; it is handed on as the
               // image dialog's parent.
               _showWestergaardImageViewModel = new RelayCommand<Window>(x => ShowWestergaardImage(x));
            }
            return _showWestergaardImageViewModel;
         }
      }
      #endregion /Commands

      #region Properties

      public IWestergaardImageViewModel WestergaardImage { get; set; }
      public IHeadWallFrontSoilLayerListViewModel FrontSoil { get; set; }
      public IHeadWallBackSoilLayerListViewModel BackSoil { get; set; }
      /// <summary>
      /// This is false only for secant-pile projects; every other project type shows the
      /// Westergaard section.
      /// </summary>
      public bool ShowWestergaard => _scenarioManager.CurrentScenario.ProjectType != DraleliaProjectType.SecantPile;

      /// <summary>
      /// The display text comes from the enum through GetDescription, not through the language
      /// provider.
      /// </summary>
      public string CalculationMethodName => _scenarioManager.CurrentScenario.SeismicConditions.CalculationMethod.GetDescription();
      public SeismicCalculationMethod CalculationMethod
      {
         get
         {
            return _scenarioManager.CurrentScenario.SeismicConditions.CalculationMethod;
         }
         set
         {
            // Returning early on an equal value stops a no-op assignment from adding an undo entry
            // or sending a data-changed message.
            if (_scenarioManager.CurrentScenario.SeismicConditions.CalculationMethod == value)
               return;
            // The property name given to OnChanging must match this property, because
            // MonitoredUndo writes the old value back through it when the change is undone.
            DefaultChangeFactory.Current.OnChanging(this, "CalculationMethod", _scenarioManager.CurrentScenario.SeismicConditions.CalculationMethod, value, "CalculationMethod Changed");
            _scenarioManager.CurrentScenario.SeismicConditions.CalculationMethod = value;
            // Every edit notifies the main Dralelia view model that data changed.
            Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
         }
      }

      public bool InertialForceWallEquilibrium
      {
         get { return _scenarioManager.CurrentScenario.SeismicConditions.InertialForceWallEquilibrium; }
         set
         {
            if (_scenarioManager.CurrentScenario.SeismicConditions.InertialForceWallEquilibrium == value)
               return;
            DefaultChangeFactory.Current.OnChanging(this, "InertialForceWallEquilibrium", _scenarioManager.CurrentScenario.SeismicConditions.InertialForceWallEquilibrium, value, "InertialForceWallEquilibrium Changed");
            _scenarioManager.CurrentScenario.SeismicConditions.InertialForceWallEquilibrium = value;
            Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
         }
      }


      #region Kh
      public string Kh
      {
         get
         {
            // Every read re-runs the Kh check and passes the result to CheckFieldInError, so the
            // error mark follows the current scenario whenever Update re-raises Kh. The value is
            // then formatted with the N2 pattern.
            CheckFieldInError("Kh", _validatable.CheckKh(_scenarioManager.CurrentScenario.SeismicConditions.Kh), DataValueType.SeismicKh, LanguageProvider.GetError("SeismicKhError"));
            return _scenarioManager.CurrentScenario.SeismicConditions.Kh.FromDouble("N2");
         }
         set
         {
            // Whatever SetPropertyNew returns is stored as Kh, so its result for rejected input is
            // what the model keeps. It is given the typed text, the current value, the property,
            // its value type and the same Kh rule as a lambda.
            _scenarioManager.CurrentScenario.SeismicConditions.Kh = SetPropertyNew(value, _scenarioManager.CurrentScenario.SeismicConditions.Kh, () => Kh, "Kh", DataValueType.SeismicKh, double.NaN, x => _validatable.CheckKh(x), LanguageProvider.GetError("SeismicKhError"));
            Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
         }
      }
      #endregion

      #region Kv
      public string Kv
      {
         get
         {
            // This is the same read-time check as Kh, but with the Kv rule and its own localized
            // error text.
            CheckFieldInError("Kv", _validatable.CheckKv(_scenarioManager.CurrentScenario.SeismicConditions.Kv), DataValueType.SeismicKv, LanguageProvider.GetError("SeismicKvError"));
            return _scenarioManager.CurrentScenario.SeismicConditions.Kv.FromDouble("N2");
         }
         set
         {
            _scenarioManager.CurrentScenario.SeismicConditions.Kv = SetPropertyNew(value, _scenarioManager.CurrentScenario.SeismicConditions.Kv, () => Kv, "Kv", DataValueType.SeismicKv, double.NaN, x => _validatable.CheckKv(x), LanguageProvider.GetError("SeismicKvError"));
            Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
         }
      }
      #endregion /Kv

      /// <summary>
      /// The four theta angles are only read from the seismic conditions and shown with four
      /// decimals. The view gets new values only when Update re-raises them.
      /// </summary>
      private double _thetaLeftUp => _scenarioManager.CurrentScenario.SeismicConditions.ThetaLeftUp;

      public string ThetaLeftUp => _thetaLeftUp.FromDouble("N4");

      private double _thetaLeftDown => _scenarioManager.CurrentScenario.SeismicConditions.ThetaLeftDown;

      public string ThetaLeftDown => _thetaLeftDown.FromDouble("N4");

      private double _thetaRightUp => _scenarioManager.CurrentScenario.SeismicConditions.ThetaRightUp;

      public string ThetaRightUp => _thetaRightUp.FromDouble("N4");

      private double _thetaRightDown => _scenarioManager.CurrentScenario.SeismicConditions.ThetaRightDown;

      public string ThetaRightDown => _thetaRightDown.FromDouble("N4");

      public bool IsWestergaardActive => ActivateFrontSide || ActivateBackSide;

      /// <summary>
      /// This flag and ActivateBackSide write into the head wall's side properties, not into the
      /// seismic conditions. They use the same undo and notification steps as the other setters.
      /// </summary>
      public bool ActivateFrontSide
      {
         get
         { return _scenarioManager.CurrentScenario.HeadWall.FrontSideProperties.IsWestergaardActive; }
         set
         {
            if (_scenarioManager.CurrentScenario.HeadWall.FrontSideProperties.IsWestergaardActive == value)
               return;
            DefaultChangeFactory.Current.OnChanging(this, "ActivateFrontSide", _scenarioManager.CurrentScenario.HeadWall.FrontSideProperties.IsWestergaardActive, value, "ActivateFrontSide Changed");
            _scenarioManager.CurrentScenario.HeadWall.FrontSideProperties.IsWestergaardActive = value;
            Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
         }
      }

      public bool ActivateBackSide
      {
         get
         { return _scenarioManager.CurrentScenario.HeadWall.BackSideProperties.IsWestergaardActive; }
         set
         {
            if (_scenarioManager.CurrentScenario.HeadWall.BackSideProperties.IsWestergaardActive == value)
               return;
            DefaultChangeFactory.Current.OnChanging(this, "ActivateBackSide", _scenarioManager.CurrentScenario.HeadWall.BackSideProperties.IsWestergaardActive, value, "ActivateBackSide Changed");
            _scenarioManager.CurrentScenario.HeadWall.BackSideProperties.IsWestergaardActive = value;
            Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
         }
      }
      #endregion

      #region Methods

      public override void CloseHelpPopups()
      {
         base.CloseHelpPopups();
         // Closing the help popups also closes the Westergaard image window, if one has been
         // loaded.
         WestergaardImage.Close();
      }
      private void ShowWestergaardImage(Window parent)
      {
         // The image view model travels in the message together with the parent window; opening
         // the dialog is left to whoever handles OnOpenDialogMessage.
         Messenger.Send(new OnOpenDialogMessage(WestergaardImage, parent, showActivated: false));
      }
      public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
      {
         // The base call runs first. The validator below is then built from
         // _scenarioManager.CurrentScenario, its seismic conditions and _provider.
         base.SetProjectContext(project);
         FrontSoil.SetProjectContext(project);
         BackSoil.SetProjectContext(project);
         _validatable = new SeismicConditionsValidatable(_scenarioManager.CurrentScenario.SeismicConditions, _scenarioManager.CurrentScenario, _provider);
      }
      public override void ResetValues()
      {
         FrontSoil.ResetValues();
         BackSoil.ResetValues();
      }
      public override void SyncWithModel()
      {
         FrontSoil.SyncWithModel();
         BackSoil.SyncWithModel();
      }
      public override void Update()
      {
         // Every bound value is re-raised, including the read-only thetas and Kh/Kv, whose getters
         // re-check validity. After that, each soil list is re-raised and told to update its own
         // bindings.
         RaisePropertyChanged(() => ShowWestergaard);
         RaisePropertyChanged(() => CalculationMethod);
         RaisePropertyChanged(() => ActivateFrontSide);
         RaisePropertyChanged(() => InertialForceWallEquilibrium);
         RaisePropertyChanged(() => ActivateBackSide);
         RaisePropertyChanged(() => Kh);
         RaisePropertyChanged(() => Kv);
         RaisePropertyChanged(() => ThetaLeftUp);
         RaisePropertyChanged(() => ThetaLeftDown);
         RaisePropertyChanged(() => ThetaRightUp);
         RaisePropertyChanged(() => ThetaRightDown);
         RaisePropertyChanged(() => FrontSoil);
         FrontSoil.Update();
         RaisePropertyChanged(() => BackSoil);
         BackSoil.Update();
      }
      #endregion
   }
}
