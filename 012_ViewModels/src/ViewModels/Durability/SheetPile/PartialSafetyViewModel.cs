/*
 * Shows the current durability scenario's partial safety factors as two-decimal strings and lets
 * the user pick a gamma standard from a list that the constructor builds from the provider. Each
 * factor setter stores the parsed value in the selected standard's factor set and copies it into
 * the scenario's specific factors. When the factors are shared across scenarios, the setter then
 * pushes them to the project through SetCommonGammaFactors and finally broadcasts a change
 * message. IsCommon, the selection index and the factor values all read and write state held by
 * _scenarioManager and its current scenario, and most getters need that scenario to be present.
 * Update re-raises every bound property after a language change or after changes in other modules.
 */
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using Unity;
using ViewModels.Messages;
using ViewModels.Messages.Durability;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;

namespace ViewModels.ViewModels.Durability.SheetPile
{
    /// <summary>
    /// View model for the durability:sheet pile:partial safety module.
    /// </summary>
    public class PartialSafetyViewModel : HandleDataViewModel<IDurabilityScenario>, IPartialSafetyViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PartialSafetyViewModel"/> class.
        /// </summary>
        public PartialSafetyViewModel()
            : base(null, RegisterToken.None)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PartialSafetyViewModel"/> class.
        /// </summary>
        /// <param name="messenger">The messenger used for communication.</param>
        [InjectionConstructor]
        public PartialSafetyViewModel(IMessenger messenger)
            : base(messenger, RegisterToken.Durability)
        {
            // Adds one GammaStandardViewModel per standard, in the order the provider returns
            // them; that order defines the indices that SelectedGammaStandardIndex works with. The
            // parameterless constructor skips this step, so its list stays empty.
            foreach (var x in _provider.GetGammaStandards())
            {
                GammaStandardList.Add(new GammaStandardViewModel(messenger, x));
            }

            // A language change runs Update, so every localized text and formatted value is read
            // again.
            Messenger.Register<OnChangeLanguageMessage>(this, _ => { Update(); });
        }

