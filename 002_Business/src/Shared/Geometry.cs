/*
 * Holds a wall's levels, length and buckling settings as plain settable values. CopyFrom builds a
 * new instance with all eight values copied, so changing the copy leaves the source unchanged.
 */
using System;
using Business.Shared.Interface;

namespace Business.Shared
{
    /// <summary>
    /// Top level, length, water levels and buckling settings of a wall.
    /// </summary>
    public class Geometry : IGeometry
    {
        /// <summary>
        /// A property added to this class must be added here too, or copies lose it.
        /// </summary>
        public IGeometry CopyFrom()
        {
            return new Geometry
            {
                ZTopSheetPile = ZTopSheetPile,
                L = L,
                ZWFront = ZWFront,
                ZWBack = ZWBack,
                CheckBuckling = CheckBuckling,
                IsBucklingCommon = IsBucklingCommon,
                Lambda = Lambda,
                HzmAzRatio = HzmAzRatio
            };
        }

        public Double ZTopSheetPile { get; set; }

        public Double L { get; set; }

        public Double ZWFront { get; set; }

        public Double ZWBack { get; set; }

        public Boolean CheckBuckling { get; set; }

        public Boolean IsBucklingCommon { get; set; }

        public Double Lambda { get; set; }

        /// <summary>
        /// Range-checked only when the picker holds an HZM combination.
        /// </summary>
        public Double HzmAzRatio { get; set; }
    }
}
