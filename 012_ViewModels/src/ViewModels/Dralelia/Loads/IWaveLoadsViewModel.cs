/*
 * Declares the wave loads view model: an activation switch, a few settable text inputs and a
 * larger set of read-only text values.
 */
using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// The interface that describes the wave load behavious.
    /// </summary>
    public interface IWaveLoadsViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        #region Properties

        bool ActivateWaveLoads { get; set; }

        /// <summary>
        /// Among these, only ZSeaBed, H, T and Theta have setters. The rest are get-only, so the
        /// view can display them but never write them.
        /// </summary>
        string ZTop { get; }
        string ZwFront { get; }
        string ZSeaBed { get; set; }
        string H { get; set; }
        string T { get; set; }
        string Theta { get; set; }
        string D { get; }
        string L { get; }
        string Delta0 { get; }
        string Alpha { get; }
        string P1 { get; }
        string P2 { get; }
        string P3 { get; }

        #endregion
    }
}
