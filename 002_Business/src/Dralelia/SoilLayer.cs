/*
 * Describes one soil layer: number, name and color, top level, unit weights, friction angle and
 * cohesion as characteristic and design values, theta angles, seismic behaviour and six sets of
 * earth pressure parameters. CopyFrom fills a new layer field by field and copies each parameter
 * set through its own CopyFrom. The static Check methods decide from scenario, side and seismic
 * flag which pressure cases apply. GetKac and GetKpc compute active and passive cohesion
 * coefficients from a friction angle in degrees and the DeltaPhi ratio held in StaticActive or
 * StaticPassive.
 */
using System;
using System.Windows.Media;
using Common.Enums;
using Business.Dralelia.Interface;
using Business.Interfaces;
using Common.Extensions;

namespace Business.Dralelia
{
    public class SoilLayer : ISoilLayer, IHasNumber
    {
        public ISoilLayer CopyFrom()
        {
            var layer = new SoilLayer();
            layer.Number = Number;
            layer.Name = Name;
            layer.Color = new Color
            {
                A = Color.A,
                R = Color.R,
                G = Color.G,
                B = Color.B
            };
            layer.ZTop = ZTop;
            layer.Gamma = Gamma;
            layer.GammaDry = GammaDry;
            layer.GammaDry = GammaDry;
            layer.GammaPrime = GammaPrime;
            layer.CK = CK;
            layer.CD = CD;
            layer.SeismicBehaviour = SeismicBehaviour;
            layer.HRefTop = HRefTop;
            layer.HRefBottom = HRefBottom;
            layer.Drained = Drained;
            layer.PhiD = PhiD;
            layer.PhiK = PhiK;
            layer.ThetaLeftDown = ThetaLeftDown;
            layer.ThetaLeftUp = ThetaLeftUp;
            layer.ThetaRightDown = ThetaRightDown;
            layer.ThetaRightUp = ThetaRightUp;
            layer.ThetaMax = ThetaMax;

            layer.StaticActive = StaticActive.CopyFrom();
            layer.StaticActiveDesign = StaticActiveDesign.CopyFrom();
            layer.SeismicActive = SeismicActive.CopyFrom();
            layer.StaticPassive = StaticPassive.CopyFrom();
            layer.StaticPassiveDesign = StaticPassiveDesign.CopyFrom();
            layer.SeismicPassive = SeismicPassive.CopyFrom();
            return layer;
        }

        /// <summary>Layer number</summary>
        public int Number { get; set; }

        /// <summary>Layer color</summary>
        public Color Color { get; set; }

        /// <summary>Name</summary>
        public string Name { get; set; }

        /// <summary>Top layer</summary>
        public double ZTop { get; set; }

        /// <summary>Gamma</summary>
        public double Gamma { get; set; }

        /// <summary>Gamma dry</summary>
        public double GammaDry { get; set; }

        /// <summary>Gamma prime</summary>
        public double GammaPrime { get; set; }

        /// <summary>
        /// A level at or above the water level uses Gamma, and a level below it uses GammaPrime.
        /// For example, with water at 2, level 3 gives Gamma and level 1 gives GammaPrime. GammaDry
        /// is not read here.
        /// </summary>
        public double GetGamma(double level, double waterLevel)
        {
            return level >= waterLevel ? Gamma : GammaPrime;
        }

        /// <summary>Phi design value</summary>
        public double PhiD { get; set; }

        /// <summary>Theta left down (deg)</summary>
        public double ThetaLeftDown { get; set; }

        /// <summary>Theta left up (deg)</summary>
        public double ThetaLeftUp { get; set; }

        /// <summary>Theta right down (deg)</summary>
        public double ThetaRightDown { get; set; }

        /// <summary>Theta right up (deg)</summary>
        public double ThetaRightUp { get; set; }

        /// <summary>Theta angle max (deg)</summary>
        public double ThetaMax { get; set; }


        /// <summary>Phi characteric value</summary>
        public double PhiK { get; set; }

        /// <summary>Cohesion characteristic value</summary>
        public double CK { get; set; }

        /// <summary>Cohesion design value</summary>
        public double CD { get; set; }

        public double HRefTop { get; set; }

        public double HRefBottom { get; set; }


        /// <summary>Drainage condition</summary>
        public bool Drained { get; set; }

        public static bool CheckStaticActive(IDraleliaScenario scenario, SideType side)
        {
            // The back side always takes static active pressure; the front side takes it only in a
            // HeadWallAndAnchorWall scenario calculated by Eurocode7.
            return (side == SideType.BackSide) || (scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall && scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7);
        }

