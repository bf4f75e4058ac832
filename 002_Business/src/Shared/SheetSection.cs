using System;
using Business.Shared.Interface;
using Common;
using Common.Enums;

namespace Business.Shared
{
    /// <summary>
    /// A sheet pile section: catalogue values (Ini), current values (after corrosion) and the
    /// classification of EN 1993-5 derived from them. Lengths in m, Fy in MPa.
    /// </summary>
    public class SheetSection : ISheetSection
    {
        /// <summary>
        /// Young's modulus of steel [MPa].
        /// </summary>
        private const double YoungModulus = 210000;

        private double _c;

        public ISheetSection CopyFrom()
        {
            var copy = (SheetSection)MemberwiseClone();
            copy.Grade = Grade?.CopyFrom();
            return copy;
        }

        /// <summary>
        /// Sets the catalogue value c.
        /// </summary>
        public void SetCValue(double c)
        {
            _c = c;
        }

        public bool IsValid { get; set; }
        public string Name { get; set; }
        public ISteelGrade Grade { get; set; } = new SteelGrade();

        public double Wel { get; set; }
        public double WelIni { get; set; }
        public double I { get; set; }
        public double IIni { get; set; }
        public double Area { get; set; }
        public double AreaIni { get; set; }
        public double WSsp { get; set; }
        public double WSspIni { get; set; }

        public SheetPileType Type { get; set; }
        public bool CanBeEcoSheetPile { get { return !IsOld; } }
        public string Serie { get; set; }
        public bool IsOld { get { return Serie == "old U" || Serie == "old Z"; } }

        /// <summary>
        /// sqrt(235 / fy).
        /// </summary>
        public double Epsilon { get { return Math.Sqrt(235.0 / (Grade?.Fy ?? 235.0)); } }

        public double Wpl { get; set; }
        public double WplIni { get; set; }
        public double Sy { get; set; }

        public double W { get { return ResistantModulusUsed == EnumResistantModulus.Elastic ? Wel : Wpl; } }
        public EnumResistantModulus ResistantModulusUsed { get; set; }

        /// <summary>
        /// Shear area per metre: two webs tw (h - tf) over the double pile width.
        /// </summary>
        public double ShearArea { get { return Bd > 0 ? 2 * Tw * (H - Tf) / Bd : 0; } }
        public double ShearAreaIni { get { return Bd > 0 ? 2 * TwIni * (HIni - TfIni) / Bd : 0; } }

        public double Tf { get; set; }
        public double TfIni { get; set; }
        public double Tw { get; set; }
        public double TwIni { get; set; }
        public double H { get; set; }
        public double HIni { get; set; }
        public double Alpha { get; set; }
        public double Bf { get; set; }
        public double BfOut { get; set; }
        public double BfIn { get; set; }
        public double Bc { get; set; }
        public double MaxL { get; set; }

        public double C { get { return _c; } }
        public double C_Plate { get { return _c; } }

        public double BuckL { get; set; }
        public double HwDiff { get; set; }
        public virtual double Corrosion { get; set; }
        public double R0 { get; set; }

        /// <summary>
        /// Width of one pile: half the double width.
        /// </summary>
        public double Bs { get { return Bd / 2; } }
        public double Bd { get; set; }

        public double RhoP { get; set; }

        /// <summary>
        /// b / t_min / epsilon, t_min the thinner of flange and web.
        /// </summary>
        public double BTMinTimesEpsilon { get { return Bf / Math.Min(Tf, Tw) / Epsilon; } }
        public double BTfEpsilon { get { return Bf / Tf / Epsilon; } }
        public double BTfEpsilonIni { get { return Bf / TfIni / Epsilon; } }
        public bool UseWel { get; set; }

        public double EI { get; set; }

        public double Cant { get; set; }
        public double Lec { get; set; }
        public double Kl { get; set; }
        public double Fec355 { get; set; }
        public double Sec { get { return Bf / 2; } }
        public double EccentricityValue1 { get { return _c; } }
        public double Eccentricity { get { return _c; } }
        public double E { get { return YoungModulus; } }

        /// <summary>
        /// The eccentric checks need the catalogue values Lec and Cant.
        /// </summary>
        public bool IsEccentricAnchorPossible { get { return Lec > 0 && Cant > 0; } }

        public double DefaultHa { get; set; }
        public double DefaultBa { get; set; }
        public double MinBa { get; set; }
        public double MaxBa { get; set; }
        public double DefaultTa { get; set; }

        public double FactorClass { get { return BTfEpsilon; } }
        public int Class { get { return GetClass(BTfEpsilon); } }
        public int ClassIni { get { return GetClass(BTfEpsilonIni); } }

        /// <summary>
        /// Flange thickness loss from the catalogue value up to which the section stays class 2.
        /// </summary>
        public double TfMaxClass2()
        {
            return TfIni - Bf / (LimitClass2 * Epsilon);
        }

        /// <summary>
        /// Flange thickness loss from the catalogue value up to which the section stays class 3.
        /// </summary>
        public double TfMaxClass3()
        {
            return TfIni - Bf / (LimitClass3 * Epsilon);
        }

        /// <summary>
        /// Limits of b/t/epsilon for class 2 and class 3 (EN 1993-5, table 5-1).
        /// </summary>
        private double LimitClass2 { get { return Type == SheetPileType.ZPile ? Constants.ZCoefClass2 : Constants.UCoefClass2; } }

        private double LimitClass3 { get { return Type == SheetPileType.ZPile ? Constants.ZFactorClass3 : Constants.UFactorClass3; } }

        private int GetClass(double bTEpsilon)
        {
            if (bTEpsilon <= LimitClass2) return 2;
            if (bTEpsilon <= LimitClass3) return 3;
            return 4;
        }
    }
}
