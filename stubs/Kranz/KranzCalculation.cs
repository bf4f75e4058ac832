// Part of the stand-in for Kranz.exe (see Program.cs): the Kranz equilibrium of the soil block
// behind the wall, bounded by the wall from the ground down to the foot point D (0, Zd), the deep
// slip line from D to the anchorage point C (Xb, Zc), and the vertical through C up to the ground.
// x runs from the wall towards the back, z upwards; forces are per metre run of wall.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Kranz
{
    public class KranzResult
    {
        public double NBlocs, Zd, Xc, Ztop, Zc, Alpha, Wtot, P1h, P1V, P2h, P2V, Rh, Rv, Tdsbk;

        /// <summary>
        /// The 14 values in the order KranzService.ReadFile reads them.
        /// </summary>
        public string[] ToLines()
        {
            return new[] { NBlocs, Zd, Xc, Ztop, Zc, Alpha, Wtot, P1h, P1V, P2h, P2V, Rh, Rv, Tdsbk }
                .Select(v => v.ToString("R", CultureInfo.InvariantCulture)).ToArray();
        }
    }

    public static class KranzCalculation
    {
        /// <summary>
        /// The slip line is cut into blocks where it crosses a layer boundary; neighbouring blocks
        /// push on each other horizontally. Each block carries its weight (with the seismic
        /// coefficients Kh towards the wall and Kv downwards) and the surcharges over it, and the
        /// reaction on its piece of slip line, inclined by the layer's friction angle to the normal
        /// and with the layer's cohesion along the line. The first block takes the earth pressure of
        /// the wall (P1, from the calculation points), the last one the active earth pressure on the
        /// vertical through C (P2) and the anchor force, pulling towards the wall along the anchor
        /// inclination Alpha. The anchor force that holds the blocks in limit equilibrium is Tdsbk.
        /// </summary>
        public static KranzResult Compute(KranzInput input)
        {
            var result = new KranzResult { Zd = input.Zd, Zc = input.Zc, Xc = input.Xb };
            var xb = input.Xb;
            var theta = Math.Atan2(input.Zc - input.Zd, xb);
            var tx = Math.Cos(theta);
            var tz = Math.Sin(theta);
            var zGround = input.Layers[0].Z1 - (input.ITal == 1 ? input.HTal : 0);
            result.Ztop = Surface(input, zGround, xb);
            result.Alpha = theta * 180 / Math.PI;

            // Block limits: the wall, every crossing of a layer boundary by the slip line, C.
            var limits = new List<double> { 0, xb };
            if (input.Zc != input.Zd)
            {
                foreach (var level in input.Layers.SelectMany(l => new[] { l.Z1, l.Z2 }))
                {
                    var x = xb * (level - input.Zd) / (input.Zc - input.Zd);
                    if (x > 1e-9 && x < xb - 1e-9)
                    {
                        limits.Add(x);
                    }
                }
            }
            limits = limits.Distinct().OrderBy(x => x).ToList();
            result.NBlocs = limits.Count - 1;

            // Earth pressure of the wall on the block, from the calculation points down to D.
            var points = input.Points.OrderByDescending(p => p.Z).ToList();
            for (var k = 0; k + 1 < points.Count; k++)
            {
                var force = (points[k].Pah1 + points[k + 1].Pah1) / 2 * (points[k].Z - points[k + 1].Z);
                result.P1h += force;
                result.P1V += force * Math.Tan(ToRadians(LayerAt(input, (points[k].Z + points[k + 1].Z) / 2).Da));
            }

            ActivePressureOnVertical(input, zGround, result);

            var inX = result.P1h;
            var inZ = result.P1V;
            for (var i = 0; i + 1 < limits.Count; i++)
            {
                var xa = limits[i];
                var xe = limits[i + 1];
                var layer = LayerAt(input, SlipLevel(input, (xa + xe) / 2));
                var weight = BlockWeight(input, zGround, xa, xe);
                var surcharge = input.Q0 * (xe - xa) +
                                input.StripLoads.Sum(s => s.Q * Math.Max(0, Math.Min(xe, s.Xp + s.Lp) - Math.Max(xa, s.Xp)));
                result.Wtot += weight + surcharge;
                var extX = -input.Kh * weight;
                var extZ = -(1 + input.Kv) * weight - surcharge;

                var phi = ToRadians(layer.Phi);
                var qx = Math.Sin(phi - theta);
                var qz = Math.Cos(phi - theta);
                var cohesion = layer.C * (xe - xa) / Math.Cos(theta);

                double reaction;
                if (i + 2 < limits.Count)
                {
                    // Vertical balance gives the reaction, horizontal balance the push on the next block.
                    reaction = -(extZ + inZ + cohesion * tz) / qz;
                    inX = extX + inX + reaction * qx + cohesion * tx;
                    inZ = 0;
                }
                else
                {
                    // Last block: anchor force T along (-cos a, sin a) and reaction R along (qx, qz).
                    var alpha = ToRadians(input.Alpha);
                    var bx = -(extX + inX - result.P2h + cohesion * tx);
                    var bz = -(extZ + inZ - result.P2V + cohesion * tz);
                    var det = -Math.Cos(alpha) * qz - qx * Math.Sin(alpha);
                    result.Tdsbk = (bx * qz - qx * bz) / det;
                    reaction = (-Math.Cos(alpha) * bz - Math.Sin(alpha) * bx) / det;
                }

                result.Rh += reaction * qx + cohesion * tx;
                result.Rv += reaction * qz + cohesion * tz;
            }

            return result;
        }

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }

        private static double SlipLevel(KranzInput input, double x)
        {
            return input.Zd + (input.Zc - input.Zd) * x / input.Xb;
        }

        /// <summary>
        /// Ground level at distance x: the natural ground, raised by the embankment, which climbs
        /// HTal from XTal1 to XTal2.
        /// </summary>
        private static double Surface(KranzInput input, double zGround, double x)
        {
            if (input.ITal != 1)
            {
                return zGround;
            }
            if (x <= input.XTal1)
            {
                return zGround;
            }
            if (x >= input.XTal2)
            {
                return zGround + input.HTal;
            }
            return zGround + input.HTal * (x - input.XTal1) / (input.XTal2 - input.XTal1);
        }

        private static KranzLayer LayerAt(KranzInput input, double z)
        {
            foreach (var layer in input.Layers)
            {
                if (z <= layer.Z1 && z >= layer.Z2)
                {
                    return layer;
                }
            }
            return z > input.Layers[0].Z1 ? input.Layers[0] : input.Layers[input.Layers.Count - 1];
        }

        /// <summary>
        /// Weight of the soil between the levels zb and zt, layer by layer.
        /// </summary>
        private static double SoilWeight(KranzInput input, double zb, double zt)
        {
            return input.Layers.Sum(l => l.G * Math.Max(0, Math.Min(zt, l.Z1) - Math.Max(zb, l.Z2)));
        }

        /// <summary>
        /// Weight of the soil over the slip line between xa and xe: the layers up to the natural
        /// ground and the embankment (unit weight GTal) above it. It is linear in x between the
        /// block limits and the embankment corners, so the trapezoidal rule over those is exact.
        /// </summary>
        private static double BlockWeight(KranzInput input, double zGround, double xa, double xe)
        {
            var xs = new List<double> { xa, xe };
            if (input.ITal == 1)
            {
                xs.AddRange(new[] { input.XTal1, input.XTal2 }.Where(x => x > xa && x < xe));
            }
            xs = xs.Distinct().OrderBy(x => x).ToList();
            Func<double, double> column = x => SoilWeight(input, SlipLevel(input, x), zGround) +
                                               input.GTal * (Surface(input, zGround, x) - zGround);
            var weight = 0.0;
            for (var k = 0; k + 1 < xs.Count; k++)
            {
                weight += (column(xs[k]) + column(xs[k + 1])) / 2 * (xs[k + 1] - xs[k]);
            }
            return weight;
        }

        /// <summary>
        /// Active earth pressure Ka * vertical stress - Kc * c (not below zero) on the vertical
        /// through C, from the ground down to C, with the Caquot surcharge on the ground.
        /// </summary>
        private static void ActivePressureOnVertical(KranzInput input, double zGround, KranzResult result)
        {
            var top = result.Ztop;
            var levels = new List<double> { top, input.Zc, zGround };
            levels.AddRange(input.Layers.SelectMany(l => new[] { l.Z1, l.Z2 }));
            levels = levels.Where(z => z <= top && z >= input.Zc).Distinct().OrderByDescending(z => z).ToList();
            Func<double, double> verticalStress = z => input.Q0 + (z >= zGround
                ? input.GTal * (top - z)
                : input.GTal * (top - zGround) + SoilWeight(input, z, zGround));
            for (var k = 0; k + 1 < levels.Count; k++)
            {
                var z1 = levels[k];
                var z2 = levels[k + 1];
                var layer = LayerAt(input, (z1 + z2) / 2);
                var p1 = layer.Ka * verticalStress(z1) - layer.Kc * layer.C;
                var p2 = layer.Ka * verticalStress(z2) - layer.Kc * layer.C;
                double force;
                if (p1 >= 0 && p2 >= 0)
                {
                    force = (p1 + p2) / 2 * (z1 - z2);
                }
                else if (p1 <= 0 && p2 <= 0)
                {
                    force = 0;
                }
                else
                {
                    // Only the part with compression counts.
                    var positive = Math.Max(p1, p2);
                    force = positive / 2 * (z1 - z2) * positive / Math.Abs(p1 - p2);
                }
                result.P2h += force;
                result.P2V += force * Math.Tan(ToRadians(layer.Db));
            }
        }
    }
}
