/*
 * Shows and edits the anchor filter settings: a toggle and a value for diameter, and a toggle and
 * a value for yield force. All state lives in the injected IFilterAnchor, and the view model keeps
 * no copy of it. The toggle setters ignore a value that has not changed, record an undo change and
 * then broadcast OnAnchorDataChangedMessage to durability view models. The text properties convert
 * between the model's SI numbers (meters, kilonewtons) and display strings in millimeters or
 * inches and kN or kips, as set by CurrentSystemUnit.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Common;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using Unity;

using UnitsNet;
using ViewModels.Messages.Durability;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    public class AnchorFilterViewModel : HandleConversionViewModel<IDurabilityScenario>, IAnchorFilterViewModel
    {

        /// <summary>
        /// Passes no messenger and leaves FilterAnchor null, so FilterAnchor must be assigned
        /// before any filter property is read or written.
        /// </summary>
        public AnchorFilterViewModel() : base(null, RegisterToken.Durability) { }

        /// <summary>
        /// Unity builds the view model through this constructor because of the attribute.
        /// </summary>
        [InjectionConstructor]
        public AnchorFilterViewModel(IMessenger messenger, IFilterAnchor filterAnchor)
            : base(messenger, RegisterToken.Durability)
        {
            FilterAnchor = filterAnchor;
        }

        /// <summary>
        /// Every filter property reads and writes through this object; after replacing it, call
        /// Update to refresh the bindings.
        /// </summary>
        public IFilterAnchor FilterAnchor { get; set; }

        public bool FilterOnDiameter
        {
            get { return FilterAnchor.FilterOnDiameter; }
            set
            {
                // Returning early on an equal value means no undo entry is recorded and no message
                // is sent.
                if (FilterAnchor.FilterOnDiameter == value)
                    return;
                // Recorded before the model is written, with old and new values, so that undo can
                // restore the previous flag.
                DefaultChangeFactory.Current.OnChanging(this, nameof(FilterOnDiameter), FilterAnchor.FilterOnDiameter, value, "FilterOnDiameter Changed");
                FilterAnchor.FilterOnDiameter = value;
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }
        /// <summary>
        /// Wraps the model's diameter, stored in meters, as a Length; for example 0.024 stored
        /// gives a 24 mm Length.
        /// </summary>
        public Length _filterDiameter
        {
            get { return Length.FromMeters(FilterAnchor.FilterDiameter); }
            set { FilterAnchor.FilterDiameter = value.Meters; }
        }

        public string FilterDiameter
        {
            set
            {
                // Text is parsed as millimeters or inches by the current unit system; a rejected
                // entry keeps the diameter as it was and is flagged with the DFilterError message.
                _filterDiameter = SetProperty(value, _filterDiameter, FilterDiameter, nameof(FilterDiameter), DataValueType.DiameterFilter, _filterDiameter, (string x) => x.ToMillimetersOrInches(CurrentSystemUnit, 2, 3), (Length x) => x.IsNaN(), LanguageProvider.GetError("DFilterError"));
                // Sent on every assignment of the text, including one that was rejected or left
                // the value unchanged.
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());

            }
            get
            {
                // Runs the same parser and NaN check as the setter on each read, so the error
                // state is re-evaluated before the value is formatted with N2 or N3 for the
                // current unit system.
                CheckFieldInError(nameof(FilterDiameter), _filterDiameter, (string x) => x.ToMillimetersOrInches(CurrentSystemUnit, 2, 3), (Length x) => x.IsNaN(), DataValueType.DiameterFilter, LanguageProvider.GetError("DFilterError"));
                return _filterDiameter.FromMillimetersOrInches(CurrentSystemUnit, "N2", "N3");
            }
        }


        public bool FilterOnFy
        {
            get { return FilterAnchor.FilterOnFy; }
            set
            {
                if (FilterAnchor.FilterOnFy == value)
                    return;
                DefaultChangeFactory.Current.OnChanging(this, nameof(FilterOnFy), FilterAnchor.FilterOnFy, value, "FilterOnFy Changed");
                FilterAnchor.FilterOnFy = value;
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }
        /// <summary>
        /// The model holds the force as a plain kilonewton number; for example 150 becomes 150 kN.
        /// </summary>
        public Force _fyFilter
        {
            get { return Force.FromKilonewtons(FilterAnchor.FilterFy); }
            set { FilterAnchor.FilterFy = value.Kilonewtons; }
        }

        public string FyFilter
        {
            set
            {
                // Input is read as kN or kips; a rejected entry keeps the force as it was.
                _fyFilter = SetProperty(value, _fyFilter, FyFilter, nameof(FyFilter), DataValueType.FyFilter, _fyFilter, (string x) => x.ToKNewtonOrKips(CurrentSystemUnit), (Force x) => x.IsNaN(), LanguageProvider.GetError("FyFilterError"));
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());

            }
            get
            {
                CheckFieldInError(nameof(FyFilter), _fyFilter, (string x) => x.ToKNewtonOrKips(CurrentSystemUnit), (Force x) => x.IsNaN(), DataValueType.FyFilter, LanguageProvider.GetError("FyFilterError"));
                // Formatted with N0 or N1 according to CurrentSystemUnit, so the force shows fewer
                // decimals than the diameter.
                return _fyFilter.FromKNewtonsOrKips(CurrentSystemUnit, "N0", "N1");
            }
        }

        #region Override UndoRedoViewModel

        /// <summary>
        /// Empty because every value is read live from FilterAnchor, so there is nothing local to
        /// reset or sync.
        /// </summary>
        public override void ResetValues() { }

        public override void SyncWithModel() { }

        public override void Update()
        {
            RaisePropertyChanged(nameof(FilterDiameter));
            RaisePropertyChanged(nameof(FilterOnDiameter));
            RaisePropertyChanged(nameof(FilterOnFy));
            RaisePropertyChanged(nameof(FyFilter));
        }
        #endregion
    }

}
