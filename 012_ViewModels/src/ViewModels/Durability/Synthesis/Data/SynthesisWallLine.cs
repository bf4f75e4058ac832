/*
 * Shared display logic for one wall column of a synthesis sub-line. Subclasses choose the wall,
 * its EPD parameters, the flag allowing EPD lengths, and where the factor and verdict come from.
 * This class turns those into the sheet pile name, grade, lengths, steel mass and formatted
 * factors in the current unit system. The EPD initial length drives LSSP and the mass when three
 * things hold: the EPD scenario is not PerTonne, it uses TimeOfUse for this wall, and the wall's
 * flag is set. Otherwise the wall's own steel quantities drive them.
 */
using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability;
using Providers.Calculation;
using UnitsNet;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Synthesis.Data
{
    public abstract class SynthesisWallLine : HandleConversionViewModel<IDurabilityScenario>, ISynthesisWallLine
    {
        protected ISyntesisLineViewModel _parent;
        protected IDurabilityScenario _scenario;
        private IDurabilityCalculationProvider _calculationProvider;
        private IEPDCalculationProvider _epdCalculationProvider;
        /// <summary>
        /// Null when the sub-line has no EPD scenario, which always selects the wall's own
        /// quantities.
        /// </summary>
        private IEPDScenario _epdScenario;

        public abstract double Res { get; }
        public abstract ResultsComputationType Result { get; }
        /// <summary>
        /// Subclasses return the scenario flag for their own wall.
        /// </summary>
        protected abstract bool CalculateWall { get; }
        protected abstract IEPDWallParameters GetWallFromScenario(IEPDScenario scenario);

        #region Constructor
        public SynthesisWallLine() : base()
        { }

        [InjectionConstructor]
        public SynthesisWallLine(IMessenger messenger, IDurabilityScenario scenario, IEPDScenario epdScenario, IDurabilityCalculationProvider calculationProvider, IEPDCalculationProvider epdCalculationProvider, ISyntesisLineViewModel parent) : base(messenger, RegisterToken.All)
        {
            _scenario = scenario;
            _calculationProvider = calculationProvider;
            _epdCalculationProvider = epdCalculationProvider;
            _epdScenario = epdScenario;
            _parent = parent;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Empty when the wall has no picker or no section.
        /// </summary>
        public string SheetPile { get { return _wall.MainPicker?.SheetSection != null ? _wall.MainPicker.SheetSection.Name : ""; } }
        public string SteelGrade { get { return _wall.MainPicker?.SheetSection?.Grade != null ? _wall.MainPicker.SheetSection.Grade.Name : ""; } }
        private Length _wallLength
        {
            get
            {
                // -1 m when the wall has no steel quantities, else the total sheet pile length.
                return _wall.SteelQuantities == null ? Length.FromMeters(-1) : Length.FromMeters(_wall.TotalSheetPileLength);
            }
        }

        public string WallLength { get { return (_wallLength).FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2"); } }
        /// <summary>
        /// Shows Res only under ASD, and Uf shows it only under EC3, with two decimals (1.634 gives
        /// "1.63"); the other column shows "-".
        /// </summary>
        public string Sf { get { return _scenario.CalculationMethod == CalculationMethod.ASD ? Res.ToString("F2") : "-"; } }
        public string Uf { get { return _scenario.CalculationMethod == CalculationMethod.EC3 ? Res.ToString("F2") : "-"; } }

        /// <summary>
        /// Nan counts as not valid, as NotAdmissible does.
        /// </summary>
        public bool IsValid { get { return Result == ResultsComputationType.Admissible; } }

        private Length _lSSP
        {
            get
            {
                // Same four-part test as MassSteelWeight, so length and mass switch to EPD values
                // together.
                if ((_epdScenario != null)
              && (_epdScenario.CalculationType != EPDCalculationType.PerTonne)
              && (GetWallFromScenario(_epdScenario).EpdCalculationMethod == EpdCalculationMethod.TimeOfUse)
              && CalculateWall)
                    return Length.FromMeters(GetWallFromScenario(_epdScenario).InitialLength);
                // -1 m marks a wall without steel quantities.
                return _wall.SteelQuantities == null
                    ? Length.FromMeters(-1)
                    : Length.FromMeters(_wall.SteelQuantities.LSsp);
            }
        }

        public string LSSP { get { return (_lSSP).FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2"); } }

        public UnitsNet.Mass MassSteelWeight
        {
            get
            {
                // Example: a Project EPD scenario using TimeOfUse, with the wall flag set, gives
                // the wall's mass computed for the EPD initial length.
                if ((_epdScenario != null)
                && (_epdScenario.CalculationType != EPDCalculationType.PerTonne)
                && (GetWallFromScenario(_epdScenario).EpdCalculationMethod == EpdCalculationMethod.TimeOfUse)
                && CalculateWall)
                    return Mass.FromKilograms(_wall.TotalSteelQuantityCalculated(GetWallFromScenario(_epdScenario).InitialLength));
                // Outside the EPD case: the total steel quantity in kilograms, or -1 t when the
                // wall has no steel quantities.
                return _wall.SteelQuantities == null ? UnitsNet.Mass.FromTonnes(-1) : Mass.FromKilograms(_wall.TotalSteelQuantity);

            }
        }

        /// <summary>
        /// Tons or short tons, depending on the current unit system.
        /// </summary>
        public string SteelWeight { get { return (MassSteelWeight).FromTonOrShortTon(UndoRedoViewModel.CurrentSystemUnit); } }

        #endregion

        #region IViewModel

        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        public override void Update()
        {
            // These properties are computed on each read, so raising change notifications is all
            // an update needs.
            RaisePropertyChanged("LSSP");
            RaisePropertyChanged("WallLength");
            RaisePropertyChanged("SteelWeight");
            RaisePropertyChanged("Sf");
            RaisePropertyChanged("Uf");
            RaisePropertyChanged("Result");
        }

        #endregion
    }
}
