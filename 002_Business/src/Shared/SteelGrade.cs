/*
 * Holds a steel grade. CopyFrom copies the type through its own CopyFrom and builds a new ratio
 * list, so editing the copy's list leaves the source's list unchanged. A null type or null list
 * stays null in the copy.
 */
using System;
using System.Collections.Generic;
using Business.Shared.Interface;

namespace Business.Shared
{
    /// <summary>
    /// A steel grade: name, yield strength, kind and corrosion impediment ratios.
    /// </summary>
    public class SteelGrade : ISteelGrade
    {
        public ISteelGrade CopyFrom()
        {
            return new SteelGrade
            {
                Name = Name,
                Order = Order,
                Fy = Fy,
                Type = Type?.CopyFrom(),
                CorrosionImpedimentRatio = CorrosionImpedimentRatio == null ? null : new List<double>(CorrosionImpedimentRatio)
            };
        }

        /// <summary>
        /// SheetPilePicker.Refresh matches grades by this name to keep the current choice.
        /// </summary>
        public String Name { get; set; }

        public int Order { get; set; }

        /// <summary>
        /// Yield strength. SheetSection.Epsilon is sqrt(235 / Fy), so Fy 355 gives about 0.81.
        /// </summary>
        public Double Fy { get; set; }

        public ISteelGradeType Type { get; set; } = new SteelGradeType();

        public List<double> CorrosionImpedimentRatio { get; set; } = new List<double>();
    }
}
