using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Kernel.Dralelia.EurocodeMethod.Kranz;
using Kernel.Dralelia.EurocodeMethod.Kranz.Class;
using Xunit;

namespace FENLEREN.Tests.Parts.Kernel
{
    public class KranzServiceTests
    {
        /// <summary>
        /// One dry sand layer (gamma 18, phi 30, Ka 1/3, no cohesion), ground at 0, wall foot point
        /// D at -6, anchorage point C at -3, 6 m behind the wall, horizontal anchor, no surcharge.
        /// Block weight W = 18 * 6 * (6 + 3) / 2 = 486; earth pressure on the wall (points 0 and
        /// 36 kPa at -6) P1 = 108; on the vertical through C, P2 = 18 * 3^2 / 3 / 2 = 27;
        /// slip line angle theta = atan(3 / 6) = 26.565 deg. Kranz:
        /// Tdsbk = P1 - P2 + W * tan(phi - theta) = 81 + 486 * tan(3.435 deg) = 110.17 kN/m.
        /// </summary>
        [Fact]
        public void KranzReplacement_GivesHandWorkedAnchorForce()
        {
            var result = new KranzService().GetKranzResults(Input(6));

            Assert.Equal(1, result.NBlocs);
            Assert.Equal(486, result.Wtot, 6);
            Assert.Equal(108, result.P1h, 6);
            Assert.Equal(27, result.P2h, 6);
            Assert.Equal(110.17, result.Tdsbk, 2);
        }

        /// <summary>
        /// Calculations on several threads at once, two for each of the nine Kranz folders: each
        /// reads the result of its own input (Xc is the input's Xb).
        /// </summary>
        [Fact]
        public void KranzRunsOnSeveralThreads_EachReadsItsOwnResult()
        {
            var xb = Enumerable.Range(0, 18).Select(i => 4 + i * 0.25).ToArray();
            var services = xb.Select(x => new KranzService()).ToArray();
            var start = new Barrier(xb.Length);

            var runs = xb.Select((x, i) => Task.Factory.StartNew(() => { start.SignalAndWait(); return services[i].GetKranzResults(Input(x)); }, TaskCreationOptions.LongRunning)).ToArray();

            Assert.Equal(xb, runs.Select(r => r.Result.Xc));
        }

        private static KranzInputParameters Input(double xb)
        {
            return new KranzInputParameters
            {
                Icadre = 1, Kh = 0, Kv = 0, Pas = 0.1,
                Zd = -6, Zc = -3, Xb = xb, Alpha = 0,
                ITal = 0, XTal1 = 1, Xtal2 = 2, HTal = 0, GTal = 1,
                Nc = 1,
                SoilLayersItems = new List<IKranzSoilLayer>
                {
                    new KranzSoilLayer { Z1 = 0, Z2 = -1000, G = 18, Phi = 30, Ka = 1.0 / 3 }
                },
                Nch0 = 1,
                CaquotLoadsItems = new List<IKranzCaquotLoads> { new KranzCaquotLoads { Q0 = 0, IVal = 0 } },
                BoussinesqLoadsItems = new List<IKranzBoussinesqLoad>(),
                GrauxLoadsItems = new List<IKranzGrauxLoad>(),
                Ni = 2,
                CalculationPointsItems = new List<IKranzCalculationPoint>
                {
                    new KranzCalculationPoint { Z = 0, Pah1 = 0, Pav1 = 0 },
                    new KranzCalculationPoint { Z = -6, Pah1 = 36, Pav1 = 108 }
                }
            };
        }
    }
}
