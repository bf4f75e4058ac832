/*
 * Exposes one environmental-declaration line as text cells for a grid. Each coefficient getter
 * reads the line on every call. In metric it shows the stored value; otherwise it multiplies by
 * the line's ConversionFactor and formats the result with the "e3" exponential pattern. Unit picks
 * the label that matches the same unit system. Update raises every cell, so a unit-system change
 * re-runs all the getters.
 */
using Business.Durability.EPD;
using Business.Durability.Interface;
using MonitoredUndo;
using Common.Extensions;
using ViewModels.Shared;
using Common.Utils;
using GalaSoft.MvvmLight.Messaging;
using Common.Enums;
using Unity;
using ViewModels.Messages;
using Common.Language;
using Common.Configuration;
using Business.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
	public class EPDLineViewModel: HandleDataViewModel<IDurabilityScenario>, IEPDLineViewModel
	{
		#region Ctor

		public EPDLineViewModel(IMessenger messenger, IEPDLine line) : base(messenger)
		{
			Line = line;
		}
		#endregion

		#region Properties

        public IEPDLine Line { get; set; }
        
        /// <summary>
        /// Read live from the current scenario of _scenarioManager, so it depends on the project
        /// context the base class holds.
        /// </summary>
        public double SteelQuantities
        {
            get
            {
                return _scenarioManager.CurrentScenario.HeadWall.TotalSteelQuantity;
            }
        }
        
        public string Language { get; set; }

		public string A1_A3
		{
			get
            {
                // Example: A1_A3 = 2.0 with ConversionFactor 0.5 shows 1.0 in imperial and 2.0 in
                // metric, before formatting. All coefficient getters below follow this same
                // pattern.
                var value = UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric ? Line.A1_A3 : Line.A1_A3 * Line.ConversionFactor;
                // The coefficient cells pass an empty string as the second argument to FromDouble,
                // whereas Total and TotalPerUse pass "---".
                return value.FromDouble(EPDCoefFormat, "");
            }
		}

		public string C1
		{
			get
            {
                var value = UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric ? Line.C1 : Line.C1 * Line.ConversionFactor;
                return value.FromDouble(EPDCoefFormat, "");
            }
		}

		public string C2
		{
			get
            {
                var value = UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric ? Line.C2 : Line.C2 * Line.ConversionFactor;
                return value.FromDouble(EPDCoefFormat, "");
            }
		}

		public string C3
		{
			get
            {
                var value = UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric ? Line.C3 : Line.C3 * Line.ConversionFactor;
                return value.FromDouble(EPDCoefFormat, "");
            }
		}
		
		public string D
		{
			get
            {                
                var value = UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric ? Line.D : Line.D * Line.ConversionFactor;
                return value.FromDouble(EPDCoefFormat, "");
            }
		}

        public string Unit
        {
			get
			{
				// Must follow the same unit-system test as the coefficients, or a cell would show
				// a converted value next to the wrong unit label.
				if (UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric)
				{
					return Line.Unit;
				}
				return Line.ImperialUnit;
			}
        }

		/// <summary>
		/// The code is shown as stored, with no unit conversion.
		/// </summary>
		public string Code
		{
			get
			{
				return Line.Code;
			}
		}

        public string A4
        {
			get
            {
                var value = UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric ? Line.A4 : Line.A4 * Line.ConversionFactor;
                return value.FromDouble(EPDCoefFormat, "");
            }
        }

        /// <summary>
        /// Exponential format with three decimals, shared by every numeric cell.
        /// </summary>
        private const string EPDCoefFormat = "e3";
        public string Total
        {
			get
            {
                var value = UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric ? Line.Total : Line.Total * Line.ConversionFactor;
                return value.FromDouble(EPDCoefFormat, "---");
            }
        }

        public string TotalPerUse
        {
			get
            {
                var value = UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric ? Line.TotalPerUse : Line.TotalPerUse * Line.ConversionFactor;
                return value.FromDouble(EPDCoefFormat, "---");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Holds no editable state, so reset and sync have nothing to do.
        /// </summary>
        public override void ResetValues()
        {
            ;
        }

        public override void SyncWithModel()
        {
            ;
        }

        /// <summary>
        /// Every displayed value is raised here, so after a unit change all cells are refreshed.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("A1_A3");
            RaisePropertyChanged("C1");
            RaisePropertyChanged("C2");
            RaisePropertyChanged("C3");
            RaisePropertyChanged("D");
            RaisePropertyChanged("A4");
            RaisePropertyChanged("Total");
            RaisePropertyChanged("Code");
            RaisePropertyChanged("TotalPerUse");
			RaisePropertyChanged("Unit");
		}
		#endregion
	}
}
