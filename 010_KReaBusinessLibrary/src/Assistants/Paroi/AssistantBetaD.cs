using System;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;

namespace KReaBusinessLibrary.Assistants.Paroi
{
    /// <summary>
    /// Assistant de calcul du coefficient beta.d
    /// </summary>
    public class AssistantBetaD : Assistant
    {
        /// <summary>
        /// Référence règlementaire pour le coefficient beta.d
        /// </summary>
        public enum EnumReglementBetaD
        {
            /// <summary>
            /// Référence règlementaire Eurocode 3
            /// </summary>
            Ec3,

            /// <summary>
            /// Constantes personalisées
            /// </summary>
            Personnalise,
        }

        /// <summary>
        ///  Type de palplanche entrant dans les constantes d'Eurocode 3
        /// </summary>
        public enum EnumTypePalplancheBetaD
        {
            /// <summary>
            /// Simple palplanche
            /// </summary>
            Simple,

            /// <summary>
            /// Double palplanche
            /// </summary>
            Double,
        }

        ///<summary>
        /// Check number of anchor 
        ///</summary>
        public enum EnumNombreAppuisBetaD
        {
            /// <summary>
            /// Aucun
            /// </summary>
            Aucun = 0,

            /// <summary>
            /// 1 appui
            /// </summary>
            UnAppui,

            /// <summary>
            /// 2 appuis ou plus
            /// </summary>
            DeuxOuPlus,
        }

        /// <summary>
        ///  Type de sol pour la construction des palplanches, selon Eurocode 3
        /// </summary>
        public enum EnumTypeSolBetaD
        {
            /// <summary>
            /// Sol lâche
            /// </summary>
            Lache,

            /// <summary>
            /// Sol autre
            /// </summary>
            Autre,
        }

        /// <summary>
        /// Référence règlementaire
        /// </summary>
        public EnumReglementBetaD Reglement { get; set; }

        /// <summary>
        /// Type de palplanche
        /// </summary>
        public EnumTypePalplancheBetaD TypePalplanche { get; set; }

        /// <summary>
        /// Nombre d'appuis
        /// </summary>
        public EnumNombreAppuisBetaD NombreAppuis { get; set; }

        /// <summary>
        /// Type de sol
        /// </summary>
        public EnumTypeSolBetaD TypeSol { get; set; }

        ///<summary>
        /// Coefficient BetaD
        ///</summary>
        public Data CoefficientBetaD { get; set; }

        ///<summary>
        /// Default constructor.
        ///</summary>
        public AssistantBetaD()
        {
            // New assistants start in custom mode with beta.d = 1.
            Reglement = EnumReglementBetaD.Personnalise;
            CoefficientBetaD = DataHelper.GetInitializedData(CoefficientBetaD, "beta.d", 1, EnumDataType.SansUnite2Decimales);
        }

        ///<summary>
        /// Check the data integrity
        ///</summary>
        public override bool CheckIntegrity()
        {
            ErrorMessages.Clear();

            // This leaves the current value in place; no default is passed here.
            CoefficientBetaD = DataHelper.GetInitializedData(CoefficientBetaD, "beta.d", EnumDataType.SansUnite2Decimales);
            
            if (Reglement == EnumReglementBetaD.Personnalise)
            {
                // In custom mode the user's value is checked; in Eurocode 3 mode it is overwritten
                // by the table value.
                CheckBetaDValue();
            }
            else
            {
                EvaluateBetaDFromEc3();
            }

            return (!HasError);
        }

        private void EvaluateBetaDFromEc3()
        {
            if (TypePalplanche == EnumTypePalplancheBetaD.Simple)
            {
                EvaluateBetaDFromSimplePalplanche();
            }
            else
            {
                EvaluateBetaDFromDoublePalplanche();
            }
        }

        private void EvaluateBetaDFromDoublePalplanche()
        {
            switch (NombreAppuis)
            {
                case EnumNombreAppuisBetaD.Aucun:
                    // Double sheet piles: 0.6 to 0.8 for loose soil and 0.7 to 0.9 otherwise,
                    // rising with the number of supports.
                    CoefficientBetaD.Value = TypeSol == EnumTypeSolBetaD.Lache ? 0.6 : 0.7;
                    break;

                case EnumNombreAppuisBetaD.UnAppui:
                    CoefficientBetaD.Value = TypeSol == EnumTypeSolBetaD.Lache ? 0.7 : 0.8;
                    break;

                case EnumNombreAppuisBetaD.DeuxOuPlus:
                    CoefficientBetaD.Value = TypeSol == EnumTypeSolBetaD.Lache ? 0.8 : 0.9;
                    break;

                default:
                    // A support count outside the enum throws here and escapes CheckIntegrity.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void EvaluateBetaDFromSimplePalplanche()
        {
            // Single sheet piles ignore the soil type: 0.4, 0.5 or 0.6 for no support, one
            // support, or two or more.
            switch (NombreAppuis)
            {
                case EnumNombreAppuisBetaD.Aucun:
                    CoefficientBetaD.Value = 0.4;
                    break;

                case EnumNombreAppuisBetaD.UnAppui:
                    CoefficientBetaD.Value = 0.5;
                    break;

                case EnumNombreAppuisBetaD.DeuxOuPlus:
                    CoefficientBetaD.Value = 0.6;
                    break;
            }
        }

        private void CheckBetaDValue()
        {
            var lastData = DataHelper.CheckDataFormat(CoefficientBetaD, ErrorMessages);
            if (!DataHelper.IsNullOrVoid(lastData))
            {
                CoefficientBetaD.CopyFrom(lastData);
            }

            // The accepted range is 0 to 1 inclusive, and both bounds report the same message key.
            if (CoefficientBetaD.Value < 0)
            {
                AddError(CoefficientBetaD, "AssistantBetaD.BetaDEntreZeroEtUn");
            }

            if (CoefficientBetaD.Value > 1)
            {
                AddError(CoefficientBetaD, "AssistantBetaD.BetaDEntreZeroEtUn");
            }
        }

        /// <summary>
        /// Fill the data using another AssistantBetaD
        /// </summary>
        public void CopyFrom(AssistantBetaD source)
        {
            Reglement = source.Reglement;
            TypePalplanche = source.TypePalplanche;
            NombreAppuis = source.NombreAppuis;
            TypeSol = source.TypeSol;
            // Only the value is copied, so this object keeps its own Data instance.
            CoefficientBetaD.Value = source.CoefficientBetaD.Value;
        }
    }
}
