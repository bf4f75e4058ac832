/*
 * Presents the outcome of an eccentric anchor plate check for display. Each length (held in
 * metres), stress (in megapascals) and scaled force is wrapped in a UnitsNet quantity and
 * formatted for the current metric or imperial system. Pass/fail flags and the plate case are
 * passed straight through. No value is cached: every getter reads the injected check result when
 * called, and if that result is null, lengths and forces show zero, flags read false and the case
 * reads A. When the check's data change, Update must be called so bound views re-read every
 * property.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Eccentric.PlatesChecks.Interfaces;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using UnitsNet;
using UnitsNet.Units;
using Unity;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class EccentricPlateResultViewModel : HandleConversionViewModel<IDurabilityScenario>, IEccentricPlateResultViewModel
    {
        /// <summary>
        /// Assigned only by the injected constructor and left null by the parameterless one, which
        /// makes every property fall back to zero, false or case A. It is protected, so a subclass
        /// can set it.
        /// </summary>
        protected IAbstractEccentricPlateCheck _result;

        /// <summary>
        /// Passes a null messenger and the durability register token to the base; with no result
        /// attached, this instance can only show fallback values.
        /// </summary>
        public EccentricPlateResultViewModel() : base(null, Common.Enums.RegisterToken.Durability)
        {
        }

        /// <summary>
        /// Unity selects this constructor because of the attribute and supplies both the messenger
        /// and the check result from the container.
        /// </summary>
        [InjectionConstructor]
        public EccentricPlateResultViewModel(IMessenger messenger, IAbstractEccentricPlateCheck result) : base(messenger)
        {
            _result = result;
        }
        #region Ba

        /// <summary>
        /// Ba comes from the check's plate in metres, so 0.25 becomes a 0.25 m Length, i.e. 250 mm.
        /// The formatter then renders it in whichever unit system is current when the getter runs,
        /// so a unit switch needs only a fresh read.
        /// </summary>
        private Length _ba => _result == null ? Length.Zero : Length.FromMeters(_result.Plate.Ba);
        public string Ba => _ba.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion
        #region BaMinValue

        /// <summary>
        /// Bounds come from the check itself, not the plate, and use the same metre conversion so
        /// they line up with Ba on screen.
        /// </summary>
        private Length _baMinValue => _result == null ? Length.Zero : Length.FromMeters(_result.BaMin);

        public string BaMinValue =>
            _baMinValue.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region BaMaxValue

        private Length _baMaxValue => _result == null ? Length.Zero : Length.FromMeters(_result.BaMaxValue);

        public string BaMaxValue =>
            _baMaxValue.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region BaMoreThanMinValue

        /// <summary>
        /// Comparison flags are taken from the check rather than recomputed from the formatted
        /// strings, so display rounding cannot change them.
        /// </summary>
        public bool BaMoreThanMinValue => _result == null ? false : _result.BaMoreThanMinValue;
        #endregion
        #region BaLessThanMaxValue

        public bool BaLessThanMaxValue => _result == null ? false : _result.BaLessThanMaxValue;
        #endregion
        #region BaValid

        public bool BaValid => _result == null ? false : _result.BaValid;
        #endregion
        #region Ha

        private Length _ha => _result == null ? Length.Zero : Length.FromMeters(_result.Plate.Ha);
        public string Ha => _ha.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion
        #region HaMaxValue

        /// <summary>
        /// Only an upper bound is exposed for Ha, so there is a single max value alongside HaValid.
        /// </summary>
        private Length _haMaxValue => _result == null ? Length.Zero : Length.FromMeters(_result.HaMax);

        public string HaMaxValue =>
            _haMaxValue.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region HaValid

        public bool HaValid => _result == null ? false : _result.HaValid;
        #endregion
        #region Ta

        private Length _ta => _result == null ? Length.Zero : Length.FromMeters(_result.Plate.Ta);
        public string Ta => _ta.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

        #endregion
        #region TaMinValue1

        /// <summary>
        /// Ta is compared against three separate minimums, each with its own flag below. TaValid is
        /// read from the check and is not combined here from those three flags.
        /// </summary>
        private Length _taMinValue1 => _result == null ? Length.Zero : Length.FromMeters(_result.TaMinValue1);

        public string TaMinValue1 =>
            _taMinValue1.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region TaMinValue2

        private Length _taMinValue2 => _result == null ? Length.Zero : Length.FromMeters(_result.TaMinValue2);

        public string TaMinValue2 =>
            _taMinValue2.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region TaMinValue3

        private Length _taMinValue3 => _result == null ? Length.Zero : Length.FromMeters(_result.TaMinValue3);

        public string TaMinValue3 =>
            _taMinValue3.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region TaMoreThanMinValue1

        public bool TaMoreThanMinValue1 => 
            _result == null ? false : _result.TaMoreThanMinValue1;
        #endregion
        #region TaMoreThanMinValue2

        public bool TaMoreThanMinValue2 =>
            _result == null ? false : _result.TaMoreThanMinValue2;
        #endregion
        #region TaMoreThanMinValue3

        public bool TaMoreThanMinValue3 =>
            _result == null ? false : _result.TaMoreThanMinValue3;
        #endregion
        #region TaValid

        public bool TaValid => _result == null ? false : _result.TaValid;
        #endregion
        #region Case

        /// <summary>
        /// With no result the case falls back to A, so IsCaseA and IsCaseAOrB read true even while
        /// every validity flag reads false.
        /// </summary>
        public EnumCasePlate Case => _result == null ? EnumCasePlate.A : _result.Case;

        public bool IsCaseA =>
            Case == EnumCasePlate.A;
        public bool IsCaseB =>
            Case == EnumCasePlate.B;
        public bool IsCaseC =>
            Case == EnumCasePlate.C;
        public bool IsCaseD =>
            Case == EnumCasePlate.D;
        public bool IsCaseE =>
            Case == EnumCasePlate.E;
        public bool IsCaseF =>
            Case == EnumCasePlate.F;
        /// <summary>
        /// Each grouped flag ORs two single-case tests, so for cases A to F exactly one of the
        /// three groups is true.
        /// </summary>
        public bool IsCaseAOrB =>
            Case == EnumCasePlate.A || Case == EnumCasePlate.B;
        public bool IsCaseCOrD =>
            Case == EnumCasePlate.C || Case == EnumCasePlate.D;

        public bool IsCaseEOrF =>
            Case == EnumCasePlate.E || Case == EnumCasePlate.F;
        #endregion
        #region X

        private Length _x => _result == null ? Length.Zero : Length.FromMeters(_result.X);
        /// <summary>
        /// Unlike the other lengths, X passes two explicit format strings to the extension: one
        /// with no decimals and one with a single decimal.
        /// </summary>
        public string X => _x.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        #endregion
        #region DPrime

        private Length _dPrime => _result == null ? Length.Zero : Length.FromMeters(_result.DPrime);

        public string DPrime =>
            _dPrime.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region N

        private int _n => 0;

        public string N =>
            _n.FromInt();
        #endregion
        #region S

        /// <summary>
        /// Zero when there is no result or its Plate is null; otherwise the spacing is read from
        /// the wall anchor parameters' waling context, not from the plate.
        /// </summary>
        private Length _s => _result?.Plate == null ? Length.Zero : Length.FromMeters(_result.WallAnchorParameters.WalingContext.S);

        public string S =>
            _s.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region FMVRd

        /// <summary>
        /// The stored value is multiplied by 1000 before being read as kilonewtons, so 0.002
        /// from the check shows as 2 kN; FMVRd, Fed and the three FRd values all share this
        /// scaling, and changing one alone would make them incomparable on screen.
        /// </summary>
        private Force _fMVRd => _result == null ? Force.Zero : Force.FromKilonewtons(_result.FMVRd * 1000);

        public string FMVRd =>
            _fMVRd.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region D

        /// <summary>
        /// Zero when the result or its Plate is null; otherwise the plate value in metres is
        /// converted like the other lengths.
        /// </summary>
        private Length _d => _result?.Plate == null ? Length.Zero : Length.FromMeters(_result.Plate.D);

        public string D => _d.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region Fy

        /// <summary>
        /// Fy is stored in megapascals, so 355 becomes 355 MPa; it is shown in MPa or ksi according
        /// to the current unit system.
        /// </summary>
        private Pressure _fy => _result?.Plate == null ? Pressure.Zero : Pressure.FromMegapascals(_result.Plate.Fy);

        public string Fy => _fy.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region Gamma0

        /// <summary>
        /// Gamma0 is a dimensionless factor from the check's gamma factors, so it is formatted as a
        /// plain number with no unit conversion.
        /// </summary>
        private double _gamma0 => _result == null ? 0 : _result.GammaFactors.Gamma0;

        public string Gamma0 =>
            _gamma0.FromDouble();
        #endregion
        #region Fed

        /// <summary>
        /// Uses the same thousand-fold scaling as FMVRd, so the applied force and the resistances
        /// appear in one unit.
        /// </summary>
        private Force _fed => _result == null ? Force.Zero : Force.FromKilonewtons(_result.Fed * 1000);

        public string Fed =>
            _fed.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region PlateResistanceValid

        public bool PlateResistanceValid => _result == null ? false : _result.PlateResistanceValid;
        #endregion
        #region FrdL1

        private Force _frdL1 => _result == null ? Force.Zero : Force.FromKilonewtons(_result.FRdL1 * 1000);

        public string FrdL1 =>
            _frdL1.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region FrdL2

        private Force _frdL2 => _result == null ? Force.Zero : Force.FromKilonewtons(_result.FRdL2 * 1000);

        public string FrdL2 =>
            _frdL2.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region FrdL

        /// <summary>
        /// Reads the check's FRdl member, which is distinct from the FRdL1 and FRdL2 values above;
        /// it is scaled the same way.
        /// </summary>
        private Force _frdL => _result == null ? Force.Zero : Force.FromKilonewtons(_result.FRdl * 1000);

        public string FrdL =>
            _frdL.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit);
        #endregion
        #region PlatePunchingValid

        /// <summary>
        /// Only the check's first punching condition feeds this flag.
        /// </summary>
        public bool PlatePunchingValid => _result == null ? false : _result.PlatePunchingValidCondition1;
        #endregion
        #region Valid

        /// <summary>
        /// The overall verdict as computed by the check; it is not derived here from the individual
        /// flags.
        /// </summary>
        public bool Valid => _result == null ? false : _result.Valid;
        #endregion
        #region ResetValues

        /// <summary>
        /// Nothing to clear: no property keeps its own value, and each getter reads _result
        /// directly.
        /// </summary>
        public override void ResetValues()
        {
        }

        #endregion

        #region SyncWithModel

        /// <summary>
        /// Empty, and nothing needs writing back, because every exposed property is get-only and
        /// computed from the check.
        /// </summary>
        public override void SyncWithModel()
        {
        }

        #endregion

        #region Update

        /// <summary>
        /// Raises a change notification for every bound property so the view re-reads them. Getters
        /// compute on read, so any property missing from this list keeps showing old text after the
        /// result or the unit system changes; each new property must be added here.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(() => Ba);
            RaisePropertyChanged(() => BaMinValue);
            RaisePropertyChanged(() => BaMaxValue);
            RaisePropertyChanged(() => BaMoreThanMinValue);
            RaisePropertyChanged(() => BaLessThanMaxValue);
            RaisePropertyChanged(() => BaValid);
            RaisePropertyChanged(() => Ha);
            RaisePropertyChanged(() => HaMaxValue);
            RaisePropertyChanged(() => HaValid);
            RaisePropertyChanged(() => Ta);
            RaisePropertyChanged(() => TaMinValue1);
            RaisePropertyChanged(() => TaMinValue2);
            RaisePropertyChanged(() => TaMinValue3);
            RaisePropertyChanged(() => TaMoreThanMinValue1);
            RaisePropertyChanged(() => TaMoreThanMinValue2);
            RaisePropertyChanged(() => TaMoreThanMinValue3);
            RaisePropertyChanged(() => TaValid);
            // Case is notified alongside the derived IsCase flags. Their relative order does not
            // matter because each getter evaluates Case independently.
            RaisePropertyChanged(() => Case);
            RaisePropertyChanged(() => IsCaseA);
            RaisePropertyChanged(() => IsCaseB);
            RaisePropertyChanged(() => IsCaseC);
            RaisePropertyChanged(() => IsCaseD);
            RaisePropertyChanged(() => IsCaseE);
            RaisePropertyChanged(() => IsCaseF);
            RaisePropertyChanged(() => IsCaseAOrB);
            RaisePropertyChanged(() => IsCaseCOrD);
            RaisePropertyChanged(() => IsCaseEOrF);
            RaisePropertyChanged(() => X);
            RaisePropertyChanged(() => DPrime);
            RaisePropertyChanged(() => N);
            RaisePropertyChanged(() => S);
            RaisePropertyChanged(() => FMVRd);
            RaisePropertyChanged(() => D);
            RaisePropertyChanged(() => Fy);
            RaisePropertyChanged(() => Gamma0);
            RaisePropertyChanged(() => Fed);
            RaisePropertyChanged(() => PlateResistanceValid);
            RaisePropertyChanged(() => FrdL1);
            RaisePropertyChanged(() => FrdL2);
            RaisePropertyChanged(() => FrdL);
            RaisePropertyChanged(() => PlatePunchingValid);
            RaisePropertyChanged(() => Valid);
        }

        #endregion
    }
}
