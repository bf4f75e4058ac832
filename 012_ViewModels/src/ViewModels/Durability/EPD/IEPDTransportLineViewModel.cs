/*
 * Declares a transport line that extends IViewModelBase only. It has a settable Id, a
 * string-to-string Languages dictionary and a get-only Translation.
 */
using System.Collections.Generic;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public interface IEPDTransportLineViewModel : IViewModelBase
    {
        int Id { get; set; }
        string Translation { get; }
        IDictionary<string, string> Languages { get; set; }
    }
}
