/*
 * Exposes the material and geometry values of one anchor fixation as read-only display strings.
 * Each private quantity property wraps a raw SI number from IAnchorFixation in a UnitsNet type
 * (megapascals, meters, square meters). Each falls back to zero when Anchor is null. The matching
 * public string formats that quantity for CurrentSystemUnit. Nothing here writes back to the
 * model, and Update re-raises change notifications for the numeric properties but not for Name.
 */
using Business.Durability;
using Business.Durability.Anchor;
using Business.Durability.Interface;

using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    public class AnchorFixationViewModel : HandleConversionViewModel<IDurabilityScenario>, IAnchorFixationViewModel
    {
        [InjectionConstructor]
        public AnchorFixationViewModel(IMessenger messenger, IAnchorFixation anchor)
            : base(messenger, Common.Enums.RegisterToken.Durability)
        {
            Anchor = anchor;

        }

        #region Property
        /// <summary>
        /// Read on every property access, so assigning a new fixation only shows on screen after
        /// Update is called.
        /// </summary>
        public IAnchorFixation Anchor { get; set; }

        public string Name
        {
            get
            {
                // A null fixation shows as an empty name, just as the numeric values fall back to
                // zero.
                if (Anchor == null) return "";
                return Anchor.Name;
            }
        }
        /// <summary>
        /// Anchor.Fy is taken as megapascals; for example 500 becomes Pressure 500 MPa, which is
        /// then shown in MPa or ksi.
        /// </summary>
        private Pressure _fy
        {
            get
            {
                //Default value
                if (Anchor == null) return Pressure.FromMegapascals(0);

                // Get value from model
                return Pressure.FromMegapascals(Anchor.Fy);
            }
        }

        public string Fy
        {
            get
            {
                return _fy.FromMegaPascalOrKsi(CurrentSystemUnit, "N0", "N1");
            }
        }
        private Pressure _fua
        {
            get
            {
                //Default value
                if (Anchor == null) return Pressure.FromMegapascals(0);

                // Get value from model
                return Pressure.FromMegapascals(Anchor.Fua);
            }

        }

        public string Fua
        {
            get
            {
                return _fua.FromMegaPascalOrKsi(CurrentSystemUnit, "N0", "N1");
            }
        }

        /// <summary>
        /// The upset thread diameter is stored in meters and shown in millimeters or inches with N2
        /// or N3.
        /// </summary>
        private Length _dIni
        {
            get
            {
                //Default value
                if (Anchor == null) return Length.FromMeters(0);

                // Get value from model
                return Length.FromMeters(Anchor.UpsetThreadDiameter);
            }
        }

        public string DIni
        {
            get
            {
                return _dIni.FromMillimetersOrInches(CurrentSystemUnit, "N2", "N3");
            }
        }

        private Length _tolerance
        {
            get
            {
                //Default value
                if (Anchor == null) return Length.FromMeters(0);

                // Get value from model
                return Length.FromMeters(Anchor.Tolerance);
            }
        }
        /// <summary>
        /// Uses the N0 or N1 formats, coarser than the N2 or N3 that DIni uses for the same length
        /// units.
        /// </summary>
        public string Tolerance
        {
            get
            {
                return _tolerance.FromMillimetersOrInches(CurrentSystemUnit, "N0", "N1");
            }
        }

        /// <summary>
        /// Stored in square meters and shown in square centimeters or square inches.
        /// </summary>
        private Area _asIni
        {
            get
            {
                //Default value
                if (Anchor == null) return Area.FromSquareMeters(0);

                // Get value from model
                return Area.FromSquareMeters(Anchor.AsIni);
            }
        }
        public string AsIni
        {
            get
            {
                return _asIni.FromCentimeters2OrInches2(CurrentSystemUnit, "N2", "N3");
            }
        }

        private Area _agIni
        {
            get
            {
                //Default value
                if (Anchor == null) return Area.FromSquareMeters(0);

                // Get value from model
                return Area.FromSquareMeters(Anchor.AgIni);
            }
        }
        public string AgIni
        {
            get
            {
                return _agIni.FromCentimeters2OrInches2(CurrentSystemUnit, "N2", "N3");
            }
        }

        #endregion

        #region Override UndoRedoViewModel

        public override void ResetValues() { }

        public override void SyncWithModel() { }

        /// <summary>
        /// Name is not raised here, so a change of Anchor refreshes its name only when the binding
        /// re-reads it for another reason.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(Fy));
            RaisePropertyChanged(nameof(Fua));
            RaisePropertyChanged(nameof(DIni));
            RaisePropertyChanged(nameof(Tolerance));
            RaisePropertyChanged(nameof(AsIni));
            RaisePropertyChanged(nameof(AgIni));
        }
        #endregion

    }

}
