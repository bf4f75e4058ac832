/*
 * Specializes HydraulicConditionViewModel for the back side of the wall. It overrides the side,
 * the group name and the model container. The container is the hydraulic condition held in the
 * wall's back-side properties.
 */
using CommonServiceLocator;
using Business.Interfaces;
using Common.Enums;
using Business.Dralelia.Interface;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Hydraulic
{
    public class BackHydraulicConditionViewModel : HydraulicConditionViewModel, IBackHydraulicConditionViewModel
    {
        public BackHydraulicConditionViewModel()
        {
        }

        /// <summary>
        /// Unity builds the view model through this constructor because of the attribute. The
        /// parameterless one above leaves messenger and data provider unset.
        /// </summary>
        [InjectionConstructor]
        public BackHydraulicConditionViewModel(IMessenger messenger, IDataProvider dataProvider)
            : base(messenger, dataProvider)
        {
        }

        protected override SideType _side => SideType.BackSide;

        public override string GroupName => "BackHydraulicCondition";

        protected override IHydraulicCondition _modelContainer => _wall.BackSideProperties.HydraulicCondition;
    }
}
