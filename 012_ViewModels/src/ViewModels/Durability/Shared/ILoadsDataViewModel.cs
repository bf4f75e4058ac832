/*
 * Declares one row of durability loads data: an ILoads model plus several text fields and a print
 * flag.
 */
using Business.Durability.Interface;
using ViewModels.Shared;
using ViewModels.ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Shared
{
    public interface ILoadsDataViewModel : IParentLoadsDataViewModel
    {
        /// <summary>
        /// Model is settable, so the row can be rebound to another ILoads instance.
        /// </summary>
        ILoads Model { get; set; }
        string E { get; set; }
        string NEd { get; set; }
        string MEd { get; set; }
        string VEd { get; set; }
        bool IsToPrint { get; set; }

        string BucklingLength { get; set; }
    }
}
