/*
 * Soil made of a natural ground level and a list of layers, also reachable through the
 * IModelContainer<ISoilLayer> methods. FillSoils takes an ISelnozaAbsiProvider, whose FillSoil
 * works on one soil layer at a time, together with the scenario and the wall.
 */
using System.Collections.Generic;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared.Interface;

namespace Business.Dralelia.Interface
{
    public interface ISoil : IModelContainer<ISoilLayer>
    {
        ISoil CopyFrom();

        /// <summary>
        /// Natural ground level.
        /// GroundLevel.Type = Undeformed or UserDeformed
        /// </summary>
        INaturalGroundLevel GroundLevel { get; set; }

        List<ISoilLayer> SoilLayers { get; set; }        

        void FillSoils(ISelnozaAbsiProvider provider, IDraleliaScenario scenario, IWall wall);

        int GetRealFirstLayerIndex();
    }
}
