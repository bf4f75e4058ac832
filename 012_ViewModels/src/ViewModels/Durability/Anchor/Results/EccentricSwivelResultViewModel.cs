/*
 * Presents one swivel-plate check result to the UI as formatted strings and pass/fail flags. Each
 * private property turns a raw model number into a UnitsNet quantity, and falls back to zero when
 * the result, or the Swivel, Plate or GammaFactors part it reads, is null. Lengths are read as
 * meters, the yield strength as megapascals, and forces as the model value times 1000 read as
 * kilonewtons. The matching public property formats that quantity for
 * UndoRedoViewModel.CurrentSystemUnit each time it is read. Nothing is cached, so Update only
 * raises change notifications and bindings re-read the current result and unit system.
 */
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Eccentric.SwivelPlateChecks;
using Unity;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class EccentricSwivelResultViewModel : HandleConversionViewModel<IDurabilityScenario>, IEccentricSwivelResultViewModel
    {
        #region Private fields

        /// <summary>
        /// Only the second constructor sets this; with the parameterless one it stays null, and
        /// every getter below then yields zero, an empty-part zero, or false instead of throwing.
        /// </summary>
        private IEccentricSwivelCheck _result;

        #endregion

        #region Constructors

        /// <summary>
        /// Unity builds the view model through this constructor, with a null messenger and
        /// RegisterToken.None passed to the base. The result is never set, so the view shows zeros
        /// and failed checks.
        /// </summary>
        [InjectionConstructor]
        // ReSharper disable once UnusedMember.Global used in xaml
        public EccentricSwivelResultViewModel() : base(null, RegisterToken.None) { }

        /// <summary>
        /// Stores the check but raises no notifications; the view only refreshes after Update is
        /// called.
        /// </summary>
        public EccentricSwivelResultViewModel(IMessenger messenger, IEccentricSwivelCheck result)
            : base(messenger) { _result = result; }

        #endregion

        #region Private properties

        #region Bsp

        /// <summary>
        /// Swivel geometry is guarded on Swivel as well as on the result, because a result can
        /// exist without its swivel part. For example, Bsp = 0.12 gives a 0.12 m Length, shown
        /// later as millimetres or inches.
        /// </summary>
        private Length _bsp => _result?.Swivel == null ? Length.Zero : Length.FromMeters(_result.Swivel.Bsp);

        #endregion

        #region Bsp Max
        /// <summary>
        /// The limits are read straight off the check, so only the result itself needs a null
        /// guard.
        /// </summary>
        private Length _bspMaxValue => _result == null ? Length.Zero : Length.FromMeters(_result.BspMaxValue);

        #endregion

        #region Bsp Min
        private Length _bspMinValue => _result == null ? Length.Zero : Length.FromMeters(_result.BspMinValue);

        #endregion

        #region Hsp

        private Length _hsp => _result?.Swivel == null ? Length.Zero : Length.FromMeters(_result.Swivel.Hsp);

        #endregion

        #region Hsp Max
        private Length _hspMaxValue => _result == null ? Length.Zero : Length.FromMeters(_result.HspMaxValue);
        #endregion

        #region Hsp Min
        private Length _hspMinValue => _result == null ? Length.Zero : Length.FromMeters(_result.HspMinValue);
        #endregion

        #region Tsp

        private Length _tsp => _result?.Swivel == null ? Length.Zero : Length.FromMeters(_result.Swivel.Tsp);

        #endregion

        #region Tsp Min

        private Length _tspMinValue => _result == null ? Length.Zero : Length.FromMeters(_result.TspMinValue);

        #endregion

        #region Fed
        /// <summary>
        /// The model value is multiplied by 1000 before being read as kilonewtons. For example,
        /// 0.25 becomes 250 kN. Removing the factor would make every force here a thousand times
        /// smaller.
        /// </summary>
        private Force _fed => _result == null ? Force.Zero : Force.FromKilonewtons(_result.Fed * 1000);

        #endregion

        #region Frdl1
        /// <summary>
        /// Uses the same times-1000 scaling as Fed, so this force and Fed stay in the same unit and
        /// can be compared on screen.
        /// </summary>
        private Force _frdL1 => _result == null ? Force.Zero : Force.FromKilonewtons(_result.FRdl1 * 1000);

        #endregion

        #region Frdl2
        private Force _frdL2 => _result == null ? Force.Zero : Force.FromKilonewtons(_result.FRdl2 * 1000);
        #endregion

        #region FRdl

        private Force _frdL => _result == null ? Force.Zero : Force.FromKilonewtons(_result.FRdl * 1000);

        #endregion

        #region Ba

        /// <summary>
        /// Plate dimensions have their own guard on Plate, separate from the Swivel guard used for
        /// the swivel geometry.
        /// </summary>
        private Length _ba => _result?.Plate == null ? Length.Zero : Length.FromMeters(_result.Plate.Ba);

        #endregion

        #region C

        private Length _c => _result == null ? Length.Zero : Length.FromMeters(_result.C);

        #endregion

        #region D

        private Length _d => _result?.Plate == null ? Length.Zero : Length.FromMeters(_result.Plate.D);

        #endregion

        #region Dsp

        private Length _dsp => _result?.Swivel == null ? Length.Zero : Length.FromMeters(_result.Swivel.Dsp);

        #endregion

        #region DLoc 

        private Length _dLoc => _result == null ? Length.Zero : Length.FromMeters(_result.Dloc);

        #endregion

        #region Wsp

        private Length _wsp => _result?.Swivel == null ? Length.Zero : Length.FromMeters(_result.Swivel.Wsp);

        #endregion

        #region Fy

        /// <summary>
        /// Unlike the forces, the yield strength is taken as megapascals with no scaling.
        /// </summary>
        private Pressure _fy => _result?.Swivel == null ? Pressure.Zero : Pressure.FromMegapascals(_result.Swivel.Fy);

        #endregion

        #region Gamma0

        /// <summary>
        /// A dimensionless factor; it reads 0 when the result or its GammaFactors part is missing.
        /// </summary>
        private double _gamma0 => _result?.GammaFactors == null ? 0 : _result.GammaFactors.Gamma0;

        #endregion

        #region FLocRd

        /// <summary>
        /// Same scaling as the other forces; for example, 0.04 becomes 40 kN.
        /// </summary>
        private Force _fLocRd => _result == null ? Force.Zero : Force.FromKilonewtons(_result.FlocRd * 1000);

        #endregion

        #endregion

        #region Public properties

        #region Bsp

        /// <summary>
        /// The unit system is read at call time, so after a unit switch the displayed text changes
        /// only once Update has raised a notification for this property.
        /// </summary>
        public string Bsp => _bsp.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region Bsp Max
        public string BspMaxValue => _bspMaxValue.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region Bsp Min
        public string BspMinValue => _bspMinValue.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region Bsp Less Than Max Value
        /// <summary>
        /// Every check flag defaults to false when there is no result, so an empty view shows the
        /// check as not met rather than met.
        /// </summary>
        public bool BspLessThanMaxValue => _result?.BspLessThanMaxValue ?? false;

        #endregion

        #region Bsp More Than Min Value
        public bool BspMoreThanMinValue => _result?.BspMoreThanMinValue ?? false;

        #endregion

        #region Bsp Valid
        public bool BspValid => _result?.BspValid ?? false;

        #endregion

        #region Hsp

        public string Hsp => _hsp.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region Hsp Max
        public string HspMaxValue => _hspMaxValue.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region Hsp Min
        public string HspMinValue => _hspMinValue.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region Hsp Less Than Max Value
        public bool HspLessThanMaxValue => _result?.HspLessThanMaxValue ?? false;

        #endregion

        #region Hsp More Than Min Value
        public bool HspMoreThanMinValue => _result?.HspMoreThanMinValue ?? false;

        #endregion

        #region Hsp Valid
        public bool HspValid => _result?.HspValid ?? false;

        #endregion

        #region Tsp

        public string Tsp => _tsp.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region Tsp Min

        public string TspMinValue => _tspMinValue.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region Tsp Valid

        public bool TspValid => _result?.TspValid ?? false;

        #endregion

        #region Fed
        public string Fed => _fed.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region Frdl1
        public string FrdL1 => _frdL1.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region Frdl2
        public string FrdL2 => _frdL2.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region FRdl

        public string FrdL => _frdL.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region Punching Body Valid

        public bool PunchingBodyValid => _result?.PunchingBodyValid ?? false;

        #endregion

        #region Ba

        public string Ba => _ba.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region C

        public string C => _c.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region D

        public string D => _d.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion


        #region Dsp

        public string Dsp => _dsp.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region DLoc 

        public string DLoc => _dLoc.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region Wsp

        public string Wsp => _wsp.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region Fy

        /// <summary>
        /// Passes the "F1" format, so the strength is formatted with one decimal in whichever of
        /// MPa or ksi the current unit system selects.
        /// </summary>
        public string Fy => _fy.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "F1");

        #endregion

        #region Gamma0

        /// <summary>
        /// Gamma0 has no unit to convert and is formatted with "N2".
        /// </summary>
        public string Gamma0 => _gamma0.FromDouble("N2");

        #endregion

        #region FLoc Rd

        public string FLocRd => _fLocRd.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit);

        #endregion

        #region Punching Semi Round Valid

        /// <summary>
        /// The public name drops "Part" but reads the model's PunchingSemiRoundPartValid flag.
        /// </summary>
        public bool PunchingSemiRoundValid => _result?.PunchingSemiRoundPartValid ?? false;

        #endregion

        #endregion

        #region IEccentricSwivelResultViewModel properties

        /// <summary>
        /// Overall result exposed through the interface; it is false when no result is set.
        /// </summary>
        public bool Valid => _result?.Valid ?? false;

        #endregion

        #region HandleConversionViewModel Members

        #region Update

        /// <summary>
        /// Both are empty because no state is copied out of the result; every property is computed
        /// from _result on read.
        /// </summary>
        public override void ResetValues() { }

        /// <summary>
        /// Resynchronize the viewmodel with the model.
        /// </summary>
        public override void SyncWithModel() { }

        /// <summary>
        /// The list must name each displayed property. A property left out keeps its old text after
        /// the result or unit system changes. The grouping follows the Bsp, Hsp and Tsp checks,
        /// then forces, punching, geometry, material and local resistance.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(() => Bsp);

            RaisePropertyChanged(() => BspMaxValue);
            RaisePropertyChanged(() => BspMinValue);
            RaisePropertyChanged(() => BspLessThanMaxValue);
            RaisePropertyChanged(() => BspMoreThanMinValue);
            RaisePropertyChanged(() => BspValid);

            RaisePropertyChanged(() => Hsp);
            RaisePropertyChanged(() => HspMaxValue);
            RaisePropertyChanged(() => HspMinValue);
            RaisePropertyChanged(() => HspLessThanMaxValue);
            RaisePropertyChanged(() => HspMoreThanMinValue);
            RaisePropertyChanged(() => HspValid);

            RaisePropertyChanged(() => Tsp);
            RaisePropertyChanged(() => TspMinValue);
            RaisePropertyChanged(() => TspValid);

            RaisePropertyChanged(() => Fed);

            RaisePropertyChanged(() => FrdL1);
            RaisePropertyChanged(() => FrdL2);
            RaisePropertyChanged(() => FrdL);

            RaisePropertyChanged(() => PunchingBodyValid);

            RaisePropertyChanged(() => C);
            RaisePropertyChanged(() => Ba);
            RaisePropertyChanged(() => DLoc);

            RaisePropertyChanged(() => Dsp);
            RaisePropertyChanged(() => D);
            RaisePropertyChanged(() => Wsp);

            RaisePropertyChanged(() => Gamma0);
            RaisePropertyChanged(() => Fy);

            RaisePropertyChanged(() => FLocRd);

            RaisePropertyChanged(() => PunchingSemiRoundValid);
        }

        #endregion

        #endregion
    }
}