        /// <summary> Gets or sets a value indicating whether it is common among scenarios. </summary>
        public bool IsCommon
        {
            get
            {
                // The flag lives on the project rather than on a scenario, so every scenario reads
                // the same value.
                return (_scenarioManager as IDurabilityProject).IsPartialSafetyCommon;
            }
            set
            {
                // Assigning the value already stored returns at once: no dialog is shown and no
                // factors are copied.
                if (value == (_scenarioManager as IDurabilityProject).IsPartialSafetyCommon)
                {
                    return;
                }

                // Only turning sharing on while more than one scenario exists asks for
                // confirmation; turning it off, or turning it on with a single scenario, goes
                // straight through.
                if (value && _scenarioManager.Scenarios.Count > 1)
                {
                    // DialogResult is checked right after Send returns, so only an answer that the
                    // message handler has stored on this view model by then is seen; any other
                    // value lets the change proceed.
                    Messenger.Send(new OnConfirmationDialogMessage(this, LanguageProvider.Get("AskPinValue"), false, null));
                    if (DialogResult == DialogResult.No || DialogResult == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                (_scenarioManager as IDurabilityProject).IsPartialSafetyCommon = value;

                // Once sharing is on, the current scenario's standard and specific factors become
                // the common ones. Turning sharing off copies nothing, so each scenario keeps the
                // values it already holds.
                if (IsCommon)
                {
                    (_scenarioManager as IDurabilityProject).SetCommonGammaFactors(
                        _scenarioManager.CurrentScenario.GammaStandard,
                        _scenarioManager.CurrentScenario.SpecificGammaFactors);
                }
            }
        }

        /// <summary> Gets the dialog result from such made before choosing type of pin value. </summary>
        public DialogResult DialogResult { get; set; }

        /// <summary> Gets a value indicating whether the dialog should be visible. </summary>
        public bool IsVisible
        {
            get
            {
                // Without a project context the panel stays visible; with one it shows only for
                // the EC3 method.
                if ((_scenarioManager != null) && _scenarioManager is IScenarioManager<IDurabilityScenario> project)
                {
                    return project.CurrentScenario.CalculationMethod == CalculationMethod.EC3;
                }

                return true;
            }
        }

        /// <summary> Gets a value indicating whether current scenario is the first. </summary>
        public bool IsFirstScenario
        {
            get
            {
                // Compares the current scenario by reference with the first entry. A null manager,
                // a missing current scenario, or a null or empty scenario list gives false.
                return (_scenarioManager?.CurrentScenario != null)
                    && _scenarioManager.Scenarios != null
                    && (_scenarioManager.Scenarios.Count > 0)
                    && (_scenarioManager.Scenarios[0] == _scenarioManager.CurrentScenario);
            }
        }

        /// <summary> Gets a value indicating whether the dialog is enabled for editing. </summary>
        public bool CanEdit => CanEditChoice && IsProjectSpecific;

        /// <summary> Gets a value indicating whether the dialog is enabled for editing. </summary>
        public bool CanEditChoice
        {
            get
            {
                // While factors are shared, only the first scenario may change the choice. For
                // example, with three scenarios, IsCommon true and the second scenario current,
                // this is false, which also makes CanEdit false.
                return IsFirstScenario || !IsCommon;
            }
        }

        /// <summary> Gets a value indicating whether project specific is choosed. </summary>
        public bool IsProjectSpecific =>
            GammaStandardList != null &&
            SelectedGammaStandardIndex >= 0 &&
            GammaStandardList[SelectedGammaStandardIndex].GammaStandard.Id == Common.Constants.ProjectSpecificGammaStandard;

        /// <summary> Gets or sets a YM0. </summary>
        public string YM0
        {
            get
            {
                // The stored value is checked again on every read, with NaN counting as an error.
                // This keeps the field's error state in line with the model even when the value
                // was changed elsewhere, for example through common factors.
                CheckFieldInError(
                    nameof(YM0),
                    _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma0,
                    x => x.ToDouble(),
                    double.IsNaN,
                    DataValueType.GammaM0,
                    LanguageProvider.GetError("GammaM0Error"));

                // The stored factor is formatted with the standard N2 format, so 1.1 displays as
                // 1.10.
                return
                    _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma0.FromDouble("N2");
            }

            set
            {
                // SetProperty receives the typed text, the stored value, the current display
                // string, NaN as the fallback, a parser, a NaN check and the error text; whatever
                // it returns becomes the new Gamma0.
                _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma0 = SetProperty(
                    value,
                    _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma0,
                    YM0,
                    nameof(YM0),
                    DataValueType.GammaM0,
                    double.NaN,
                    x => x.ToDouble(),
                    double.IsNaN,
                    LanguageProvider.GetError("GammaM0Error"));

                // Copying into SpecificGammaFactors keeps the user's own values, so choosing the
                // project-specific standard again later reattaches them rather than losing them.
                _scenarioManager.CurrentScenario.SpecificGammaFactors.Gamma0 = _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma0;

                // Raised explicitly so the field re-reads the stored value, reformatted and
                // re-validated by the getter.
                RaisePropertyChanged(nameof(YM0));

                // When shared, the edited factors are pushed to the project before the change is
                // broadcast.
                if (IsCommon)
                {
                    (_scenarioManager as IDurabilityProject).SetCommonGammaFactors(
                        _scenarioManager.CurrentScenario.GammaStandard,
                        _scenarioManager.CurrentScenario.SpecificGammaFactors);
                }

                // Gamma0, Gamma1 and standard changes send OnDataChangedMessage to
                // IDurabilityViewModel recipients; Gamma2 and GammaMtser send
                // OnAnchorDataChangedMessage instead.
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary> Gets or sets a YM1. </summary>
        public string YM1
        {
            get
            {
                // Same validation as YM0, applied to Gamma1 with its own error text.
                CheckFieldInError(
                    nameof(YM1),
                    _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma1,
                    x => x.ToDouble(),
                    double.IsNaN,
                    DataValueType.GammaM1,
                    LanguageProvider.GetError("GammaM1Error"));

                return
                    _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma1.FromDouble("N2");
            }

            set
            {
                _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma1 = SetProperty(
                    value,
                    _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma1,
                    YM1,
                    nameof(YM1),
                    DataValueType.GammaM1,
                    double.NaN,
                    x => x.ToDouble(),
                    double.IsNaN,
                    LanguageProvider.GetError("GammaM1Error"));

                // Kept in SpecificGammaFactors for the same reason as Gamma0.
                _scenarioManager.CurrentScenario.SpecificGammaFactors.Gamma1 = _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma1;

                RaisePropertyChanged(nameof(YM1));

                if (IsCommon)
                {
                    (_scenarioManager as IDurabilityProject).SetCommonGammaFactors(
                        _scenarioManager.CurrentScenario.GammaStandard,
                        _scenarioManager.CurrentScenario.SpecificGammaFactors);
                }

                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary> Gets or sets a YM2. </summary>
        public string YM2
        {
            get
            {
                CheckFieldInError(
                    nameof(YM2),
                    _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma2,
                    x => x.ToDouble(),
                    double.IsNaN,
                    DataValueType.GammaM2,
                    null);

                return
                    _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma2.FromDouble("N2");
            }

            set
            {
                _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma2 = SetProperty(
                    value,
                    _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma2,
                    YM2,
                    nameof(YM2),
                    DataValueType.GammaM2,
                    double.NaN,
                    x => x.ToDouble(),
                    double.IsNaN,
                    LanguageProvider.GetError("GammaM2Error"));

                // Mirrors Gamma2 into the scenario's specific factor set.
                _scenarioManager.CurrentScenario.SpecificGammaFactors.Gamma2 = _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma2;

                RaisePropertyChanged(nameof(YM2));

                if (IsCommon)
                {
                    (_scenarioManager as IDurabilityProject).SetCommonGammaFactors(
                        _scenarioManager.CurrentScenario.GammaStandard,
                        _scenarioManager.CurrentScenario.SpecificGammaFactors);
                }

                // Gamma2 sends the anchor-specific message rather than the general data message.
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary> Gets or sets a YMTSer. </summary>
        public string YMTSer
        {
            get
            {
                CheckFieldInError(
                    nameof(YMTSer),
                    _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.GammaMtser,
                    x => x.ToDouble(),
                    double.IsNaN,
                    DataValueType.GammaMtSer,
                    null);

                return
                    _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.GammaMtser.FromDouble("N2");
            }

            set
            {
                _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.GammaMtser = SetProperty(
                    value,
                    _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.GammaMtser,
                    YMTSer,
                    nameof(YMTSer),
                    DataValueType.GammaMtSer,
                    double.NaN,
                    x => x.ToDouble(),
                    double.IsNaN,
                    LanguageProvider.GetError("GammaMTSerError"));

                // Mirrors GammaMtser into the scenario's specific factor set.
                _scenarioManager.CurrentScenario.SpecificGammaFactors.GammaMtser = _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.GammaMtser;

                RaisePropertyChanged(nameof(YMTSer));

                if (IsCommon)
                {
                    (_scenarioManager as IDurabilityProject).SetCommonGammaFactors(
                        _scenarioManager.CurrentScenario.GammaStandard,
                        _scenarioManager.CurrentScenario.SpecificGammaFactors);
                }

                // GammaMtser, like Gamma2, sends the anchor-specific message.
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary> Gets or sets the gamma standards. </summary>
        public List<IGammaStandardViewModel> GammaStandardList { get; set; } = new List<IGammaStandardViewModel>();

        /// <summary> Gets the gamma standard name. </summary>
        public string GammaStandardName =>
            GammaStandardList != null &&
            SelectedGammaStandardIndex != -1 &&
            SelectedGammaStandardIndex < GammaStandardList.Count ?
            GammaStandardList[SelectedGammaStandardIndex].Name :
            "";

        /// <summary>
        /// No index is stored. The getter searches the list for the entry whose Id equals the
        /// current scenario's standard Id and returns -1 when none matches. The setter assigns that
        /// entry's standard to the scenario.
        /// </summary>
        private int _selectedGammaStandardIndex
        {
            get
            {
                return GammaStandardList.FindIndex(
                    x => _scenarioManager.CurrentScenario.GammaStandard.Id ==
                    x.GammaStandard.Id);
            }
            set
            {
                _scenarioManager.CurrentScenario.GammaStandard = GammaStandardList[value].GammaStandard;

                // When the project-specific standard is chosen, its GammaFactor is pointed at the
                // scenario's specific factors, so the YM setters write into the scenario's own
                // set.
                if (GammaStandardList[value].GammaStandard.Id == Common.Constants.ProjectSpecificGammaStandard)
                {
                    _scenarioManager.CurrentScenario.GammaStandard.GammaFactor = _scenarioManager.CurrentScenario.SpecificGammaFactors;
                }
            }
        }

        /// <summary> Gets or sets a selected gamma standard index. </summary>
        public int SelectedGammaStandardIndex
        {
            get
            {
                return _selectedGammaStandardIndex;
            }
            set
            {
                // A value of -1, as sent for an empty selection, is ignored, and so is
                // re-selecting the current index. For example, if the scenario's standard matches
                // entry 1, setting 1 returns without recording undo or sending messages.
                if (_selectedGammaStandardIndex == value || value == -1)
                {
                    return;
                }

                // The old and new index are recorded with the undo framework before anything
                // changes, so an undo can restore the previous selection.
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(
                    this,
                    nameof(SelectedGammaStandardIndex),
                    _selectedGammaStandardIndex,
                    value,
                    nameof(SelectedGammaStandardIndex) + " Changed");

                // This writes straight into the scenario through the private setter; afterwards
                // the getter finds the new index again.
                _selectedGammaStandardIndex = value;

                RaisePropertyChanged(nameof(SelectedGammaStandardIndex));

                // A new standard chosen while sharing is on is copied to the project together with
                // the specific factors.
                if (IsCommon)
                {
                    (_scenarioManager as IDurabilityProject).SetCommonGammaFactors(
                        _scenarioManager.CurrentScenario.GammaStandard,
                        _scenarioManager.CurrentScenario.SpecificGammaFactors);
                }

                // Other durability view models are told that their input data changed.
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary> Reset all values. Implements <see cref="IViewModelBase"/>. </summary>
        public override void ResetValues()
        {
        }

        /// <summary> Synchronize with the model. Implements <see cref="IViewModelBase"/>. </summary>
        public override void SyncWithModel()
        {
        }

        /// <summary> Updates current values after changes of other modules. Implements <see cref="ViewModelBase"/>. </summary>
        public override void Update()
        {
            // The factor values are raised first, so the fields reformat for the new scenario or
            // language and re-run their NaN checks.
            RaisePropertyChanged(nameof(YM0));
            RaisePropertyChanged(nameof(YM1));
            RaisePropertyChanged(nameof(YM2));
            RaisePropertyChanged(nameof(YMTSer));
            RaisePropertyChanged(nameof(IsVisible));
            RaisePropertyChanged(nameof(IsFirstScenario));
            RaisePropertyChanged(nameof(IsCommon));
            RaisePropertyChanged(nameof(CanEdit));
            RaisePropertyChanged(nameof(CanEditChoice));

            // The list, the selection and IsProjectSpecific are raised after the factors, because
            // the selection is recomputed from the current scenario's standard.
            RaisePropertyChanged(nameof(GammaStandardList));
            RaisePropertyChanged(nameof(SelectedGammaStandardIndex));
            RaisePropertyChanged(nameof(IsProjectSpecific));

            // Each standard's view model also updates its own bound values.
            foreach (var x in GammaStandardList)
            {
                x.Update();
            }
        }
    }
}
