/*
 * Describes one level of a result table. Every member is a read-only string except _z, which is a
 * UnitsNet Length.
 */
using System.Collections.Generic;
using Business.Dralelia.Interface;
using ViewModels.Shared;
using UnitsNet;

namespace ViewModels.ViewModels.Dralelia.Results
{
    public interface IDraleliaLevelResultViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        Length _z { get; }
        string Z { get; }
        string E { get; }
        string Rotation { get; }
        string NEd { get; }
        string MEd { get; }
        string VEd { get; }
        string TotalPressure { get; }
        string PassiveEarthPressure { get; }
        string ActiveEarthPressure { get; }
        string LeftWaterPressure { get; }
        string RightWaterPressure { get; }
        string WaveLoad { get; }
        /// <summary>
        /// Has no setter, but as a List it can still be changed item by item by anyone holding it.
        /// </summary>
        List<string> BoussinesLoads { get; }
    }
}
