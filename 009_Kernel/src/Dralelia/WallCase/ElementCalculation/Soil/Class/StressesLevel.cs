/*
 * Holds the vertical and horizontal stresses and the vertical and water pressures at one level Z.
 * CopyFrom rebuilds each part through its copy constructor. HorizontalStresses recomputes
 * EffectiveStress from the copied geostatic stress instead of keeping a value assigned through its
 * setter, and VerticalStresses shares its ExternalLinearLoad object with the source.
 */
using Kernel.Dralelia.Shared;

namespace Kernel.Dralelia.WallCase.ElementCalculation.Soil.Class
{
    public class StressesLevel : IStressesLevel
    {
        public StressesLevel(double level, IVerticalStresses verticalStresses, IHorizontalStresses horizontalStresses, IPonderable verticalPressure, IPonderable waterPressure)
        {
            Level = level;
            VerticalStresses = verticalStresses;
            HorizontalStresses = horizontalStresses;
            VerticalPressure = verticalPressure;
            WaterPressure = waterPressure;
        }

        /// <summary>
        /// Z
        /// </summary>
        public double Level { get; }

        /// <summary>
        /// Zv
        /// </summary>
        public IVerticalStresses VerticalStresses { get; }

        /// <summary>
        /// Zh
        /// </summary>
        public IHorizontalStresses HorizontalStresses { get; }

        /// <summary>
        /// Pv
        /// </summary>
        public IPonderable VerticalPressure { get; set; }

        /// <summary>
        /// Pw
        /// </summary>
        public IPonderable WaterPressure { get; }


        /// <summary>
        /// Each pressure copy comes back as a Ponderable, whatever type the source implemented.
        /// </summary>
        public IStressesLevel CopyFrom()
        {
            var vs = new VerticalStresses(VerticalStresses);
            var hs = new HorizontalStresses(HorizontalStresses);
            var vp = new Ponderable(VerticalPressure);
            var wp = new Ponderable(WaterPressure);

            return new StressesLevel(Level, vs, hs, vp, wp);
        }
    }
}
