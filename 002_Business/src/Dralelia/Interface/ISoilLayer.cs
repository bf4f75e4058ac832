/*
 * Declares one soil layer: name and colour, a top level ZTop, three gamma values, resistance
 * angles and coefficients, seismic settings, a drained flag and six earth pressure parameter sets.
 * GetGamma takes both a level and a water level, so callers must supply the water level for each
 * point they ask about.
 */
using System;
using Common.Enums;

namespace Business.Dralelia.Interface {
    /// <summary>
    /// Represents a layer of the soil definition.
    /// </summary>
    public interface ISoilLayer :Interfaces.IHasNumber {
        /// <summary>
        /// Returns an ISoilLayer, so a layer can be copied through the interface without knowing
        /// its concrete type.
        /// </summary>
        ISoilLayer CopyFrom();

        #region Definition of the level of the boundary between two layers
        String Name { get; set; }
        System.Windows.Media.Color Color { get; set; }
        Double ZTop { get; set; }
        #endregion

        #region Gammas
        Double Gamma { get; set; }
        Double GammaDry { get; set; }
        Double GammaPrime { get; set; }
        /// <summary>
        /// Unlike the three gamma properties, this value depends on two inputs: the level asked for
        /// and the water level.
        /// </summary>
        Double GetGamma(Double level, Double waterLevel);
        #endregion

        #region Resistance characteristics
        Double PhiD { get; set; }
        #region Loading angle
        Double ThetaLeftDown { get; set; }
        Double ThetaLeftUp { get; set; }
        Double ThetaRightDown { get; set; }
        Double ThetaRightUp { get; set; }
        Double ThetaMax { get; set; }
        #endregion
        #region Wall Friction Angle
        Double PhiK { get; set; }
        #endregion
        Double CK { get; set; }
        Double CD { get; set; }
        #endregion

        #region Seismic behaviour
        SeismicBehaviorType SeismicBehaviour { get; set; }
        Double HRefTop { get; set; }
        Double HRefBottom { get; set; }
        #endregion

        Boolean Drained { get; set; }

        #region Earth pressure coefficients
        /// <summary>
        /// Static active and passive each come in a plain and a Design variant, while the seismic
        /// sets have just one.
        /// </summary>
        IEarthPressureParameters StaticActive { get; set; }
        IEarthPressureParameters StaticActiveDesign { get; set; }
        IEarthPressureParameters SeismicActive { get; set; }
        IEarthPressureParameters StaticPassive { get; set; }
        IEarthPressureParameters StaticPassiveDesign { get; set; }
        IEarthPressureParameters SeismicPassive { get; set; }
        #endregion

        /// <summary>
        /// GetKac and GetKpc take the angle phi as an argument and do not read PhiD or PhiK.
        /// </summary>
        Double GetKac(Double phi);
        Double GetKpc(Double phi);
    }
}
