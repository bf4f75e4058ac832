/*
 * Declares the Eurocode swivel result view model over an IDurabilityScenario. Its kernel
 * IEurocodeSwivelCheck Result is settable, unlike the plate view model's get-only Result. Bsp and
 * Hsp are paired with max limits, Dsg and Tsg with min limits. Frdl1, Frdl2 and Floc each have
 * their own Valid flag.
 */
using Business.Durability.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SwivelPlateChecks.Interfaces;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public interface IEurocodeSwivelResultViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        IEurocodeSwivelCheck Result { get; set;  }

        string Bsp { get; }
        string BspMax { get; }
        bool BspValid { get; }

        string Hsp { get; }
        string HspMax { get; }
        bool HspValid { get; }

        string Dsg { get; }
        string DsgMin { get; }
        bool DsgValid { get; }

        string Tsg { get; }
        string TsgMin { get; }
        bool TsgValid { get; }

        string Fed { get; }
        
        string Frdl1 { get;  }
        bool Frdl1Valid { get;  }

        string Frdl2 { get; }
        bool Frdl2Valid { get; }

        string Floc { get; }
        bool FlocValid { get; }

        bool Valid { get; }
    }
}
