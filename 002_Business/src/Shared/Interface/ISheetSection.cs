using System;
using System.Linq;
using Common.Enums;
using Business.Dralelia;

namespace Business.Shared.Interface {
    /// <summary>
    /// Defines the characteristics of a sheetpile.<br/>
    /// This instance is allowed to be copied.
    /// </summary>
    public interface ISheetSection {
        /// <summary>
        /// Returns an independent copy of the section properties.
        /// </summary>
        ISheetSection CopyFrom();

        bool IsValid { get; set; }
        string Name { get; set; }
        ISteelGrade Grade { get; set; }

        // [cm3/ml]
        double Wel { get; set; }
        /// <summary>
        /// Every value ending in Ini keeps the catalogue value before reduction, such as corrosion,
        /// while the matching value without Ini holds the current one.
        /// </summary>
        double WelIni { get; set; }

        // [cm4/ml]
        double I { get; set; }
        double IIni { get; set; }

        // [cm²/ml]
        double Area { get; set; }
        double AreaIni { get; set; }

        // [cm²/piece]
        double WSsp { get; set; }
        double WSspIni { get; set; }

        /// <summary>
        /// The sheet piling is classified according to the ratio of its B/t and the factor epsilon.<br/>
        /// Catalog sheet piling get the information of the factor epsilon used directly from the catalog.
        /// </summary>
        SheetPileType Type { get; set; }
        bool CanBeEcoSheetPile { get; }
        string Serie { get; set; }
        bool IsOld { get; }
        /// <summary>
        /// Read only; derived from the steel grade and used in classification.
        /// </summary>
        double Epsilon { get; }

        // cm3/ml
        double Wpl { get; set; }
        double WplIni { get; set; }
        // Steel Yield limit in MPa (N/mm²)
        double Sy { get; set; }

        /// <summary>
        /// Resistance modulus<br/>
        /// <seealso cref="EnumResistantModulus"/>
        /// </summary>
        double W { get; }
        /// <summary>
        /// Which resistance modulus do you want to use ?<br/>
        /// <seealso cref="EnumResistantModulus"/>
        /// </summary>
        EnumResistantModulus ResistantModulusUsed { get; set; }
        /// <summary>
        /// <see cref="Specification.ShearArea"/>
        /// </summary>
        double ShearArea { get; }
        double ShearAreaIni { get; }

        double Tf { get; set; }
        double TfIni { get; set; }
        double Tw { get; set; }
        double TwIni { get; set; }
        double H { get; set; }
        double HIni { get; set; }
        double Alpha { get; set; }
        double Bf { get; set; }
        /// <summary>
        /// Sheetpile outside width<br/>
        /// <seealso cref="Catalog.WidthDescription.Wb"/>
        /// </summary>
        double BfOut { get; set; }
        /// <summary>
        /// The width of the inner part of the sheetpile.
        /// </summary>
        double BfIn { get; set; }
        /// <summary>
        /// The width of the curve part of the sheetpile.
        /// </summary>
        double Bc { get; set; }
        /// <summary>
        /// Longest pile length available for this section.
        /// </summary>
        double MaxL { get; set; }

        /// <summary>
        /// Coefficient C of the box effect<br/>
        /// <seealso cref="Specification.CoefficientBoxEffect"/>
        /// </summary>
        double C { get; }
        /// <summary>
        /// Coefficient C<br/>
        /// <seealso cref="Specification.CoefficientCbyPlate"/>
        /// </summary>
        double C_Plate { get; }
        /// <summary>
        /// Buckling length, corrosion loss and related inputs that act on the current section
        /// values.
        /// </summary>
        double BuckL { get; set; }
        double HwDiff { get; set; }
        double Corrosion { get; set; }
        double R0 { get; set; }

        /// <summary>
        /// Steel strip width<br/>
        /// <seealso cref="Catalog.WidthDescription.Bs"/>
        /// </summary>
        double Bs { get; }
        double Bd { get; set; }

        #region Hot Rolled Piles
        double RhoP { get; set; }
        #endregion

        #region Precalculated values used in the rules
        /// <summary>
        /// Ratios of width to thickness scaled by epsilon, worked out in advance for the
        /// classification rules.
        /// </summary>
        double BTMinTimesEpsilon { get; }
        double BTfEpsilon { get; }
        double BTfEpsilonIni { get; }
        bool UseWel { get; set; }
        #endregion
        /// <summary>
        /// Bending stiffness, the product of Young's modulus and I.
        /// </summary>
        double EI { get; set; }

        #region Anchor and Yoke
        /// <summary>
        /// Anchor and yoke inputs; Fec355 is a resistance value tied to one steel grade.
        /// </summary>
        double Cant { get; set; }
        double Lec { get; set; }
        double Kl { get; set; }
        double Fec355 { get; set; }
        /// <summary>
        /// Key distance of the yoke.
        /// </summary>
        double Sec { get; }
        double EccentricityValue1 { get; }
        double Eccentricity { get; }
        double E { get; }
        /// <summary>
        /// Tells whether an eccentric anchor can be used with this section.
        /// </summary>
        bool IsEccentricAnchorPossible { get; }

        double DefaultHa { get; set; }
        double DefaultBa { get; set; }

        /// <summary>
        /// Allowed range for the anchor plate width; DefaultBa is expected to lie inside it.
        /// </summary>
        double MinBa { get; set; }
        double MaxBa { get; set; }
        double DefaultTa { get; set; }
        #endregion

        /// <summary>
        /// Sheetpile classification process.
        /// </summary>
        double FactorClass { get; }
        /// <summary>
        /// Class of the sheet piling calculated according to the ratio of its B/t and the factor epsilon.<br/>
        /// <seealso cref="Process.CalculateClasse"/>
        /// </summary>
        int Class { get; }
        /// <summary>
        /// <seealso cref="Class"/>
        /// </summary>
        int ClassIni { get; }
        /// <summary>
        /// Calculate maxTf when the sheetpile is classified in the second class for bending.
        /// </summary>
        /// <returns></returns>
        double TfMaxClass2();
        /// <summary>
        /// Calculate maxTf when the sheetpile is classified in the third class for bending.
        /// </summary>
        /// <returns></returns>
        double TfMaxClass3();
    }
}
