namespace ViewModels.ViewModels.Durability.EPD
{
    /// <summary>
    /// View model contract implemented by <see cref="EPDGraphResultSynthesisViewModel"/>.
    /// </summary>
    public interface IEPDGraphResultSynthesisViewModel : IEPDResultSynthesisViewModel
    {
    }
}
