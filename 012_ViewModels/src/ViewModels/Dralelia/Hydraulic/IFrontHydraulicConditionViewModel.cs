namespace ViewModels.ViewModels.Dralelia.Hydraulic
{
    /// <summary>
    /// View model contract implemented by <see cref="FrontHydraulicConditionViewModel"/>.
    /// </summary>
    public interface IFrontHydraulicConditionViewModel : IHydraulicConditionViewModel
    {
    }
}
