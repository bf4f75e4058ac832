/*
 * Shows the mechanical characteristics of the section chosen in the current wall's main picker as
 * display strings in the active unit system. Most characteristics are a pair: a private property
 * wraps the section's raw value in a UnitsNet quantity, or NaN when no section is chosen, and a
 * public string formats it through an extension keyed on CurrentSystemUnit. Nothing is cached, so
 * every read recomputes from the section. Update then raises change notifications so bound views
 * read the strings again.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Shared
{
    /// <summary>
    /// The base class supplies _wall, _scenarioManager and CurrentSystemUnit.
    /// </summary>
    public class SheetPileViewModel : HandleConversionViewModel<IDurabilityScenario>, ISheetPileViewModel
    {
        /// <summary>
        /// Passes a null messenger and registers for RegisterToken.All.
        /// </summary>
        public SheetPileViewModel() : base(null, RegisterToken.All)
        {
        }

        /// <summary>
        /// Unity resolves this constructor to supply the messenger.
        /// </summary>
        [InjectionConstructor]
        public SheetPileViewModel(IMessenger messenger) : base(messenger, RegisterToken.All)
        {
        }


        /// <summary>
        /// Each null-conditional step returns null when the wall, its main picker or the section is
        /// missing, and every characteristic below then falls back to NaN or an empty name. The
        /// setter discards the value, so the section can only change through the picker.
        /// </summary>
        public virtual ISheetSection SheetPile
        {
            get { return _wall?.MainPicker?.SheetSection; }
            set { }
        }

        /// <summary>
        /// Checks for null before reading Type, so a missing section yields false rather than an
        /// exception.
        /// </summary>
        public bool IsZPile => _wall?.MainPicker?.SheetSection != null &&
                               _wall.MainPicker.SheetSection.Type == SheetPileType.ZPile;

        /// <summary>
        /// True only when the current scenario's calculation method is EC3.
        /// </summary>
        public bool IsGlobalMethodEurocode => _scenarioManager.CurrentScenario.CalculationMethod ==
                                              CalculationMethod.EC3;


        /// <summary>
        /// Each guard returns false as soon as one condition fails, so later checks run only when
        /// earlier ones pass.
        /// </summary>
        public bool IsZPileAndHasAnchorEccentric
        {
            get
            {
                // Tested first because it is null-safe on its own.
                if(!IsZPile) return false;
                // Guards the scenario reads below.
                if(_scenarioManager?.CurrentScenario == null) return false;
                // For example, a Z pile with the Eccentric method but no anchors stops at the
                // count check and yields false.
                if(_scenarioManager.CurrentScenario.AnchorCalculationMethod !=
                   AnchorCalculationMethod.Eccentric) return false;
                if(_scenarioManager.CurrentScenario.Anchors.Count == 0) return false;
                return true;
            }
        }

        /// <summary>
        /// True when at least one anchor's head-wall Eurocode case uses two anchors, under the
        /// EC35 method; it needs a current scenario.
        /// </summary>
        public bool HasDoubleCentric
        {
            get
            {
                // The anchor list must exist before its count is read.
                if(_scenarioManager.CurrentScenario.Anchors.Count == 0) return false;
                if(_scenarioManager.CurrentScenario.AnchorCalculationMethod !=
                   AnchorCalculationMethod.EC35) return false;
                // Any stops at the first match. Every anchor it visits must have non-null
                // HeadWallParameters and EurocodeCase.
                if(_scenarioManager.CurrentScenario.Anchors.Any(x => x.HeadWallParameters.EurocodeCase.NumberOfAnchor == 2)) return true;
                return false;
            }
        }

        /// <summary>
        /// Returns an empty string instead of null when no section is chosen.
        /// </summary>
        public string Name => this.SheetPile == null ? "" : this.SheetPile.Name;

        #region Mechanical characteristic

        #region Wel 

        
        
        
        
        /// <summary>
        /// NaN marks a missing section, so the formatter receives a number instead of null.
        /// </summary>
        private UnitsNet.Volume _welIni => this.SheetPile == null ? UnitsNet.Volume.FromCubicMeters(double.NaN) : UnitsNet.Volume.FromCubicMeters(this.SheetPile.WelIni);

        /// <summary>
        /// The two format strings set the decimals for the two unit systems, and the extension
        /// picks one from CurrentSystemUnit.
        /// </summary>
        public string WelIni => _welIni.FromCentimeters3OrInches3ByMetersOrFeet( CurrentSystemUnit, "N0", "N1");
        
        private UnitsNet.Volume _wel => this.SheetPile == null ? UnitsNet.Volume.FromCubicMeters(double.NaN) : UnitsNet.Volume.FromCubicMeters(this.SheetPile.Wel);

        public string Wel => _wel.FromCentimeters3OrInches3ByMetersOrFeet( CurrentSystemUnit, "N0", "N1");



        #endregion

        #region Ly 

        /// <summary>
        /// "red" when there is no section or it is corroded, otherwise "ini"
        /// </summary>
        public string IniOrRed => this.SheetPile == null || this.SheetPile.Corrosion != 0?"red":"ini";
        
        
        
        private UnitsNet.AreaMomentOfInertia _lyIni => this.SheetPile == null ? UnitsNet.AreaMomentOfInertia.FromMetersToTheFourth(double.NaN) : UnitsNet.AreaMomentOfInertia.FromMetersToTheFourth(this.SheetPile.IIni);

        public string LyIni => _lyIni.FromCentimeters4OrInches4ByMetersOrFeet( CurrentSystemUnit, "N0", "N1");
        
        
        
        private UnitsNet.AreaMomentOfInertia _ly => this.SheetPile == null ? UnitsNet.AreaMomentOfInertia.FromMetersToTheFourth(double.NaN) : UnitsNet.AreaMomentOfInertia.FromMetersToTheFourth(this.SheetPile.I);

        public string Ly => _ly.FromCentimeters4OrInches4ByMetersOrFeet( CurrentSystemUnit, "N0", "N1");

        #endregion

        #region Area        



        /// <summary>
        /// Areas use one more decimal than the moduli: N1 and N2 here against N0 and N1.
        /// </summary>
        private UnitsNet.Area _aIni => this.SheetPile == null ? UnitsNet.Area.FromSquareMeters(double.NaN) : UnitsNet.Area.FromSquareMeters(this.SheetPile.AreaIni);

        public string AIni => _aIni.FromCentimeters2OrInches2ByMetersOrFeet( CurrentSystemUnit, "N1", "N2");

        
        private UnitsNet.Area _a => this.SheetPile == null ? UnitsNet.Area.FromSquareMeters(double.NaN) : UnitsNet.Area.FromSquareMeters(this.SheetPile.Area);

        public string A => _a.FromCentimeters2OrInches2ByMetersOrFeet( CurrentSystemUnit, "N1", "N2");
        
        /// <summary>
        /// Reads the section's ShearAreaIni, and the next pair reads ShearArea.
        /// </summary>
        private UnitsNet.Area _avIni => this.SheetPile == null ? UnitsNet.Area.FromSquareMeters(double.NaN) : UnitsNet.Area.FromSquareMeters(this.SheetPile.ShearAreaIni);

        public string AvIni => _avIni.FromCentimeters2OrInches2ByMetersOrFeet( CurrentSystemUnit, "N1", "N2");
        
        private UnitsNet.Area _av => this.SheetPile == null ? UnitsNet.Area.FromSquareMeters(double.NaN) : UnitsNet.Area.FromSquareMeters(this.SheetPile.ShearArea);

        public string Av => _av.FromCentimeters2OrInches2ByMetersOrFeet( CurrentSystemUnit, "N1", "N2");
        
        #endregion

        #region Sy
        
        /// <summary>
        /// Shown only in its current form, with no Ini counterpart.
        /// </summary>
        private UnitsNet.Volume _sy => this.SheetPile == null ? UnitsNet.Volume.FromCubicMeters(double.NaN) : UnitsNet.Volume.FromCubicMeters(this.SheetPile.Sy);

        public string Sy => _sy.FromCentimeters3OrInches3ByMetersOrFeet( CurrentSystemUnit, "N0", "N1");
        
        #endregion
        
        #region r0

        
        
        /// <summary>
        /// Shown in millimetres or inches.
        /// </summary>
        private UnitsNet.Length _r0 => this.SheetPile == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(this.SheetPile.R0);

        public string R0 => _r0.FromMillimetersOrInches(CurrentSystemUnit, "N1", "N2");

        #endregion
        
        #region mass

        
        
        /// <summary>
        /// The kilogram value is formatted as mass per square metre or per square foot.
        /// </summary>
        private UnitsNet.Mass _massIni => this.SheetPile == null ? UnitsNet.Mass.FromKilograms(double.NaN) : UnitsNet.Mass.FromKilograms(this.SheetPile.WSspIni);

        public string MassIni => _massIni.FromKgOrPoundPerMeters2OrFeet2(CurrentSystemUnit, "N1", "N2");
        
        private UnitsNet.Mass _mass => this.SheetPile == null ? UnitsNet.Mass.FromKilograms(double.NaN) : UnitsNet.Mass.FromKilograms(this.SheetPile.WSsp);

        public string Mass => _mass.FromKgOrPoundPerMeters2OrFeet2(CurrentSystemUnit, "N1", "N2");

        #endregion
        
        #region Wpl


        
        private UnitsNet.Volume _wplIni => this.SheetPile == null ? UnitsNet.Volume.FromCubicMeters(double.NaN) : UnitsNet.Volume.FromCubicMeters(this.SheetPile.WplIni);

        /// <summary>
        /// Shows "..." when the section's ClassIni is 3 or more. For example, ClassIni 3 gives
        /// "..." and ClassIni 2 gives the formatted modulus. With no section, the NaN value is
        /// formatted.
        /// </summary>
        public string WplIni => this.SheetPile != null && this.SheetPile.ClassIni >= 3 ? "..." : _wplIni.FromCentimeters3OrInches3ByMetersOrFeet( CurrentSystemUnit, "N0", "N1");
        
        
        
        private UnitsNet.Volume _wpl => this.SheetPile == null ? UnitsNet.Volume.FromCubicMeters(double.NaN) : UnitsNet.Volume.FromCubicMeters(this.SheetPile.Wpl);

        /// <summary>
        /// Shows "..." when the modulus is within 1 millilitre (1 cm³) of zero or the section's
        /// Class is 3 or more. For example, 0.5 cm³ gives "...".
        /// </summary>
        public string Wpl => _wpl.Equals(UnitsNet.Volume.Zero, UnitsNet.Volume.FromMilliliters(1)) || ( this.SheetPile != null && this.SheetPile.Class >= 3 ) ? "..." : _wpl.FromCentimeters3OrInches3ByMetersOrFeet( CurrentSystemUnit, "N0", "N1");

        #endregion

        #region Width Tf

        /// <summary>
        /// Protected, unlike the other backing properties, so subclasses can reach the thickness
        /// quantities.
        /// </summary>
        protected UnitsNet.Length _tfIni => this.SheetPile == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(this.SheetPile.TfIni);

        /// <summary>
        /// Thicknesses take the finest formats in the class, N2 and N3.
        /// </summary>
        public string TfIni => _tfIni.FromMillimetersOrInches(CurrentSystemUnit, "N2", "N3");
        
        

        
        
        protected UnitsNet.Length _tf => this.SheetPile == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(this.SheetPile.Tf);

        public string Tf => _tf.FromMillimetersOrInches(CurrentSystemUnit, "N2", "N3");

        #endregion
        
        
        #region Width Tw


        
        private UnitsNet.Length _twIni => this.SheetPile == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(this.SheetPile.TwIni);

        public string TwIni => _twIni.FromMillimetersOrInches(CurrentSystemUnit, "N2", "N3");
        
        
        
        private UnitsNet.Length _tw => this.SheetPile == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(this.SheetPile.Tw);

        public string Tw => _tw.FromMillimetersOrInches(CurrentSystemUnit, "N2", "N3");
        
        #endregion
        
        #region H 
        
        private UnitsNet.Length _hIni => this.SheetPile == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(this.SheetPile.HIni);
        
        public string HIni => _hIni.FromMillimetersOrInches(CurrentSystemUnit, "N1", "N2");
        
        private UnitsNet.Length _h => this.SheetPile == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(this.SheetPile.H);

        public string H => _h.FromMillimetersOrInches(CurrentSystemUnit, "N1", "N2");
        
        #endregion
        
        #region bTf Epsilon
        
        /// <summary>
        /// Kept as a plain double because the value has no unit, and it is formatted to whole
        /// numbers.
        /// </summary>
        private double _bTfEpsilon => this.SheetPile == null ? double.NaN : this.SheetPile.BTfEpsilon;

        public string BTfEpsilon => _bTfEpsilon.FromDouble("N0", "");
        
        
        
        private double _bTfEpsilonIni => this.SheetPile == null ? double.NaN : this.SheetPile.BTfEpsilonIni;

        public string BTfEpsilonIni => _bTfEpsilonIni.FromDouble("N0", "");
        
        #endregion
        
        #region Alpha
        
        private double _alpha => this.SheetPile == null ? double.NaN : this.SheetPile.Alpha;

        /// <summary>
        /// One decimal, with no unit conversion.
        /// </summary>
        public string Alpha => _alpha.FromDouble("N1", "");

        
        #endregion
        
        #region b


        /// <summary>
        /// Bd uses N0 and N2, while B uses N1 and N2.
        /// </summary>
        private UnitsNet.Length _bd => this.SheetPile == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(this.SheetPile.Bd);

        public string Bd => _bd.FromMillimetersOrInches(CurrentSystemUnit, "N0", "N2");

        private UnitsNet.Length _b => this.SheetPile == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(this.SheetPile.Bf);

        public string B => _b.FromMillimetersOrInches(CurrentSystemUnit, "N1", "N2");
        #endregion

        #region C


        private UnitsNet.Length _c => this.SheetPile == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(this.SheetPile.C);

        public string C => _c.FromMillimetersOrInches(CurrentSystemUnit, "N1", "N2");

        #endregion
        
        // Durability specific feature


        #region Cant

        
        
        private UnitsNet.Pressure _cant => this.SheetPile == null ? UnitsNet.Pressure.FromMegapascals(double.NaN) : UnitsNet.Pressure.FromMegapascals(this.SheetPile.Cant);

        /// <summary>
        /// Both unit systems share the N2 format.
        /// </summary>
        public string Cant => _cant.FromMegaPascalOrKsi(CurrentSystemUnit, "N2", "N2");
        #endregion

        #region lec

        
        private UnitsNet.Length _lec => this.SheetPile == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(this.SheetPile.Lec);

        /// <summary>
        /// The only characteristic shown in metres or feet rather than millimetres or inches.
        /// </summary>
        public string Lec => _lec.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2"); 
        #endregion

        #region kl

        private UnitsNet.Length _kl => this.SheetPile == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(this.SheetPile.Kl);

        /// <summary>
        /// Taken as metres and shown in millimetres or inches.
        /// </summary>
        public string Kl => _kl.FromMillimetersOrInches(CurrentSystemUnit, "N2", "F2");
        #endregion

        #region Fec
        
        
        /// <summary>
        /// The section's value is multiplied by 1000 before being read as kilonewtons. For example,
        /// 0.5 becomes 500 kN, shown per metre or per foot.
        /// </summary>
        private UnitsNet.Force _fec355 => this.SheetPile == null ? UnitsNet.Force.FromKilonewtons(double.NaN) : UnitsNet.Force.FromKilonewtons(this.SheetPile.Fec355*1000);

        public string Fec355 => _fec355.FromKNewtonsOrKipsByMetersOrFeet(CurrentSystemUnit, "N2", "F2");
        #endregion

        #region fy
        /// <summary>
        /// Read through the section's Grade, which must be non-null whenever a section is chosen.
        /// </summary>
        private UnitsNet.Pressure _fy => this.SheetPile == null ? UnitsNet.Pressure.FromMegapascals(double.NaN) : UnitsNet.Pressure.FromMegapascals(this.SheetPile.Grade.Fy);

        public string Fy => _fy.FromMegaPascalOrKsi(CurrentSystemUnit, "N1", "N1");
        #endregion

        #region EI
        /// <summary>
        /// The value is multiplied by 1000 and carried as a torque in kilonewton-metres. For
        /// example, 2 becomes 2000 kN·m, shown as kN·m or kip·ft.
        /// </summary>
        private UnitsNet.Torque _eI => this.SheetPile == null ? UnitsNet.Torque.FromKilonewtonMeters(double.NaN) : UnitsNet.Torque.FromKilonewtonMeters(this.SheetPile.EI*1000);

        public string EI => _eI.FromKiloNewtonMeterOrKiloPoundForceFeet(CurrentSystemUnit, "N2", "F2");
        #endregion

        #region bc
        
        private UnitsNet.Length _bc => this.SheetPile == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(this.SheetPile.Bc);
        
        public string Bc => _bc.FromMillimetersOrInches(CurrentSystemUnit, "N0", "N2");
        
        #endregion
        #endregion

        /// <summary>
        /// Raises change for every displayed property, since all are computed from the section and
        /// unit system with no stored state; a new displayed property must be added here or the
        /// view will not refresh. Sy's siblings and HasDoubleCentric are not raised.
        /// </summary>
        public override void Update()
        {
            // Each call only notifies. The getters recompute from the section when the view reads
            // them.
            RaisePropertyChanged(nameof(IsGlobalMethodEurocode));
            RaisePropertyChanged(nameof(IsZPile));
            RaisePropertyChanged(nameof(IsZPileAndHasAnchorEccentric));
            RaisePropertyChanged(nameof(Name));
            RaisePropertyChanged(nameof(BTfEpsilon));
            RaisePropertyChanged(nameof(BTfEpsilonIni));
            RaisePropertyChanged(nameof(Fec355));
            RaisePropertyChanged(nameof(Kl));
            RaisePropertyChanged(nameof(Cant));
            RaisePropertyChanged(nameof(Lec));
            RaisePropertyChanged(nameof(Wel));
            RaisePropertyChanged(nameof(WelIni));
            RaisePropertyChanged(nameof(Ly));
            RaisePropertyChanged(nameof(LyIni));
            RaisePropertyChanged(nameof(A));
            RaisePropertyChanged(nameof(AIni));
            RaisePropertyChanged(nameof(Av));
            RaisePropertyChanged(nameof(AvIni));
            RaisePropertyChanged(nameof(Sy));
            RaisePropertyChanged(nameof(R0));
            // mass
            RaisePropertyChanged(nameof(Mass));
            RaisePropertyChanged(nameof(MassIni));
            // wpl
            RaisePropertyChanged(nameof(Wpl));
            RaisePropertyChanged(nameof(WplIni));
            //tf
            RaisePropertyChanged(nameof(Tf));
            // Fy sits among the thickness notifications. The order of these calls does not change
            // what views read.
            RaisePropertyChanged(nameof(Fy));
            RaisePropertyChanged(nameof(TfIni));
            //tw
            RaisePropertyChanged(nameof(Tw));
            RaisePropertyChanged(nameof(TwIni));
            //h
            RaisePropertyChanged(nameof(H));
            RaisePropertyChanged(nameof(HIni));
            //alpha
            RaisePropertyChanged(nameof(Alpha));
            // dimensions
            RaisePropertyChanged(nameof(B));
            RaisePropertyChanged(nameof(C));
            RaisePropertyChanged(nameof(Bc));
            RaisePropertyChanged(nameof(EI));
            RaisePropertyChanged(nameof(Bd));
            // IniOrRed is refreshed as well, because it depends on the section's corrosion.
            RaisePropertyChanged(nameof(IniOrRed));

        }
        
        /// <summary>
        /// Empty because the class holds no fields and every value is derived on read.
        /// </summary>
        public override void ResetValues()
        {

        }

        /// <summary>
        /// Empty because nothing is edited here that would need writing back to the model.
        /// </summary>
        public override void SyncWithModel()
        {
        }

    }
}
