using System;
using Common.Enums;

namespace Business.Shared.Interface {
    /// <summary>
    /// Defines the geometry of an assymetrical Wall.
    /// </summary>
    public interface IGeometry {
        /// <summary>
        /// Returns an independent copy of the geometry.
        /// </summary>
        IGeometry CopyFrom();
        /// <summary>
        /// Position du haut du rideau
        /// </summary>
        Double ZTopSheetPile { get; set; }
        /// <summary>
        /// Longueur de la parois
        /// </summary>
        Double L { get; set; }
        /// <summary>
        /// Water level in front of the wall and water level behind it.
        /// </summary>
        Double ZWFront { get; set; }
        Double ZWBack { get; set; }
        /// <summary>
        /// Boolean indicating if the check of the buckling should be done.
        /// </summary>
        Boolean CheckBuckling { get; set; }
        /// <summary>
        /// Boolean indicating if the buckling length is defined as a common one or
        /// for each portion.
        /// </summary>
        Boolean IsBucklingCommon { get; set; }
        /// <summary>
        /// Buckling factor, used when buckling is checked.
        /// </summary>
        Double Lambda {get; set;}
        /// <summary>
        /// Share of HZM in a combined HZM and AZ wall.
        /// </summary>
        Double HzmAzRatio { get; set; }
    }
}
