/*
 * Shows a short verdict for the current durability scenario from the last computed results, with a
 * tooltip of error messages. OnResultsComputed copies the computation type, the Sf value and the
 * errors from the message, then raises the bound properties. ResultDescription rebuilds its text
 * on each read from those fields, the current calculation method and localized strings. Only the
 * messenger constructor subscribes to language changes, which triggers a re-read of the text in
 * the new language.
 */
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using System;
using Unity;
using ViewModels.Messages.Durability;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Shared
{
    public class ResultsIndicatorViewModel : HandleDataViewModel<IDurabilityScenario>, IResultsIndicatorViewModel
    {
        /// <summary>
        /// Starts as Nan, so until results arrive the description reads as incorrect data.
        /// </summary>
        public ResultsComputationType ResultsComputationType { get; set; }
            = ResultsComputationType.Nan;

        private double _value;

        /// <summary>
        /// Passes no messenger and the default token, so no language-change subscription is made.
        /// </summary>
        public ResultsIndicatorViewModel()
            : base(default(IMessenger), default(RegisterToken))
        {

        }


        [InjectionConstructor]
        public ResultsIndicatorViewModel(IMessenger messenger)
            : base(messenger)
        {
            Messenger.Register<Messages.OnChangeLanguageMessage>(this, x =>
            {
                RaisePropertyChanged("ResultDescription");
            });
        }

        public void OnResultsComputed(Messages.Durability.OnResultsComputed message)
        {
            ResultsComputationType = message.ResultsComputationType;
            // Without a load synthesis, the previous Sf value is kept and shown with the new
            // computation type.
            if (message.LoadSynthesis != null)
            {
                _value = message.LoadSynthesis.Sf;
            }
            if (message.Errors != null && message.Errors.Count > 0)
            {
                Errors = string.Empty;
                // Each error is followed by a newline, trailing one included: errors a and b give
                // a, newline, b, newline.
                message.Errors.ForEach(x => Errors += x + Environment.NewLine);
            }
            else
            {
                Errors = string.Empty;
            }
            // Errors has a plain setter with no notification, so it is raised here, along with
            // ShowtoolTip, which derives from it.
            RaisePropertyChanged("Errors");
            RaisePropertyChanged("ShowtoolTip");
            RaisePropertyChanged("ResultsComputationType");
            RaisePropertyChanged("ResultDescription");
        }

        public string ResultDescription
        {
            get
            {
                if (ResultsComputationType == ResultsComputationType.Nan)
                {
                    return LanguageProvider.Get("IncorrectData");
                }
                // EC3 results are labelled Uf, other methods Sf, always with two decimals; e.g.
                // 1.234 shows as "Sf = 1.23".
                var text = (_calculationMethod == CalculationMethod.EC3 ? "Uf" : "Sf") + " = " + _value.ToString("F2") + Environment.NewLine;
                if (ResultsComputationType == ResultsComputationType.NotAdmissible)
                {
                    text += LanguageProvider.Get("SheetPileIncorrectSelected");
                }
                else
                {
                    text += LanguageProvider.Get("SheetPileCorrectSelected");
                }
                return text;
            }
        }

        /// <summary>
        /// Read live from the current scenario, so switching the method relabels the value on the
        /// next read without new results.
        /// </summary>
        private CalculationMethod _calculationMethod
        {
            get
            {
                return _scenarioManager.CurrentScenario.CalculationMethod;
            }
        }

        public string Errors { get; set; }

        public bool ShowtoolTip
        {
            get
            {
                // True only for a non-empty error text; a null or empty Errors hides the tooltip.
                return Errors != null && !Errors.IsNullOrEmpty();
            }
        }

        public override void Update()
        {
            RaisePropertyChanged("ShowtoolTip");
            RaisePropertyChanged("Errors");
            RaisePropertyChanged("ResultsComputationType");
            RaisePropertyChanged("ResultDescription");
        }

        public override void ResetValues()
        {

        }

        public override void SyncWithModel()
        {

        }
    }
}
