/*
 * Describes a wall load given by two inclined intensities, Q1 and Q2, and a second level, Z2. Each
 * intensity's setter splits the value at once into horizontal and vertical parts using Alpha,
 * converted with ToRadians, and caches both parts. The component getters therefore only read
 * stored fields.
 */
using System;
using Business.Dralelia.Interface;
using Common.Extensions;
using Common.Enums;
using Common.Language;
using Business.Shared.Validation;

namespace Business.Dralelia
{
    public class DistributedLoads : WallLoads, IDistributedLoads
    {
        /// <summary>
        /// Q1 and Q2 are assigned through their setters, so the copy computes its components from
        /// whatever Alpha it holds after CopyInto.
        /// </summary>
        public IDistributedLoads CopyFrom()
        {
            var distributedLoads = new DistributedLoads();
            CopyInto(distributedLoads);
            distributedLoads.Q1 = Q1;
            distributedLoads.Z2 = Z2;
            distributedLoads.Q2 = Q2;
            return distributedLoads;
        }

        private double _q1Inclined;
        private double _q1Horizontal;
        private double _q1Vertical;

        private double _q2Inclined;
        private double _q2Horizontal;
        private double _q2Vertical;

        public double Q1
        {
            get { return _q1Inclined; }
            // For Q1 = 10 and Alpha = 30, this stores 10·cos30° ≈ 8.66 as the horizontal part and
            // 10·sin30° = 5 as the vertical part.
            set { 
                _q1Inclined = value; 
                _q1Horizontal = CalculateHorizontalComponentFromForceInclined(_q1Inclined);
                _q1Vertical = CalculateVerticalComponentFromForceInclined(_q1Inclined);
            }
        }

        public double Z2 { get; set; }

        public double Q2
        {
            get { return _q2Inclined; }
            set { 
                _q2Inclined = value;
                _q2Horizontal = CalculateHorizontalComponentFromForceInclined(_q2Inclined);
                _q2Vertical = CalculateVerticalComponentFromForceInclined(_q2Inclined);
            }
        }
        public double Q1Horizontal { get { return _q1Horizontal; } }

        public double Q2Horizontal { get { return _q2Horizontal; } }

        public double Q1Vertical { get { return _q1Vertical; } }

        public double Q2Vertical { get { return _q2Vertical; } }

        /// <summary>
        /// Alpha = 0 keeps the whole value horizontal. Alpha = 90 leaves about 6e-17 of it here
        /// rather than exactly zero, because the cosine is computed in floating point.
        /// </summary>
        private double CalculateHorizontalComponentFromForceInclined(double qInclined)
        {
            // Xh = cosα.Xi
            return qInclined * Math.Cos(Alpha.ToRadians());
        }

        private double CalculateVerticalComponentFromForceInclined(double qInclined)
        {
            // Xv = sinα.Xi
            return qInclined * Math.Sin(Alpha.ToRadians());
        }
    }
}
