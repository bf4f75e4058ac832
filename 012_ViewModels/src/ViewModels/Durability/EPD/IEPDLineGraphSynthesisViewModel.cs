namespace ViewModels.ViewModels.Durability.EPD
{
    /// <summary>
    /// View model contract implemented by <see cref="EPDLineGraphSynthesisViewModel"/>.
    /// </summary>
    public interface IEPDLineGraphSynthesisViewModel : IEPDLineSynthesisViewModel
    {
    }
}
