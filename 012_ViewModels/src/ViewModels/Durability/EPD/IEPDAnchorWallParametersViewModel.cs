namespace ViewModels.ViewModels.Durability.EPD
{
    /// <summary>
    /// View model contract implemented by <see cref="EPDAnchorWallParametersViewModel"/>.
    /// </summary>
    public interface IEPDAnchorWallParametersViewModel : IEPDWallParametersViewModel
    {
    }
}
