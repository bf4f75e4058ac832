/*
 * Splits a wall load of size F at angle Alpha, passed through ToRadians, into Fx = F cos and Fy =
 * F sin, worked out on each read. F = 10 at Alpha = 30 gives Fx ≈ 8.66 and Fy = 5.
 */
using Common.Extensions;

using System;
using Business.Dralelia.Interface;

namespace Business.Dralelia
{
    public class LinearLoads : WallLoads, ILinearLoads
    {
        public double F { get; set; }

        public double Fx
        {
            get
            {
                return F * Math.Cos(Alpha.ToRadians());
            }
        }

        public double Fy
        {
            get
            {
                return F * Math.Sin(Alpha.ToRadians());
            }
        }

        /// <summary>
        /// Hides the base CopyFrom with new, so a call through a WallLoads reference runs the base
        /// version instead.
        /// </summary>
        public new ILinearLoads CopyFrom()
        {
            var load = new LinearLoads();
            CopyInto(load);
            load.F = F;
            return load;
        }
    }

}
