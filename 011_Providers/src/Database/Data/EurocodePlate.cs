/*
 * Plate read from the database that records the name of its fixation, built with the base flag set
 * to true.
 */
using Business.Durability.Anchor;

namespace Providers.Database.Data
{
    internal class EurocodePlate : Plate, IPlate
    {
        #region Properties

        public string FixationName { get; set; }

        #endregion

        #region Constructors

        public EurocodePlate()
            : base(true)
        {
        }

        #endregion
    }
}
