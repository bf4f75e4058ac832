/*
 * Specialises the shared load row view model for the current scenario's head wall. It points the
 * inherited wall at the head wall, so the Z limit and the buckling geometry are taken from there.
 * It also adds a corrosion field and a print flag. The bending moment switches source: when the
 * row is editable it reads a manual value from the model, and otherwise it reads the inherited
 * one. The row counts as editable in anchor mode, or when no head-wall load sits at the selected
 * anchor's head-wall level. Update refreshes the inherited bindings first and then corrosion.
 */
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using UnitsNet;
using Unity;
using ViewModels.Messages.Durability;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Shared
{
    public class HeadWallLoadsDataViewModel : LoadsDataViewModel, IHeadWallLoadsDataViewModel
    {
        public HeadWallLoadsDataViewModel(IMessenger messenger, ILoads load)
            : base(load, messenger)
        {


        }

        /// <summary>
        /// The model stores the manual moment in thousands of kilonewtons, so a stored 0.25 reads
        /// as 250 kN and writing 250 kN stores 0.25 again. The setter always writes MEdManual
        /// whatever IsEditable says, while the getter reads MEdManual only when the row is
        /// editable.
        /// </summary>
        protected override Force _mEd
        {
            get
            {
                if (IsEditable)
                {
                    return Force.FromKilonewtons(Model.MEdManual) * 1000;
                }
                else
                {
                    return base._mEd;
                }
            }
            set
            {
                Model.MEdManual = value.Kilonewtons / 1000d;
            }
        }

        private bool _isEccentricToPrint;
        public bool IsEccentricToPrint
        {
            get
            {
                return _isEccentricToPrint;
            }
            set
            {
                if (value == _isEccentricToPrint)
                {
                    return;
                }
                _isEccentricToPrint = value;
                RaisePropertyChanged("IsEccentricToPrint");
            }
        }

        protected Length _corrosion
        {
            get
            {
                return Length.FromMillimeters(Model.Corrosion);
            }
            set
            {
                Model.Corrosion = value.Millimeters;
            }
        }

        public string Corrosion
        {
            get
            {
                CheckFieldInError("Corrosion", _corrosion,
                    x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(),
                    DataValueType.CorrosionTotalLoss, default);
                return _corrosion.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                // Entered in millimetres or mils depending on the current unit system; an entry in
                // error keeps the corrosion as it was (UnitsNet holds no NaN).
                _corrosion = SetProperty(value, _corrosion, Corrosion, "Corrosion", DataValueType.CorrosionTotalLoss,
                    _corrosion,
                     x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN()
                    );
                RaisePropertyChanged("Corrosion");
                // Corrosion edits go out as an anchor-data message to IDurabilityViewModel
                // recipients, unlike the inherited fields, which send the general data-changed
                // message.
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        protected override IWall _wall
        {
            get
            {
                return _scenarioManager.CurrentScenario.HeadWall;
            }
        }

        public override bool IsEditable
        {
            get
            {
                // Load levels are compared with exact equality. With the anchor at ZHeadWall 3.0
                // and a head-wall load at Z 3.0, the row is read-only outside anchor mode, and MEd
                // then shows the inherited model value.
                return Common.Configuration.ConfigurationHandler.DurabilityIsAnchorMode || (_scenarioManager.CurrentScenario.AnchorSelected != null && !_wall.Loads.Any(x => x.Z == _scenarioManager.CurrentScenario.AnchorSelected.ZHeadWall));
            }
        }

        public override bool ShowVed
        {
            get
            {
                // V is shown only for the eccentric anchor calculation method.
                return _scenarioManager.CurrentScenario.AnchorCalculationMethod == Business.Durability.Anchor.AnchorCalculationMethod.Eccentric;
            }
        }

        public override void Update()
        {
            base.Update();
            // Corrosion is raised after the base refresh because the base Update does not know
            // about this field.
            RaisePropertyChanged("Corrosion");
        }
    }
}
