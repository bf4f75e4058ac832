using System;

namespace Business.Shared.Interface
{
    public interface IHzmAzCombination
    {
        /// <summary>
        /// Returns an independent copy of the combination.
        /// </summary>
        IHzmAzCombination CopyFrom();

        String Name { get; set; }     // Name of the combination
        String KingPileName { get; set; }     // Name of the king pile
        Double Mass { get; set; }     // Mass of the combined HzM and AZ [kg/m²]
        Double Iy { get; set; }       // Moment of Inertia of the combination [cm4/ml]
        Double Wx { get; set; }       // part de la caractéristique [cm3/ml]
        Double BSyst { get; set; }    // basic width of the combination HzM and AZ
    }
}
