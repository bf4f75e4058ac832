/*
 * Edits one transport leg of a wall: its type, count and distance. The model stores the type as an
 * Id and the distance in metres. The list of types offered comes from _provider, minus types
 * already used by the wall's transports, though this leg's own type is kept. The selected index is
 * never stored; it is computed from the model Id on every read and written back as an Id. Edits to
 * the index or distance record an undo change or validate the value, then send
 * OnDataChangedMessage to durability view models.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Business.Durability.EPD;
using Business.Durability.Interface;
using Common.Configuration;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using ViewModels.Extensions;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public class EPDTransportViewModel : HandleConversionViewModel<IDurabilityScenario>, IEPDTransportViewModel
    {
        #region Properties
        public ObservableCollection<IEPDTransportLineViewModel> EPDTransportLines { get; set; } = new ObservableCollection<IEPDTransportLineViewModel>();
        public IEPDTransport EpdTransport { get; }
        public int Number
        {
            get => EpdTransport.Number;
            set => EpdTransport.Number = value;
        }

        #region Distance
        /// <summary>
        /// Wraps the metre value in a UnitsNet Length; for example, 12500 m in the model becomes
        /// Length.FromMeters(12500), and setting a Length writes its Meters back.
        /// </summary>
        public UnitsNet.Length _distance
        {
            get => UnitsNet.Length.FromMeters(EpdTransport.Distance);
            set => EpdTransport.Distance = value.Meters;
        }

        public string Distance
        {
            get
            {
                // Validation runs on every read, so a NaN distance is flagged with the
                // transport-distance error whenever the cell is displayed.
                CheckFieldInError(
                    nameof(Distance),
                    _distance,
                    x => x.ToMKilometersOrMiles(CurrentSystemUnit),
                    x => x.IsNaN(),
                    Common.Enums.DataValueType.DistanceTransport,
                    LanguageProvider.GetError("DistanceTransportError"));
                return _distance.FromKiloMetersOrMiles(CurrentSystemUnit, "N0", "N0");
            }

            set
            {
                // A rejected entry keeps the distance as it was (UnitsNet holds no NaN); the check
                // reports it with the transport-distance error.
                _distance = SetProperty(value, _distance, Distance, nameof(Distance),
                           Common.Enums.DataValueType.DistanceTransport,
                           _distance,
                           x => x.ToMKilometersOrMiles(CurrentSystemUnit),
                           x => x.IsNaN(), LanguageProvider.GetError("DistanceTransportError"));
                // Raised after the setter so the binding re-reads the formatted text, and
                // durability view models are told the data changed.
                RaisePropertyChanged("Distance");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        #endregion

        public IEPDTransportLineViewModel SelectedEPDTransport
        {
            get
            {
                var index = _selectedEPDTransportTypesIndex;

                // Returns null when the model Id is not in the list (index -1) or the list is
                // shorter than the index.
                if (EPDTransportLines == null || index == -1 || EPDTransportLines.Count <= index)
                    return null;

                return EPDTransportLines[index];
            }
        }

        public int _selectedEPDTransportTypesIndex
        {
            // FindIndex locates the model Id in the current list; the setter throws if the index
            // is outside the list.
            get => EPDTransportLines.FindIndex(x => x.Id == EpdTransport.Id);
            set => EpdTransport.Id = EPDTransportLines[value].Id;
        }

        public int SelectedEPDTransportTypesIndex
        {
            get => _selectedEPDTransportTypesIndex;
            set
            {
                // Ignoring -1 means a cleared combo selection, such as while Update empties the
                // list, leaves the model Id unchanged; ignoring equal values avoids empty undo
                // entries.
                if (value != _selectedEPDTransportTypesIndex && value != -1)
                {
                    // The undo change is recorded with the old and new index before the model Id
                    // is overwritten.
                    DefaultChangeFactory.Current.OnChanging(this, nameof(SelectedEPDTransportTypesIndex), _selectedEPDTransportTypesIndex, value, "SelectedEPDTransportTypesIndex Changed");
                    _selectedEPDTransportTypesIndex = value;
                    RaisePropertyChanged("SelectedEPDTransportTypesIndex");
                    Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
                }
            }
        }
        #endregion
        private string _language;
        private IEPDWallParameters _wallParameters;
        #region Ctor

        public EPDTransportViewModel(IMessenger messenger, IEPDTransport ePDTransport, IEPDWallParameters wallParameters) : base(messenger)
        {
            _language = ConfigurationHandler.GetLanguage();
            EpdTransport = ePDTransport;
            _wallParameters = wallParameters;

            messenger.Register<OnChangeLanguageMessage>(this, (x) => OnChangeLanguage(x));

            // Example: the wall's transports have Ids 1 and 2, this leg has Id 2, and the provider
            // offers 1, 2 and 3; the list then holds 2 and 3.
            foreach (var line in _provider.GetEPDTransport().Select(x => x.MapBack()))
                if (!wallParameters.Transports.Exists(x => x.Id == line.Id) || ePDTransport.Id == line.Id)
                    EPDTransportLines.Add(line);
        }
        #endregion

        #region Methods
        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            _language = message.Language;
            Update();
        }

        public override void ResetValues()
        {
            // Writes the Id of the first listed type into the model; with an empty list the setter
            // throws.
            _selectedEPDTransportTypesIndex = 0;
        }

        public override void SyncWithModel()
        {
            ;
        }

        public override void Update()
        {
            RaisePropertyChanged("Distance");
            RaisePropertyChanged("Number");

            // Captured before Clear because SelectedEPDTransport reads the list, which is empty
            // right after clearing.
            var selected = SelectedEPDTransport;
            EPDTransportLines.Clear();

            foreach (var transportLine in _provider.GetEPDTransport().Select(x => x.MapBack()))
            {
                // Same filter as the constructor, but keyed on the captured line; if nothing was
                // selected, only types unused by the wall are listed.
                if (!_wallParameters.Transports.Exists(x => x.Id == transportLine.Id) ||
                    transportLine.Id == selected?.Id)
                {
                    EPDTransportLines.Add(transportLine);
                    // Each rebuilt line is refreshed so its Translation matches the current
                    // language.
                    transportLine.Update();
                }
            }

            RaisePropertyChanged("EPDTransportLines");
            if (selected != null)
                _selectedEPDTransportTypesIndex = EPDTransportLines.FindIndex(x => x.Id == selected.Id);
            RaisePropertyChanged("SelectedEPDTransportTypesIndex");
        }
        #endregion
    }
}
