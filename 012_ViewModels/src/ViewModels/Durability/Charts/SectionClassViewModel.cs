/*
 * Exposes, for a section-class chart panel, whether the panel applies and two formatted loss
 * lengths. IsVisible is true only when the current scenario's chart display type is one of the
 * four section-class variants. The class 2 and class 3 values come from the sheet section selected
 * in the wall's chart picker. They are read as meters and turned into display text for the current
 * unit system. Update re-raises change notifications for these computed properties so bindings
 * read them again.
 */
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using UnitsNet;
using Unity;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Charts
{
    public class SectionClassViewModel : HandleConversionViewModel<IDurabilityScenario>, ISectionClassViewModel
    {
        #region Constructors

        /// <summary>
        /// Passes a null messenger with RegisterToken.None, so this instance registers for no
        /// messages.
        /// </summary>
        public SectionClassViewModel()
            : base(null, RegisterToken.None) { }

        /// <summary>
        /// Unity builds the view model through this constructor, registering with the injected
        /// messenger for all tokens.
        /// </summary>
        [InjectionConstructor]
        public SectionClassViewModel(IMessenger messenger) : base(messenger, RegisterToken.All) { }

        #endregion constructors

        #region Properties

        public bool IsVisible => ChartDisplayPropertyType == ChartDisplayPropertyType.SectionClasses ||
                    ChartDisplayPropertyType == ChartDisplayPropertyType.SectionClass2Loss ||
                    ChartDisplayPropertyType == ChartDisplayPropertyType.SectionClass3Stress ||
                    ChartDisplayPropertyType == ChartDisplayPropertyType.SectionClass3Loss;

        private ChartDisplayPropertyType ChartDisplayPropertyType => _scenarioManager.CurrentScenario.ChartDisplayPropertyType;

        /// <summary>
        /// With no sheet section selected the loss is zero rather than an error; otherwise the
        /// TfMaxClass2 result is read as meters.
        /// </summary>
        private Length _lossClass2 => _wall.ChartPicker.SheetSection == null ? Length.Zero : Length.FromMeters(_wall.ChartPicker.SheetSection.TfMaxClass2());

        /// <summary>
        /// Formats the length for the current system unit, passing "N2" and "N0" as the two number
        /// formats.
        /// </summary>
        public string LossClass2 => _lossClass2.FromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit, "N2", "N0");

        private Length _lossClass3 => _wall.ChartPicker.SheetSection == null ? Length.Zero : Length.FromMeters(_wall.ChartPicker.SheetSection.TfMaxClass3());


        public string LossClass3 => _lossClass3.FromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit, "N2", "N0");

        #endregion Properties

        #region Public Methods

        public override void ResetValues() { }

        public override void SyncWithModel() { }

        /// <summary>
        /// The properties are computed and raise nothing themselves, so a caller must run Update
        /// after the scenario or selected section changes for the view to refresh.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("IsVisible");
            RaisePropertyChanged("ChartDisplayPropertyType");
            RaisePropertyChanged("LossClass2");
            RaisePropertyChanged("LossClass3");
        }


        #endregion Public Methods
    }
}
