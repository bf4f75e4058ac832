/*
 * Specializes HydraulicConditionViewModel for the front side of the wall. It overrides the side,
 * the group name and the model container, so the shared hydraulic-condition code edits the
 * hydraulic condition stored in the wall's front-side properties.
 */
using CommonServiceLocator;
using Common.Enums;
using Business.Interfaces;
using Business.Dralelia.Interface;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Hydraulic
{
    public class FrontHydraulicConditionViewModel : HydraulicConditionViewModel, IFrontHydraulicConditionViewModel
    {  
        public FrontHydraulicConditionViewModel()
        {
        }

        /// <summary>
        /// Unity selects this constructor because of the attribute, passing the messenger and data
        /// provider on to the base class.
        /// </summary>
        [InjectionConstructor]
        public FrontHydraulicConditionViewModel(IMessenger messenger, IDataProvider dataProvider)
            : base(messenger, dataProvider)
        {
            _dataProvider = dataProvider;
        }

        protected override SideType _side => SideType.FrontSide;

        public override string GroupName => "FrontHydraulicCondition";

        protected override IHydraulicCondition _modelContainer => _wall.FrontSideProperties.HydraulicCondition;
    }
}
