// Part of the stand-in for Kranz.exe (see Program.cs): the input file a<thread>.ikz as
// KranzService.WriteInputFile writes it.
using System.Collections.Generic;
using System.Globalization;

namespace Kranz
{
    public class KranzLayer
    {
        public double Z1, Z2, G, Phi, Da, Db, Ka, C, Kc, Dc;
    }

    public class KranzStripLoad
    {
        public double Zp, Xp, Lp, Q;
        public int IVal;
    }

    public class KranzPoint
    {
        public double Z, Pah1, Pav1;
    }

    public class KranzInput
    {
        public int Icadre;
        public double Kh, Kv, Pas;
        public double Zd, Zc, Xb, Alpha;
        public int ITal;
        public double XTal1, XTal2, HTal, GTal;
        public List<KranzLayer> Layers = new List<KranzLayer>();
        public double Q0;
        public List<KranzStripLoad> StripLoads = new List<KranzStripLoad>();
        public List<KranzPoint> Points = new List<KranzPoint>();

        /// <summary>
        /// Reads the values in the order written: general data, block geometry, embankment, the
        /// layers, the Caquot loads, the Boussinesq loads, the Graux loads and the calculation points.
        /// Each count is followed by that many lines; the values are read as one stream.
        /// </summary>
        public static KranzInput Read(string text)
        {
            var values = text.Split(new[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            var index = 0;
            System.Func<double> next = () => double.Parse(values[index++], NumberStyles.Any, CultureInfo.InvariantCulture);

            var input = new KranzInput();
            input.Icadre = (int)next();
            input.Kh = next();
            input.Kv = next();
            input.Pas = next();
            input.Zd = next();
            input.Zc = next();
            input.Xb = next();
            input.Alpha = next();
            input.ITal = (int)next();
            input.XTal1 = next();
            input.XTal2 = next();
            input.HTal = next();
            input.GTal = next();

            var nc = (int)next();
            for (var i = 0; i < nc; i++)
            {
                input.Layers.Add(new KranzLayer
                {
                    Z1 = next(), Z2 = next(), G = next(), Phi = next(), Da = next(),
                    Db = next(), Ka = next(), C = next(), Kc = next(), Dc = next()
                });
            }

            var nch0 = (int)next();
            for (var i = 0; i < nch0; i++)
            {
                var q0 = next();
                var iVal = (int)next();
                if (iVal == 1)
                {
                    input.Q0 += q0;
                }
            }

            // Boussinesq loads, then Graux loads: both are strips of pressure Q from Xp over Lp.
            for (var block = 0; block < 2; block++)
            {
                var n = (int)next();
                for (var i = 0; i < n; i++)
                {
                    input.StripLoads.Add(new KranzStripLoad { Zp = next(), Xp = next(), Lp = next(), Q = next(), IVal = (int)next() });
                }
            }

            var ni = (int)next();
            for (var i = 0; i < ni; i++)
            {
                input.Points.Add(new KranzPoint { Z = next(), Pah1 = next(), Pav1 = next() });
            }

            return input;
        }
    }
}
