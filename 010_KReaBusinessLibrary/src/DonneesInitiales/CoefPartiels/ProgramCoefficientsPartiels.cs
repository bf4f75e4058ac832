/*
 * Builds, once per instance, a dictionary with a CoefficientsPartielsDefaultValues entry for each
 * of the five EnumCoefficientsPartiels sets, each entry holding a KRea and a PelviRen variant. The
 * four standard sets are filled from pairs of jagged tables through SetValueFromArray, while
 * Personnalises is copied from the completed NF94_282_Eurocode7 set. Callers reach the dictionary
 * through the static Instance. GetCoefficientsPartielsByNormeForCurrentProgram picks the variant
 * from Configuration.ProgramName.
 */
using System.Collections.Generic;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.DonneesInitiales.CoefPartiels
{
    public class ProgramCoefficientsPartiels
    {
        /// <summary>
        /// Singleton
        /// </summary>
        public static ProgramCoefficientsPartiels Instance
        {
            // _Instance is already created by its static initializer when the type is first used,
            // so this getter normally returns that object. The null check builds a new one only if
            // the field is null at that moment.
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ProgramCoefficientsPartiels();
                }

                return _Instance;
            }
        }

        /// <summary>
        /// Explicit values 0 to 4. The constructor adds a dictionary entry for each of them, so
        /// every defined member is a valid key.
        /// </summary>
        public enum EnumCoefficientsPartiels
        {
            NF94_282_Eurocode7 = 0,
            Approche_1_1 = 1,
            Approche_1_2 = 2,
            Approche_3 = 3,
            Personnalises = 4,
        }

        /// <summary>
        /// Selnoza is the value CoefPartPonderationResistances.InitProperties falls back to and the
        /// one each standard set here selects explicitly.
        /// </summary>
        public enum EnumMethodePonderationResistances
        {
            Selnoza,
            Coulomb,
            Rankine,
        }

        /// <summary>
        /// Dictionnaire des valeurs par défaut des coefficients partiels
        /// </summary>
        public Dictionary<EnumCoefficientsPartiels, CoefficientsPartielsDefaultValues> CoefficientsPartielsDefaultValues { get; set; }

        /// <summary>
        /// Méthode permettant de déclarer les coefficients partiels utilisables par le programme
        /// </summary>
        public ProgramCoefficientsPartiels()
        {
            // Each set fills the KRea coefficients from a MISS table and an MEL table, then copies
            // them as a whole into the PelviRen coefficients, so both products start from
            // identical values.
            this.CoefficientsPartielsDefaultValues = new Dictionary<ProgramCoefficientsPartiels.EnumCoefficientsPartiels, CoefficientsPartielsDefaultValues>();

            // Initialiser les valeurs de coefficients
            CoefficientsPartielsDefaultValues Coeffs_NF94_282_Eurocode7 = new CoefficientsPartielsDefaultValues(EnumCoefficientsPartiels.NF94_282_Eurocode7);
            // The table fields are instance field initializers, so they are filled before this
            // constructor body reads them, even when the constructor runs from the static
            // _Instance initializer. Note that this set is filled from the Approche2 tables.
            Coeffs_NF94_282_Eurocode7.KReaCoefficientsPartiels.MethodePonderationResistance = EnumMethodePonderationResistances.Selnoza;
            SetValueFromArray(Coeffs_NF94_282_Eurocode7.KReaCoefficientsPartiels.Coefficients, this.Approche2MISS);
            SetValueFromArray(Coeffs_NF94_282_Eurocode7.KReaCoefficientsPartiels.CoefficientsMEL, this.Approche2MEL);
            Coeffs_NF94_282_Eurocode7.PelviRenCoefficientsPartiels.CopyFrom(Coeffs_NF94_282_Eurocode7.KReaCoefficientsPartiels);
            // Dictionary.Add throws ArgumentException on a duplicate key, so each enum value can
            // be added only once.
            this.CoefficientsPartielsDefaultValues.Add(EnumCoefficientsPartiels.NF94_282_Eurocode7, Coeffs_NF94_282_Eurocode7);

            CoefficientsPartielsDefaultValues Coefs_Approche_1_1 = new CoefficientsPartielsDefaultValues(EnumCoefficientsPartiels.Approche_1_1);
            Coefs_Approche_1_1.KReaCoefficientsPartiels.MethodePonderationResistance = EnumMethodePonderationResistances.Selnoza;
            SetValueFromArray(Coefs_Approche_1_1.KReaCoefficientsPartiels.Coefficients, this.Approche11MISS);
            SetValueFromArray(Coefs_Approche_1_1.KReaCoefficientsPartiels.CoefficientsMEL, this.Approche11MEL);
            Coefs_Approche_1_1.PelviRenCoefficientsPartiels.CopyFrom(Coefs_Approche_1_1.KReaCoefficientsPartiels);
            this.CoefficientsPartielsDefaultValues.Add(EnumCoefficientsPartiels.Approche_1_1, Coefs_Approche_1_1);

            CoefficientsPartielsDefaultValues Coefs_Approche_1_2 = new CoefficientsPartielsDefaultValues(EnumCoefficientsPartiels.Approche_1_2);
            Coefs_Approche_1_2.KReaCoefficientsPartiels.MethodePonderationResistance = EnumMethodePonderationResistances.Selnoza;
            SetValueFromArray(Coefs_Approche_1_2.KReaCoefficientsPartiels.Coefficients, this.Approche12MISS);
            SetValueFromArray(Coefs_Approche_1_2.KReaCoefficientsPartiels.CoefficientsMEL, this.Approche12MEL);
            Coefs_Approche_1_2.PelviRenCoefficientsPartiels.CopyFrom(Coefs_Approche_1_2.KReaCoefficientsPartiels);
            this.CoefficientsPartielsDefaultValues.Add(EnumCoefficientsPartiels.Approche_1_2, Coefs_Approche_1_2);

            CoefficientsPartielsDefaultValues Coefs_Approche_3 = new CoefficientsPartielsDefaultValues(EnumCoefficientsPartiels.Approche_3);
            Coefs_Approche_3.KReaCoefficientsPartiels.MethodePonderationResistance = EnumMethodePonderationResistances.Selnoza;
            SetValueFromArray(Coefs_Approche_3.KReaCoefficientsPartiels.Coefficients, this.Approche3MISS);
            SetValueFromArray(Coefs_Approche_3.KReaCoefficientsPartiels.CoefficientsMEL, this.Approche3MEL);
            Coefs_Approche_3.PelviRenCoefficientsPartiels.CopyFrom(Coefs_Approche_3.KReaCoefficientsPartiels);
            this.CoefficientsPartielsDefaultValues.Add(EnumCoefficientsPartiels.Approche_3, Coefs_Approche_3);

            CoefficientsPartielsDefaultValues Coefs_Personnalises = new CoefficientsPartielsDefaultValues(EnumCoefficientsPartiels.Personnalises);
            // Personnalises gets no table of its own; both variants start as copies of the
            // NF94_282_Eurocode7 values. This block must therefore stay after the NF94 block,
            // which has to be complete first.
            Coefs_Personnalises.PelviRenCoefficientsPartiels.CopyFrom(Coeffs_NF94_282_Eurocode7.PelviRenCoefficientsPartiels);
            // Assigned after the copy, so whatever CopyFrom left in CoefficientsPartielsName is
            // replaced by Personnalises.
            Coefs_Personnalises.PelviRenCoefficientsPartiels.CoefficientsPartielsName = EnumCoefficientsPartiels.Personnalises;

            Coefs_Personnalises.KReaCoefficientsPartiels.CopyFrom(Coeffs_NF94_282_Eurocode7.KReaCoefficientsPartiels);
            // As for the PelviRen variant, the name is set only after the KRea values have been
            // copied.
            Coefs_Personnalises.KReaCoefficientsPartiels.CoefficientsPartielsName = EnumCoefficientsPartiels.Personnalises;

            this.CoefficientsPartielsDefaultValues.Add(EnumCoefficientsPartiels.Personnalises, Coefs_Personnalises);
        }

        /// <summary>
        /// Récupérer les coefficients partiels sélectionnés
        /// </summary>
        /// <param name="norme"></param>
        /// <returns></returns>
        public CoefficientsPartiels GetCoefficientsPartielsByNormeForCurrentProgram(EnumCoefficientsPartiels norme)
        {
            // KRea gets its own set; every other product uses the PelviRen set.
            if (Configuration.ProgramName == Configuration.EnumProgram.KRea)
            {
                // Reads through Instance rather than this, so even a separately constructed object
                // returns the singleton's entries. An undefined enum value cast from an int
                // outside 0 to 4 throws KeyNotFoundException.
                return ProgramCoefficientsPartiels.Instance.CoefficientsPartielsDefaultValues[norme].KReaCoefficientsPartiels;
            }
            else
            {
                return ProgramCoefficientsPartiels.Instance.CoefficientsPartielsDefaultValues[norme].PelviRenCoefficientsPartiels;
            }
        }

        /// <summary>
        /// Méthode pour peupler les coeffs depuis un tableau
        /// </summary>
        /// <param name="coefs"></param>
        /// <param name="source"></param>
        /// <remarks>Attention à respecter l'ordre des éléments du tableau</remarks>
        private void SetValueFromArray(CoefficientsV4 coefs, double[][] source)
        {
            // Positions are fixed: each row groups related coefficients, and only its first one to
            // four columns are read, so the trailing zeros of each six-column row are never used.
            // A source with fewer than seven rows throws IndexOutOfRangeException, as does a row
            // too short for a column read. For example, row 2 of Approche11MISS, {1, 1.35, 1.5,
            // ...}, gives ChargePermanenteFavEcran 1, ChargePermanenteDefEcran 1.35 and
            // ChargeVariableDefEcran 1.5.
            coefs.PressionActiveSol.Value = source[0][0];
            coefs.PressionEau.Value = source[0][1];
            coefs.PoidsPropreEcran.Value = source[0][2];

            coefs.ChargePermanenteFavSol.Value = source[1][0];
            coefs.ChargeVariableDefSol.Value = source[1][1];

            coefs.ChargePermanenteFavEcran.Value = source[2][0];
            coefs.ChargePermanenteDefEcran.Value = source[2][1];
            coefs.ChargeVariableDefEcran.Value = source[2][2];

            coefs.EffortsSollicitationsButee.Value = source[3][0];

            // Row 4 is the only row read up to column 3. With Approche12MISS {1.25, 1.25, 1.4,
            // 1.4}, Cohesion and AngleFrottement become 1.25 and Gamma_Cu and Gamma_Phiu become
            // 1.4.
            coefs.Cohesion.Value = source[4][0];
            coefs.AngleFrottement.Value = source[4][1];
            coefs.Gamma_Cu.Value = source[4][2];
            coefs.Gamma_Phiu.Value = source[4][3];

            // Row 5 splits the passive pressure coefficient into a durable-phase value in column 0
            // and a provisional-phase value in column 1.
            coefs.PressionPassiveSolPhaseDurable.Value = source[5][0];
            coefs.PressionPassiveSolPhaseProvisoire.Value = source[5][1];

            coefs.ResistanceAppuis.Value = source[6][0];
            coefs.EffortAncrageDestabilisant.Value = source[6][1];
        }

        #region Values
        /// <summary>
        /// Each table has seven rows in the order SetValueFromArray reads them, and the blank line
        /// separates rows 0 to 3 from rows 4 to 6. Approche11MISS and Approche11MEL hold the same
        /// numbers, so both KRea coefficient objects of Approche_1_1 receive identical values.
        /// </summary>
        private double[][] Approche11MISS = new double[][] {
            new double[] {1.35, 1.35, 1.35, 0, 0, 0},
	        new double[] {1, 1.11, 1, 0, 0, 0},
	        new double[] {1, 1.35, 1.5, 0, 0, 0},
	        new double[] {1, 0, 0, 0, 0, 0},

	        new double[] {1, 1, 1, 1, 0, 0},
	        new double[] {1, 1, 0, 0, 0, 0},
	        new double[] {1.1, 1, 0, 0, 0, 0}
        };

        private double[][] Approche11MEL = new double[][] {
            new double[] {1.35, 1.35, 1.35, 0, 0, 0},
	        new double[] {1, 1.11, 1, 0, 0, 0},
	        new double[] {1, 1.35, 1.5, 0, 0, 0},
	        new double[] {1, 0, 0, 0, 0, 0},

	        new double[] {1, 1, 1, 1, 0, 0},
	        new double[] {1, 1, 0, 0, 0, 0},
	        new double[] {1.1, 1, 0, 0, 0, 0}
        };

        /// <summary>
        /// Approche12MISS and Approche12MEL are identical. They differ from Approche_1_1 in row 0
        /// (all 1 instead of 1.35), row 1 (1.3 instead of 1.11), row 2 and row 4.
        /// </summary>
        private double[][] Approche12MISS = new double[][] {
            new double[] {1, 1, 1, 0, 0, 0},
	        new double[] {1, 1.3, 1, 0, 0, 0},
	        new double[] {1, 1, 1.3, 0, 0, 0},
	        new double[] {1, 0, 0, 0, 0, 0},
	
	        new double[] {1.25, 1.25, 1.4, 1.4, 0, 0},
	        new double[] {1, 1, 0, 0, 0, 0},
	        new double[] {1.1, 1, 0, 0, 0, 0}
        };

        private double[][] Approche12MEL = new double[][] {
            new double[] {1, 1, 1, 0, 0, 0},
	        new double[] {1, 1.3, 1, 0, 0, 0},
	        new double[] {1, 1, 1.3, 0, 0, 0},
	        new double[] {1, 0, 0, 0, 0, 0},
	
	        new double[] {1.25, 1.25, 1.4, 1.4, 0, 0},
	        new double[] {1, 1, 0, 0, 0, 0},
	        new double[] {1.1, 1, 0, 0, 0, 0}
        };

        /// <summary>
        /// The Approche2 tables feed the NF94_282_Eurocode7 set. Unlike the other pairs, MISS and
        /// MEL differ here in rows 0, 2 and 3. For example, PressionActiveSol is 1 from MISS and
        /// 1.35 from MEL, and EffortsSollicitationsButee is 1.35 from MISS and 1 from MEL.
        /// </summary>
        private double[][] Approche2MISS = new double[][] {
            new double[] {1, 1, 1, 0, 0, 0},
	        new double[] {1, 1.11, 1, 0, 0, 0},
	        new double[] {1, 1, 1.11, 0, 0, 0},
	        new double[] {1.35, 0, 0, 0, 0, 0},
	
	        new double[] {1, 1, 1, 1, 0, 0},
	        new double[] {1.4, 1.1, 0, 0, 0, 0},
	        new double[] {1, 1.1, 0, 0, 0, 0}
        };
        /// <summary>
        /// Rows 5 and 6 match MISS, giving PressionPassiveSolPhaseDurable 1.4,
        /// PressionPassiveSolPhaseProvisoire 1.1, ResistanceAppuis 1 and EffortAncrageDestabilisant
        /// 1.1.
        /// </summary>
        private double[][] Approche2MEL = new double[][] {
            new double[] {1.35, 1.35, 1.35, 0, 0, 0},
	        new double[] {1, 1.11, 1, 0, 0, 0},
	        new double[] {1, 1.35, 1.5, 0, 0, 0},
	        new double[] {1, 0, 0, 0, 0, 0},
	
	        new double[] {1, 1, 1, 1, 0, 0},
	        new double[] {1.4, 1.1, 0, 0, 0, 0},
	        new double[] {1, 1.1, 0, 0, 0, 0}
        };

        /// <summary>
        /// Approche3 differs from Approche12 in row 2 (1, 1.35, 1.5 instead of 1, 1, 1.3) and in
        /// row 6, where ResistanceAppuis is 1 rather than 1.1. Its MISS and MEL tables are
        /// identical.
        /// </summary>
        private double[][] Approche3MISS = new double[][] {
            new double[] {1, 1, 1, 0, 0, 0},
	        new double[] {1, 1.3, 1, 0, 0, 0},
	        new double[] {1, 1.35, 1.5, 0, 0, 0},
	        new double[] {1, 0, 0, 0, 0, 0},

	        new double[] {1.25, 1.25, 1.4, 1.4, 0, 0},
	        new double[] {1, 1, 0, 0, 0, 0},
	        new double[] {1, 1, 0, 0, 0, 0}
        };

        private double[][] Approche3MEL = new double[][] {
            new double[] {1, 1, 1, 0, 0, 0},
	        new double[] {1, 1.3, 1, 0, 0, 0},
	        new double[] {1, 1.35, 1.5, 0, 0, 0},
	        new double[] {1, 0, 0, 0, 0, 0},
	
	        new double[] {1.25, 1.25, 1.4, 1.4, 0, 0},
	        new double[] {1, 1, 0, 0, 0, 0},
	        new double[] {1, 1, 0, 0, 0, 0}
        };
        #endregion

        /// <summary>
        /// INstance du singleton
        /// </summary>
        private static ProgramCoefficientsPartiels _Instance = new ProgramCoefficientsPartiels();
    }
}
