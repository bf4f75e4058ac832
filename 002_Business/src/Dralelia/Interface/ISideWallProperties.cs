/*
 * Groups a hydraulic condition, a single Caquot load, a list of Boussinesq loads, a soil and a
 * Westergaard flag.
 */
using System.Collections.Generic;

namespace Business.Dralelia.Interface
{
    public interface ISideWallProperties
    {
        ISideWallProperties CopyFrom();

        IHydraulicCondition HydraulicCondition { get; set; }

        ICaquotSoilLoads CaquotLoads { get; set; }

        List<IBoussinesqLoads> BoussinesqLoads { get; set; }

        ISoil Soil { get; set; }

        bool IsWestergaardActive { get; set; }
    }
}
