/*
 * Exposes the results of an eccentric sheet-pile anchorage check to the UI as formatted strings
 * and yes/no flags. A single check object, received through the injected constructor, is the only
 * data source. Each private getter reads one value from it and either wraps it in a UnitsNet
 * quantity or keeps it as a double. A matching public property then turns that into text through
 * the project's formatting extensions, using the current unit system. When no check object is
 * present, each getter falls back to zero or false, and nothing is cached, so bindings see new
 * numbers only after Update raises change notifications.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces;
using UnitsNet;
using UnitsNet.Units;
using Unity;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Anchor.Results;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    /// <summary>
    /// Builds on the shared conversion base typed on a durability scenario. It has no editable
    /// input of its own and only mirrors the check result.
    /// </summary>
    public class EccentricSheetPileCheckViewModel :
        HandleConversionViewModel<IDurabilityScenario>, IEccentricSheetPileCheckViewModel
    {
        #region Fields

        /// <summary>
        /// Readonly and assigned only by the injected constructor. It stays null when the
        /// parameterless constructor is used, which is why every getter below tests it before
        /// reading.
        /// </summary>
        private readonly IAbstractEccentricSheetPileAnchorageItemsCheck _result;

        #endregion

        #region Constructor

        /// <summary>
        /// With no messenger and no check, every bound value shows as zero or false, and the Wstr
        /// label reads "pl".
        /// </summary>
        public EccentricSheetPileCheckViewModel()
            : base(null)
        {
        }

        /// <summary>
        /// The attribute makes Unity pick this constructor when resolving the type, supplying both
        /// the messenger and the check result. RegisterToken.All is handed to the base.
        /// </summary>
        [InjectionConstructor]
        public EccentricSheetPileCheckViewModel(
            IMessenger messenger, IAbstractEccentricSheetPileAnchorageItemsCheck result)
            : base(messenger, RegisterToken.All)
        {
            // This field is the only link to the check, and every getter below reads through it on
            // each access.
            _result = result;
        }

        #endregion

        #region ViewProperties

        #region Base values

        /// <summary>
        /// The check's A is read as meters. A missing check gives Length.Zero, which is formatted
        /// like any other length.
        /// </summary>
        private Length _a
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Length.Zero;
                }

                return UnitsNet.Length.FromMeters(_result.A);
            }
        }

        /// <summary>
        /// The unit system is read at each get, so a unit switch shows only after Update, or
        /// another notification, makes the binding read the property again.
        /// </summary>
        public string A => _a.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F2", "F2");

        /// <summary>
        /// Reaches one level deeper, into the check's sheet section. Only the check itself is
        /// tested for null, not the section.
        /// </summary>
        private double _eI
        {
            get
            {
                if (_result == null)
                {
                    return 0;
                }

                return _result.SheetSection.EI;
            }
        }

        /// <summary>
        /// Kept as a raw double rather than a UnitsNet quantity, so the extension receives the
        /// number as stored and gets only one format string.
        /// </summary>
        public string EI => _eI.FromMegaNewtonM2PermeterOrKipsFt2PerFt(UndoRedoViewModel.CurrentSystemUnit, "F2");

        /// <summary>
        /// Ks is also passed to its formatter as a raw double with no quantity wrapper.
        /// </summary>
        private double _ks
        {
            get
            {
                if (_result == null)
                {
                    return 0;
                }

                return _result.Ks;
            }
        }
        public string Ks => _ks.FromMegaNewtonM3OrKipsFt3(UndoRedoViewModel.CurrentSystemUnit, "F2");

        /// <summary>
        /// L is read as meters, the same way as A.
        /// </summary>
        private Length _l
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Length.Zero;
                }

                return UnitsNet.Length.FromMeters(_result.L);
            }
        }
        /// <summary>
        /// Formatted with three decimals, one more than A.
        /// </summary>
        public string L => _l.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F3", "F3");

        #endregion

        #region Compute embeded length
        /// <summary>
        /// Flags are passed through without formatting. A missing check reads as false, so any
        /// element bound to one stays in its false state.
        /// </summary>
        public bool ADividedByLLessThan1
        {
            get
            {
                if (_result == null)
                {
                    return false;
                }

                return _result.ADividedByLLessThan1;
            }
        }

        /// <summary>
        /// Returned as a bare number, with no unit conversion applied.
        /// </summary>
        private double _aDividedByL
        {
            get
            {
                if (_result == null)
                {
                    return 0;
                }

                return _result.ADividedByL;
            }
        }

        /// <summary>
        /// FromDouble takes only a format and no unit system, because this ratio carries no unit.
        /// </summary>
        public string ADividedByL => _aDividedByL.FromDouble("F2");

        #endregion

        #region Check response

        /// <summary>
        /// Csym is read exactly as the check stores it, as a raw double.
        /// </summary>
        private double _cSym
        {
            get
            {
                if (_result == null)
                {
                    return 0;
                }

                return _result.Csym;
            }
        }

        /// <summary>
        /// Formatted with one decimal, unlike the two-decimal base values.
        /// </summary>
        public string CSym => _cSym.FromMegaNewtonPerm2OrKipsPerFt2(UndoRedoViewModel.CurrentSystemUnit, "F1", "F1");

        /// <summary>
        /// Like the other flags, it falls back to false when no check is present.
        /// </summary>
        public bool ADividedByLecLessThan03
        {
            get
            {
                if (_result == null)
                {
                    return false;
                }

                return _result.ADividedByLecLessThan03;
            }
        }

        private double _aDividedByLec
        {
            get
            {
                if (_result == null)
                {
                    return 0;
                }

                return _result.ADividedByLec;
            }
        }

        public string ADividedByLec => _aDividedByLec.FromDouble("F2");

        /// <summary>
        /// FinalSigma goes through FromDouble, so no unit-system conversion is applied.
        /// </summary>
        private double _finalSigma
        {
            get
            {
                if (_result == null)
                {
                    return 0;
                }

                return _result.FinalSigma;
            }
        }

        public string FinalSigma => _finalSigma.FromDouble("F2");

        private double _alphaEc
        {
            get
            {
                if (_result == null)
                {
                    return 0;
                }

                return _result.AlphaEc;
            }
        }

        /// <summary>
        /// Formatted with three decimals, like Rw and Rho.
        /// </summary>
        public string AlphaEc => _alphaEc.FromDouble("F3");

        #endregion

        #region Earth Resistance

        private Force _fec
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Force.Zero;
                }

                // The stored value is multiplied by 1000 and then read as kilonewtons. For
                // example, a stored 0.25 becomes 250 kN before formatting. Every force getter
                // below applies the same factor.
                return UnitsNet.Force.FromKilonewtons(_result.Fec * 1000.0);
            }
        }

        /// <summary>
        /// Both "F0" and "F1" are passed along with the current unit system.
        /// </summary>
        public string Fec => _fec.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// A unitless coefficient, formatted with two decimals through FromDouble.
        /// </summary>
        private double _betaEc0AtAnchorPoint
        {
            get
            {
                if (_result == null)
                {
                    return 0;
                }

                return _result.BetaEc0AtAnchorPoint;
            }
        }

        public string BetaEc0AtAnchorPoint => _betaEc0AtAnchorPoint.FromDouble("F2");

        /// <summary>
        /// Same ×1000 kilonewton scaling as Fec.
        /// </summary>
        private Force _fed
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Force.Zero;
                }

                return UnitsNet.Force.FromKilonewtons(_result.Fed * 1000.0);
            }
        }

        public string Fed => _fed.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// Same ×1000 kilonewton scaling as Fec.
        /// </summary>
        private Force _rlRd
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Force.Zero;
                }

                return UnitsNet.Force.FromKilonewtons(_result.RlRd * 1000.0);
            }
        }

        public string RlRd => _rlRd.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// Same ×1000 kilonewton scaling, read from RtwRd.
        /// </summary>
        private Force _rtwRd
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Force.Zero;
                }

                return UnitsNet.Force.FromKilonewtons(_result.RtwRd * 1000.0);
            }
        }

        /// <summary>
        /// The public name is spelled RtWrd. Bindings and the Update notification must use that
        /// exact spelling.
        /// </summary>
        public string RtWrd => _rtwRd.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// Reads the check's RVfRd member, with the same ×1000 kilonewton scaling.
        /// </summary>
        private Force _rvfRd
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Force.Zero;
                }

                return UnitsNet.Force.FromKilonewtons(_result.RVfRd * 1000.0);
            }
        }

        public string RvfRd => _rvfRd.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// Same ×1000 kilonewton scaling as the other resistances.
        /// </summary>
        private Force _rRdEcAz
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Force.Zero;
                }

                return UnitsNet.Force.FromKilonewtons(_result.RRdEcAz * 1000.0);
            }
        }

        public string RRdEcAz => _rRdEcAz.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// The check decides resistance validity; this property only forwards it, or returns false
        /// when no check is present.
        /// </summary>
        public bool ResistanceValid
        {
            get
            {
                if (_result == null)
                {
                    return false;
                }

                return _result.ResistanceValid;
            }
        }
        #endregion

        #region Load Transfert

        /// <summary>
        /// Load-transfer resistance, with the same ×1000 kilonewton scaling.
        /// </summary>
        private Force _rRdEcAZTransfert
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Force.Zero;
                }

                return UnitsNet.Force.FromKilonewtons(_result.RRdEcAZTransfert * 1000.0);
            }
        }

        public string RRdEcAZTransfert => _rRdEcAZTransfert.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// Forwarded unchanged, with false when no check is present.
        /// </summary>
        public bool LoadTransfertValid
        {
            get
            {
                if (_result == null)
                {
                    return false;
                }

                return _result.LoadTransfertValid;
            }
        }
        #endregion

        #region Moment and shear

        /// <summary>
        /// Held as a Force and handed to the force-by-length formatter below. The stored value is
        /// scaled by 1000 as for the plain forces.
        /// </summary>
        private Force _mEd
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Force.Zero;
                }

                return UnitsNet.Force.FromKilonewtons(_result.MEdAtAnchorPoint * 1000.0);
            }
        }

        /// <summary>
        /// The same format pair as the forces is used, through the by-meters-or-feet variant.
        /// </summary>
        public string Med => _mEd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");


        /// <summary>
        /// VEdAtanchorPoint gets the same ×1000 scaling and Force wrapper as MEd.
        /// </summary>
        private Force _ved
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Force.Zero;
                }

                return UnitsNet.Force.FromKilonewtons(_result.VEdAtanchorPoint * 1000.0);
            }
        }

        public string Ved => _ved.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// True only when the check's RwUsed equals EnumRw.RwEl. Any other enum value, or a missing
        /// check, gives false.
        /// </summary>
        public bool ShowWel
        {
            get
            {
                if (_result == null)
                {
                    return false;
                }

                return _result.RwUsed == EnumRw.RwEl;
            }
        }

        /// <summary>
        /// Derived from ShowWel rather than read from the check. True gives "el" and false gives
        /// "pl", so a missing check yields "pl".
        /// </summary>
        public string Wstr
        {
            get
            {
                if (!ShowWel)
                {
                    return "pl";
                }

                return "el";
            }
        }

        /// <summary>
        /// Rw is read as a raw double and formatted with three decimals.
        /// </summary>
        private double _rw
        {
            get
            {
                if (_result == null)
                {
                    return 0;
                }

                return _result.Rw;
            }
        }

        public string Rw => _rw.FromDouble("F3");

        /// <summary>
        /// Wnet is read as cubic meters into a Volume, with Volume.Zero when no check is present.
        /// </summary>
        private Volume _wNet
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Volume.Zero;
                }

                return UnitsNet.Volume.FromCubicMeters(_result.Wnet);
            }
        }

        /// <summary>
        /// Passes two two-decimal formats to the volume-by-length formatter.
        /// </summary>
        public string WNet => _wNet.FromCentimeters3OrInches3ByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F2", "F2");

        /// <summary>
        /// Same ×1000 scaling and Force wrapper as the other moments.
        /// </summary>
        private Force _mcRd
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Force.Zero;
                }

                return UnitsNet.Force.FromKilonewtons(_result.McRdAtAnchorPoint * 1000.0);
            }
        }

        public string McRd => _mcRd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// Forwarded from the check, with false when no check is present.
        /// </summary>
        public bool BendingValid
        {
            get
            {
                if (_result == null)
                {
                    return false;
                }

                return _result.BendingValid;
            }
        }

        /// <summary>
        /// Shear resistance, with the same ×1000 scaling and force-by-length formatting as Ved.
        /// </summary>
        private Force _vplRd
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Force.Zero;
                }

                return UnitsNet.Force.FromKilonewtons(_result.VplRd * 1000.0);
            }
        }

        public string VplRd => _vplRd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// Forwarded from the check, with false when no check is present.
        /// </summary>
        public bool ShearValid
        {
            get
            {
                if (_result == null)
                {
                    return false;
                }

                return _result.ShearValid;
            }
        }

        /// <summary>
        /// The ratio is taken as stored and not recomputed from Ved and VplRd. The shown numbers
        /// agree only as far as the check keeps them consistent.
        /// </summary>
        private double _vEdDividedByVplRd

        {
            get
            {
                if (_result == null)
                {
                    return 0;
                }

                return _result.VEdDividedByVplRd;
            }
        }

        public string VEdDividedByVplRd => _vEdDividedByVplRd.FromDouble("F2");

        #endregion

        #region reduced moment

        /// <summary>
        /// Only reports whether the check needs a reduction. Rho and MvRd are still read and
        /// formatted either way.
        /// </summary>
        public bool BendingReductionNeeded
        {
            get
            {
                if (_result == null)
                {
                    return false;
                }

                return _result.BendingReductionNeeded;
            }
        }

        /// <summary>
        /// Rho is read as a raw double, with 0 when no check is present.
        /// </summary>
        private double _rho
        {
            get
            {
                if (_result == null)
                {
                    return 0;
                }

                return _result.Rho;
            }
        }

        public string Rho => _rho.FromDouble("F3");

        /// <summary>
        /// Reduced moment resistance, with the same ×1000 scaling as McRd.
        /// </summary>
        private Force _mvRd
        {
            get
            {
                if (_result == null)
                {
                    return UnitsNet.Force.Zero;
                }

                return UnitsNet.Force.FromKilonewtons(_result.MvRd * 1000.0);
            }
        }

        public string MvRd => _mvRd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// Forwarded from the check, with false when no check is present.
        /// </summary>
        public bool BendingReducedValid
        {
            get
            {
                if (_result == null)
                {
                    return false;
                }

                return _result.BendingReducedValid;
            }
        }
        #endregion

        /// <summary>
        /// Sits outside the reduced-moment group but is notified along with the rest in Update.
        /// </summary>
        public bool BendingShearValid
        {
            get
            {
                if (_result == null)
                {
                    return false;
                }

                return _result.BendingShearValid;
            }
        }

        /// <summary>
        /// The overall verdict is read straight from the check. This class does not combine the
        /// partial flags itself.
        /// </summary>
        public bool Valid
        {
            get
            {
                if (_result == null)
                {
                    return false;
                }

                return _result.Valid;
            }
        }

        #endregion

        #region AbstractMethodes

        /// <summary>
        /// Nothing to reset, because no field here holds a display value of its own.
        /// </summary>
        public override void ResetValues()
        {
            // Do Nothing
        }

        /// <summary>
        /// No local copy of model state exists, since every property reads the check on demand.
        /// </summary>
        public override void SyncWithModel()
        {
            // Do Nothing
        }

        /// <summary>
        /// Only raises notifications, because every getter reads the check live. Calling this after
        /// the check's values or the unit system change is what makes bindings re-read. A new
        /// public property also needs a line here, or its binding keeps its first value until
        /// something else notifies it.
        /// </summary>
        public override void Update()
        {
            // The lambda overload takes the property name from the expression, so renaming a
            // property keeps its notification in step.
            RaisePropertyChanged(() => A);
            RaisePropertyChanged(() => EI);
            RaisePropertyChanged(() => Ks);
            RaisePropertyChanged(() => L);
            RaisePropertyChanged(() => ADividedByLLessThan1);
            RaisePropertyChanged(() => ADividedByL);
            RaisePropertyChanged(() => CSym);
            RaisePropertyChanged(() => ADividedByLec);
            RaisePropertyChanged(() => ADividedByLecLessThan03);
            RaisePropertyChanged(() => FinalSigma);
            RaisePropertyChanged(() => AlphaEc);
            RaisePropertyChanged(() => Fec);
            RaisePropertyChanged(() => BetaEc0AtAnchorPoint);
            RaisePropertyChanged(() => Fed);
            RaisePropertyChanged(() => RlRd);
            RaisePropertyChanged(() => RtWrd);
            RaisePropertyChanged(() => RvfRd);
            RaisePropertyChanged(() => RRdEcAz);
            RaisePropertyChanged(() => ResistanceValid);
            RaisePropertyChanged(() => RRdEcAZTransfert);
            RaisePropertyChanged(() => AlphaEc);
            RaisePropertyChanged(() => LoadTransfertValid);
            RaisePropertyChanged(() => Med);
            RaisePropertyChanged(() => Ved);
            RaisePropertyChanged(() => ShowWel);
            RaisePropertyChanged(() => Wstr);
            RaisePropertyChanged(() => Rw);
            RaisePropertyChanged(() => WNet);
            RaisePropertyChanged(() => McRd);
            RaisePropertyChanged(() => BendingValid);
            RaisePropertyChanged(() => VplRd);
            RaisePropertyChanged(() => ShearValid);
            RaisePropertyChanged(() => VEdDividedByVplRd);
            RaisePropertyChanged(() => BendingReductionNeeded);
            RaisePropertyChanged(() => Rho);
            RaisePropertyChanged(() => MvRd);
            RaisePropertyChanged(() => BendingShearValid);
            RaisePropertyChanged(() => BendingReducedValid);
            RaisePropertyChanged(() => Valid);

        }
        #endregion
    }
}
