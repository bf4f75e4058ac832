/*
 * Gathers the inputs and results of a MEL check on fiche height and counter-butee: the points z0,
 * zc and zn, the available fiche fb and minimum fiche f0, the counter-butees Ct,d and Cm,d, and
 * the factor α. EstJustifie passes only when both the height test and the counter-butee test pass.
 * The height test compares fb against a reference factor times f0, and the counter-butee test
 * compares Cm,d against Ct,d.
 */
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.ConvertibleData;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.Resultats
{   
    public class VerifDefButMEL
    {
        #region REDDIRECTION MEL SPECIFIQUE
        //calcul entrés INFO
        public Data PointPressionNulle { get; set; }
        public Data PointMomentNul { get; set; }
        public Data FicheMinimale { get; set; }
        public Data FicheDisponible { get; set; }

        /// <summary>
        /// This value is not serialized to XML; it is recomputed from fb and f0 on every read.
        /// </summary>
        [XmlIgnore]
        public Data RapportF0Fb {
            get {
                // When f0 is zero the ratio would divide by zero, so the Data is returned built
                // without a value.
                if (FicheMinimale.Value == 0 ){
                    return new Data("fb/f0", EnumDataType.SansUnite,false);
                }
                // For example, fb of 6 and f0 of 5 give 1.2.
                var myRapportF0Fb = FicheDisponible.Value / FicheMinimale.Value;
                return new Data("fb/f0", myRapportF0Fb, EnumDataType.SansUnite,false);
            }
        }
        #endregion
        public Data PointTransition { get; set; }
        public Data ContreButeeEquilibreEffortsHorizontaux { get; set; }
        public Data ContreButeeMobilisableZn { get; set; }
        public Data FacteurMobilisation { get; set; }

        public bool MethodeDReussie { get; set; }
        public VerifDefButMEL()
        {
            PointPressionNulle = DataHelper.GetInitializedData(PointPressionNulle, "z0", EnumDataType.DistanceCote,false);
            PointMomentNul = DataHelper.GetInitializedData(PointMomentNul, "zc", EnumDataType.DistanceCote, false);
            PointTransition = DataHelper.GetInitializedData(PointTransition, "zn", EnumDataType.DistanceCote, false);
            ContreButeeEquilibreEffortsHorizontaux = DataHelper.GetInitializedData(ContreButeeEquilibreEffortsHorizontaux, "Ct,d", EnumDataType.Effort, true);
            ContreButeeMobilisableZn = DataHelper.GetInitializedData(ContreButeeMobilisableZn, "Cm,d", EnumDataType.Effort, true);
            FacteurMobilisation = DataHelper.GetInitializedData(FacteurMobilisation, "α", EnumDataType.SansUnite, false);
            FicheDisponible = DataHelper.GetInitializedData(FicheDisponible, "fb", EnumDataType.DistanceCote, false);
            FicheMinimale = DataHelper.GetInitializedData(FicheMinimale, "f0", EnumDataType.DistanceCote, false);
        }



        public bool EstJustifie { get { return EstJustifieHauteurFiche && EstJustifieContreButee; } }
        public bool EstJustifieHauteurFiche
        {
            get {
                // If either z0 or zc is unset, the height check fails regardless of fb and f0.
                if (PointPressionNulle.IsVoid || PointMomentNul.IsVoid)
                    return false; 
                // This compares fb with the reference factor times f0 instead of using the ratio,
                // so an f0 of zero cannot cause a division. With a factor r, fb of 6 and f0 of 5
                // pass whenever r is at most 1.2.
                return FicheDisponible.Value >= ResultatsELUMEL.ReferenceFbF0 * FicheMinimale.Value;
            }
        }
        /// <summary>
        /// Equality passes: a Cm,d of 100 against a Ct,d of 100 is justified.
        /// </summary>
        public bool EstJustifieContreButee { get { return ContreButeeMobilisableZn.Value >= ContreButeeEquilibreEffortsHorizontaux.Value; } }
    }
}
