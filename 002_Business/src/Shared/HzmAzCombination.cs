/*
 * Catalogue data of a combined wall. CopyFrom returns a new instance, so editing the copy leaves
 * the source unchanged.
 */
using System;
using Business.Shared.Interface;

namespace Business.Shared
{
    /// <summary>
    /// A combined wall of HZM king piles and AZ infill sheet piles.
    /// </summary>
    public class HzmAzCombination : IHzmAzCombination
    {
        public IHzmAzCombination CopyFrom()
        {
            return new HzmAzCombination
            {
                Name = Name,
                KingPileName = KingPileName,
                Mass = Mass,
                Iy = Iy,
                Wx = Wx,
                BSyst = BSyst
            };
        }

        public String Name { get; set; }

        public String KingPileName { get; set; }

        /// <summary>
        /// SheetPilePicker.GetMassPerUnitLength uses this full Mass wherever the infill reaches.
        /// </summary>
        public Double Mass { get; set; }

        public Double Iy { get; set; }

        public Double Wx { get; set; }

        /// <summary>
        /// GetMassPerUnitLength divides this by 1000. When it is zero or less, no infill mass is
        /// taken off.
        /// </summary>
        public Double BSyst { get; set; }
    }
}
