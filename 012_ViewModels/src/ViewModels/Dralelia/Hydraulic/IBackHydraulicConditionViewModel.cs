namespace ViewModels.ViewModels.Dralelia.Hydraulic
{
    /// <summary>
    /// View model contract implemented by <see cref="BackHydraulicConditionViewModel"/>.
    /// </summary>
    public interface IBackHydraulicConditionViewModel : IHydraulicConditionViewModel
    {
    }
}
