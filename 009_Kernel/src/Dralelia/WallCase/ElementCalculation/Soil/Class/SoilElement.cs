/*
 * Bundles a soil layer with the stresses at its top and bottom levels. The first constructor keeps
 * the given references. The copy constructor and CopyFrom build a new element from each member's
 * CopyFrom, so the result gets its own stress level objects.
 */
using Business.Dralelia.Interface;

namespace Kernel.Dralelia.WallCase.ElementCalculation.Soil.Class
{
    public class SoilElement : ISoilElement
    {
        public SoilElement(ISoilLayer soilLayer, IStressesLevel topStressesLevel, IStressesLevel bottomStressesLevel)
        {
            SoilLayer = soilLayer;
            TopStressesLevel = topStressesLevel;
            BottomStressesLevel = bottomStressesLevel;
        }

        public SoilElement(ISoilElement soilElement)
        {
            SoilLayer = soilElement.SoilLayer.CopyFrom();
            TopStressesLevel = soilElement.TopStressesLevel.CopyFrom();
            BottomStressesLevel = soilElement.BottomStressesLevel.CopyFrom();
        }

        public ISoilLayer SoilLayer { get; set; }

        public IStressesLevel TopStressesLevel { get; set; }

        public IStressesLevel BottomStressesLevel { get; set; }

        /// <summary>
        /// Same result as the copy constructor, returned through the interface.
        /// </summary>
        public ISoilElement CopyFrom()
        {
            var layer = SoilLayer.CopyFrom();
            var topStressLevel = TopStressesLevel.CopyFrom();
            var bottomStressLevel = BottomStressesLevel.CopyFrom();

            return new SoilElement(layer, topStressLevel, bottomStressLevel);
        }
    }
}
