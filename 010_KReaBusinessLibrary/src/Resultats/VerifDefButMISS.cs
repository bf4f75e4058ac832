/*
 * Compares the mobilisable butee Bm,k with the mobilised butee Bt,k through their ratio; the check
 * passes only when that ratio is strictly greater than 1.
 */
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Resultats
{
    public class VerifDefButMISS
    {
        #region Propriétés
        public Data ValeurCalculResultanteButeeMobilisee { get; set; }

        public Data ValeurCalculResultanteButeeMobilisable { get; set; }

        /// <summary>
        /// The ratio is recomputed as a new Data on every read. For example, Bm,k of 150 and Bt,k
        /// of 100 give 1.5.
        /// </summary>
        public Data RapportButeesCalcul { 
            get
            {
                Data rapportButees = new Data("RapportButeesDroite", EnumDataType.SansUnite, false);
                if (ValeurCalculResultanteButeeMobilisee.Value != 0)
                {
                    rapportButees.Value = ValeurCalculResultanteButeeMobilisable.Value / ValeurCalculResultanteButeeMobilisee.Value;
                }
                else
                {
                    // When Bt,k is zero, the ratio is set to 1000 instead of dividing, so the
                    // check passes.
                    rapportButees.Value = 1000;
                }
                return rapportButees;
            }
        }
        #endregion

        #region Calculs
        /// <summary>
        /// The comparison is strict, so a ratio of exactly 1 (Bm,k equal to Bt,k) fails.
        /// </summary>
        public bool EstJustifie { get { return RapportButeesCalcul.Value > 1; } }
        #endregion

        #region Initialisation
        public VerifDefButMISS()
        {
            ValeurCalculResultanteButeeMobilisee = DataHelper.GetInitializedData(ValeurCalculResultanteButeeMobilisee, "Bt,k", EnumDataType.Effort, true);
            ValeurCalculResultanteButeeMobilisable = DataHelper.GetInitializedData(ValeurCalculResultanteButeeMobilisable, "Bm,k", EnumDataType.Effort, true);
        }  
        #endregion
    }
}