        /// <summary>
        /// Unlike CheckStaticActive, this is true only for the front side of a
        /// HeadWallAndAnchorWall scenario calculated by Eurocode7, so it is false for the back
        /// side.
        /// </summary>
        public static bool CheckStaticActiveFront(IDraleliaScenario scenario, SideType side)
        {
            return (side == SideType.FrontSide) && (scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall && scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7);
        }

        /// <summary>
        /// Uses the same side rule as CheckStaticActive, gated by the seismic flag.
        /// </summary>
        public static bool CheckSeismicActive(IDraleliaScenario scenario, SideType side, bool seismicCalculation)
        {
            return seismicCalculation && ((side == SideType.BackSide) || (scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall && scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7));
        }

        /// <summary>
        /// Uses the same front-side rule as CheckStaticActiveFront, gated by the seismic flag.
        /// </summary>
        public static bool CheckSeismicActiveFront(IDraleliaScenario scenario, SideType side, bool seismicCalculation)
        {
            return seismicCalculation && ((side == SideType.FrontSide) && (scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall && scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7));
        }

        /// <summary>
        /// Static passive applies in every case. Seismic passive depends only on the seismic flag,
        /// on either side.
        /// </summary>
        public static bool CheckStaticPassive()
        {
            return true;
        }

        public static bool CheckSeismicPassive(bool seismicCalculation)
        {
            return seismicCalculation;
        }



        public SeismicBehaviorType SeismicBehaviour { get; set; }


        /// <summary>
        /// A friction angle at or near zero, or with a negative sine, returns 2.0. The wall
        /// friction angle is StaticActive.DeltaPhi times phi. With zero DeltaPhi and phi 30, q2 is
        /// 0 and the ratio is 0.5/1.5 = 0.333. (1 - 0.333) / tan 30 gives 1.155 after rounding to
        /// three places.
        /// </summary>
        public double GetKac(double phi)
        {
            var phiRad = phi.ToRadians();
            if (Math.Abs(phiRad) < 0.0001 || Math.Sin(phiRad) < 0.0001)
            {
                return 2.0;
            }
            if (1 + Math.Abs(Math.Sin(phiRad)) < 0.0001)
            {
                return 0.0;
            }
            var deltaRad = (StaticActive.DeltaPhi * phi).ToRadians();

            var q2Rad = Math.Asin(Math.Sin(deltaRad) / Math.Sin(phiRad));

            var formula = (Math.Cos(deltaRad) - Math.Sin(phiRad) * Math.Cos(q2Rad)) * Math.Exp(-(q2Rad - deltaRad) * Math.Tan(phiRad)) * Math.Cos(deltaRad);
            var total = 1 + Math.Sin(phiRad);
            var result = formula / total - 1;

            var kac = -result / Math.Tan(phiRad);

            return Math.Round(kac, 3);
        }

        /// <summary>
        /// Angles near zero, or with a negative sine, return 2.0, and angles near 90 degrees return
        /// 0.0. The wall friction angle is minus StaticPassive.DeltaPhi times phi. With zero
        /// DeltaPhi and phi 30, 1.5/0.5 - 1 = 2, and 2 / tan 30 gives 3.464.
        /// </summary>
        public double GetKpc(double phi)
        {
            var phiRad = phi.ToRadians();
            if (Math.Abs(phiRad) < 0.0001 || Math.Sin(phiRad) < 0.0001)
            {
                return 2.0;
            }
            if (1 - Math.Abs(Math.Sin(phiRad)) < 0.0001)
            {
                return 0.0;
            }

            var deltaRad = (-(StaticPassive.DeltaPhi * phi).ToRadians());

            var q2Rad = Math.Asin(Math.Sin(deltaRad) / Math.Sin(phiRad));

            var formula = (Math.Cos(deltaRad) + Math.Sin(phiRad) * Math.Cos(q2Rad)) * Math.Exp((q2Rad + deltaRad) * Math.Tan(phiRad)) * Math.Cos(deltaRad);
            var total = 1 - Math.Sin(phiRad);
            var result = formula / total - 1;

            var kpc = result / Math.Tan(phiRad);

            return Math.Round(kpc, 3);
        }

        /// <summary>
        /// The six sets start as new EarthPressureParameters. In this class only StaticActive and
        /// StaticPassive are read, for DeltaPhi in GetKac and GetKpc.
        /// </summary>
        public IEarthPressureParameters StaticActive { get; set; } = new EarthPressureParameters();

        public IEarthPressureParameters StaticActiveDesign { get; set; } = new EarthPressureParameters();

        public IEarthPressureParameters SeismicActive { get; set; } = new EarthPressureParameters();

        public IEarthPressureParameters StaticPassive { get; set; } = new EarthPressureParameters();

        public IEarthPressureParameters StaticPassiveDesign { get; set; } = new EarthPressureParameters();

        public IEarthPressureParameters SeismicPassive { get; set; } = new EarthPressureParameters();
    }
}
