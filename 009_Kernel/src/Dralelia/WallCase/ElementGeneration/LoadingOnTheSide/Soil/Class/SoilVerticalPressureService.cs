namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil.Class
{
    using System;
    using System.Collections.Generic;
    using Business.Dralelia.Interface;
    using Common.Enums;
    using Common.Extensions;
    using Common.Calculation;
    using Kernel.Dralelia.Shared;
    using Kernel.Dralelia.WallCase.ElementCalculation.Soil;

    /// <summary>
    /// Represents the SoilVerticalPressureService.
    /// </summary>
    public class SoilVerticalPressureService : ISoilVerticalPressureService
    {
        /// <summary>
        /// The side.
        /// </summary>
        private readonly SideType _side;

        /// <summary>
        /// The retained side.
        /// </summary>
        private readonly ISideWallProperties _sideWallProperties;

        /// <summary>
        /// The partialF actors.
        /// </summary>
        private readonly IDraleliaFactors _partialFactors;

        /// <summary>
        /// Initializes a new instance of the <see cref="SoilVerticalPressureService"/> class.
        /// </summary>
        /// <param name="side">
        /// The side.
        /// </param>
        /// <param name="sideWallProperties">
        /// The side wall Properties.
        /// </param>
        /// <param name="partialFactors">
        /// The partial Factors.
        /// </param>
        public SoilVerticalPressureService(SideType side, ISideWallProperties sideWallProperties, IDraleliaFactors partialFactors)
        {
            _side = side;
            _sideWallProperties = sideWallProperties;
            _partialFactors = partialFactors;
        }

        /// <summary>
        /// The get vertical pressure.
        /// </summary>
        /// <param name="horizontalStresses">
        /// The horizontalStresses.
        /// </param>
        /// <param name="soilLayerIndex">
        /// The soil Layer Index.
        /// </param>
        /// <param name="listSoilLayer">
        /// The list Soil Layer.
        /// </param>
        /// <returns>
        /// The <see cref="IPonderable"/>.
        /// </returns>
        public IPonderable GetSoilVerticalPressure(IHorizontalStresses horizontalStresses, int soilLayerIndex, List<ISoilLayer> listSoilLayer)
        {
            var wallFriction = 0.0;
            // A level above the soil (index -1) gives an empty result, with no wall friction.
            if (soilLayerIndex < 0)
            {
                return new Ponderable();
            }

            ISoilLayer soilLayer = listSoilLayer[soilLayerIndex];
            var ponderationType = EnumVariation.Increase;
            switch (_side)
            {
                case SideType.FrontSide:
                    // The active side uses the StaticPassive delta ratio and the retained side
                    // uses StaticActive, each times PhiD; the angle is in degrees and is turned
                    // into radians for Tan.
                    var deltaPhiS = soilLayer.StaticPassive.DeltaPhi * soilLayer.PhiD;
                    wallFriction = horizontalStresses.EffectiveGeostaticStress.CharacteristicValue * Math.Tan(deltaPhiS.ToRadians());
                    // Wall friction on the active side is reduced by its factor and on the
                    // retained side is increased; the factor is taken from the effective
                    // horizontal stress.
                    ponderationType = EnumVariation.Reduce;
                    break;
                case SideType.BackSide:
                    var deltaPhiDst = soilLayer.StaticActive.DeltaPhi * soilLayer.PhiD;
                    wallFriction = horizontalStresses.EffectiveGeostaticStress.CharacteristicValue * Math.Tan(deltaPhiDst.ToRadians());
                    ponderationType = EnumVariation.Increase;
                    break;
            }

            return new Ponderable(wallFriction, horizontalStresses.EffectiveGeostaticStress.PonderationFactor, ponderationType);
        }
    }
}
