/*
 * One selectable transport type whose display name comes from a dictionary keyed by full language
 * name. The current key is read from configuration at construction and replaced by each
 * language-change message, which also re-raises Translation.
 */
using System.Collections.Generic;
using Common.Configuration;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public class EPDTransportLineViewModel : UndoRedoViewModel, IEPDTransportLineViewModel
    {
        #region Properties
        public int Id { get; set; }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException when Languages has no entry for the
        /// current language.
        /// </summary>
        public string Translation => Languages[_language];

        public IDictionary<string, string> Languages { get; set; }

        private string _language;
        #endregion

        #region Ctor
        public EPDTransportLineViewModel(IMessenger messenger) : base(messenger)
        {
            _language = ConfigurationHandler.GetFullLanguage();
            messenger.Register<OnChangeLanguageMessage>(this, (message) => OnChangeLanguage(message));
        }
        #endregion

        #region Methods
        /// <summary>
        /// The message's Language must be in the same full-name form used as dictionary keys.
        /// </summary>
        private void OnChangeLanguage(OnChangeLanguageMessage x)
        {
            _language = x.Language;
            RaisePropertyChanged("Translation");
        }

        public override void Update()
        {
            RaisePropertyChanged("Translation");
        }
        #endregion
    }
}
