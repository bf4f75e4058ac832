/*
 * Edits three anchor safety factors, held on the current scenario's AnchorSfFactors, as text
 * fields. Each private double property reads and writes the scenario directly, so the view model
 * keeps no copy of its own. Each public string property checks and formats the value on get,
 * parses it on set, and then sends an anchor-data-changed message to the durability view models. A
 * current scenario must be set before any of these properties is read.
 */
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Business.Durability.Interface;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.Messages.Durability;
using System;
using ViewModels.Shared;
using Unity;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    public class AnchorSfFactorsViewModel : HandleConversionViewModel<IDurabilityScenario>, IAnchorSfFactorsViewModel
    {
        public AnchorSfFactorsViewModel():base(null, RegisterToken.None)
        {
        }

        [InjectionConstructor]
        public AnchorSfFactorsViewModel(IMessenger messenger)
            : base(messenger, RegisterToken.All)
        {

        }

        private double _sfAsdoShaft
        {
            get
            {
                return _scenarioManager.CurrentScenario.AnchorSfFactors.SfAsdoShaft;
            }
            set
            {
                _scenarioManager.CurrentScenario.AnchorSfFactors.SfAsdoShaft = value;
            }
        }

        public string SfAsdoShaft
        {
            get
            {
                // Checks the stored value with NaN as the error condition,
                // DataValueType.SfAsdoShaft as key and the SfError message. The value is then
                // returned through FromDouble with the N2 format.
                CheckFieldInError(nameof(SfAsdoShaft), _sfAsdoShaft, x => x.ToDouble(), x => double.IsNaN(x),
                    DataValueType.SfAsdoShaft, LanguageProvider.GetError("SfError"));
                return _sfAsdoShaft.FromDouble("N2");
            }
            set
            {
                _sfAsdoShaft = SetProperty(value, _sfAsdoShaft, SfAsdoShaft, nameof(SfAsdoShaft), DataValueType.SfAsdoShaft,
                    double.NaN, x => x.ToDouble(), x => double.IsNaN(x), LanguageProvider.GetError("SfError"));
                // Sent after every set, whatever SetProperty returned.
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        private double _sfAsdoThread
        {
            get
            {
                return _scenarioManager.CurrentScenario.AnchorSfFactors.SfAsdoThread;
            }
            set
            {
                _scenarioManager.CurrentScenario.AnchorSfFactors.SfAsdoThread = value;
            }
        }

        public string SfAsdoThread
        {
            get
            {
                // Same check and format pattern as SfAsdoShaft, keyed to
                // DataValueType.SfAsdoThread.
                CheckFieldInError(nameof(SfAsdoThread), _sfAsdoThread, x => x.ToDouble(), x => double.IsNaN(x),
                    DataValueType.SfAsdoThread, LanguageProvider.GetError("SfError"));
                return _sfAsdoThread.FromDouble("N2");
            }
            set
            {
                // Same set pattern as SfAsdoShaft; the parsed result lands in the scenario's
                // SfAsdoThread.
                _sfAsdoThread = SetProperty(value, _sfAsdoThread, SfAsdoThread, nameof(SfAsdoThread), DataValueType.SfAsdoThread,
                    double.NaN, x => x.ToDouble(), x => double.IsNaN(x), LanguageProvider.GetError("SfError"));
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        private double _sfTorrevanNetArea
        {
            get
            {
                return _scenarioManager.CurrentScenario.AnchorSfFactors.SfTorrevanNetArea;
            }
            set
            {
                _scenarioManager.CurrentScenario.AnchorSfFactors.SfTorrevanNetArea = value;
            }
        }

        public string SfTorrevanNetArea
        {
            get
            {
                // Same check and format pattern again, keyed to DataValueType.SfTorrevanNetArea.
                CheckFieldInError(nameof(SfTorrevanNetArea), _sfTorrevanNetArea, x => x.ToDouble(), x => double.IsNaN(x),
                    DataValueType.SfTorrevanNetArea, LanguageProvider.GetError("SfError"));
                return _sfTorrevanNetArea.FromDouble("N2");
            }
            set
            {
                _sfTorrevanNetArea = SetProperty(value, _sfTorrevanNetArea, SfTorrevanNetArea, nameof(SfTorrevanNetArea), DataValueType.SfTorrevanNetArea,
                    double.NaN, x => x.ToDouble(), x => double.IsNaN(x), LanguageProvider.GetError("SfError"));
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Nothing to reset or sync: the backing properties go straight to the scenario.
        /// </summary>
        public override void ResetValues()
        {

        }

        public override void SyncWithModel()
        {

        }

        public override void Update()
        {
            // Raising all three makes the view read them from the scenario again through their
            // getters, which also runs the error checks again.
            RaisePropertyChanged(nameof(SfAsdoShaft));
            RaisePropertyChanged(nameof(SfAsdoThread));
            RaisePropertyChanged(nameof(SfTorrevanNetArea));
        }
    }
}
