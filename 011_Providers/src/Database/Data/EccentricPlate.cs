/*
 * Plate read from the database that stores two D values, one with and one without swivel.
 */
using Business.Durability.Anchor;

namespace Providers.Database.Data
{
    internal class EccentricPlate : Plate, IPlate
    {
        public double DWithSwivel { get; set; }
        public double DWithoutSwivel { get; set; }

        public EccentricPlate()
            : base(true)
        {
        }
    }
}
