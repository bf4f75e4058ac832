namespace ViewModels.ViewModels.Durability.EPD
{
    /// <summary>
    /// View model contract implemented by <see cref="EPDHeadWallParametersViewModel"/>.
    /// </summary>
    public interface IEPDHeadWallParametersViewModel : IEPDWallParametersViewModel
    {
    }
}
