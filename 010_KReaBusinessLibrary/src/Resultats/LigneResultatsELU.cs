/*
 * Holds one row of ELU results, adding the Data quantities declared here on top of the row
 * inherited from LigneResultatsELS. Each quantity is a Data object given a label and data type
 * when a constructor runs. Table code reaches the quantities by column through GetDataColonne and
 * SetDataColonne, which handle the columns owned here and hand every other column to the base row.
 * CopyFrom copies one row into another, and ELSToELU builds an ELU row from an ELS row by
 * reflection. InterpolateField fills one field of this row by linear interpolation on Niveau
 * between two neighbouring rows.
 */
using System;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Resultats
{
    /// resume :
    ///comprends une ligne de la table des données de résultats ELU
    [XmlInclude(typeof(LigneResultatsELUMEL))]
    public class LigneResultatsELU : LigneResultatsELS
    {
        /// <summary>
        /// Apart from ValeurCalculPressionVoute, every Data property declared here is created by
        /// both constructors, so SetDataColonne and CopyFrom write into them without null checks.
        /// </summary>
        public Data ValeurCalculMomentFlechissant { get; set; }
        public Data ValeurCalculEffortTranchant { get; set; }

        public Data ValeurCalculPressionDifferentielle { get; set; }

        /// <summary>
        /// These four receive only a label and a data type in both constructors, never a number, so
        /// their values arrive later through SetDataColonne, CopyFrom or InterpolateField.
        /// </summary>
        public Data PressionVerticaleTerresCotePoussee { get; set; }
        public Data PressionVerticaleTerresCoteButee { get; set; }
        public Data EffortVerticalTirants { get; set; }
        public Data EffortVerticalForcesLineaires { get; set; }

        [Obsolete]
        public Data ValeurCalculPressionVoute { get; set; }
        public Data ValeurCalculEffortDeVoute { get; set; }
        public Data ValeurCalculEffortNormal { get; set; }

        /// resume : 
        ///constructeur vide de ligne de donnees resultats ELU
        public LigneResultatsELU()
        {
            // This GetInitializedData overload takes no value, only a label, a data type and a
            // flag. Here the flag is false only for fv,d, which is also the only quantity typed
            // PoidsSurfacique.
            this.ValeurCalculMomentFlechissant = DataHelper.GetInitializedData(ValeurCalculMomentFlechissant, "M,d", EnumDataType.Moment, true);
            this.ValeurCalculEffortTranchant = DataHelper.GetInitializedData(ValeurCalculEffortTranchant, "V,d", EnumDataType.Effort, true);
            this.ValeurCalculPressionDifferentielle = DataHelper.GetInitializedData(ValeurCalculPressionDifferentielle, "P,d", EnumDataType.Pression, true);
            this.ValeurCalculEffortDeVoute = DataHelper.GetInitializedData(ValeurCalculEffortDeVoute, "fv,d", EnumDataType.PoidsSurfacique, false);
            this.ValeurCalculEffortNormal = DataHelper.GetInitializedData(ValeurCalculEffortNormal, "fN,d", EnumDataType.Effort, true);
            this.PressionVerticaleTerresCotePoussee = DataHelper.GetInitializedData(PressionVerticaleTerresCotePoussee, "pv1", EnumDataType.Pression, true);
            this.PressionVerticaleTerresCoteButee = DataHelper.GetInitializedData(PressionVerticaleTerresCoteButee, "pv2", EnumDataType.Pression, true);
            this.EffortVerticalTirants = DataHelper.GetInitializedData(EffortVerticalTirants, "Tv", EnumDataType.Effort, true);
            this.EffortVerticalForcesLineaires = DataHelper.GetInitializedData(EffortVerticalForcesLineaires, "Fv", EnumDataType.Effort, true);
        }
        /// resume : 
        ///constructeur de ligne de donnees resultats ELU recevant les donnees par parametre
        public LigneResultatsELU(
            double Z, 
            double Md, 
            double Vd, 
            double phkG,
            double phkD,
            double ukG,
            double  ukD, 
            double pakG,
            double pakD,
            double pbkG,
            double pbkD,
            double pd_eff,
            double sigvG,
            double sigvD,
            double pvte,
            double N
            )
        {
            // Each argument goes to GetInitializedData together with its label. The left and right
            // members of each pair get the same label (ph,k, u,k, pa,k, pb,k, σv’,k), so only the
            // property name tells the two sides apart.
            this.Niveau = DataHelper.GetInitializedData(Niveau, "z", Z, EnumDataType.DistanceCote, false);
            this.ValeurCalculMomentFlechissant = DataHelper.GetInitializedData(ValeurCalculMomentFlechissant, "M,d", Md, EnumDataType.Moment, true);
            this.ValeurCalculEffortTranchant = DataHelper.GetInitializedData(ValeurCalculEffortTranchant, "V,d", Vd, EnumDataType.Effort , true);
            // The parameter order differs from the order of these assignments: pd_eff feeds P,d,
            // pvte feeds fv,d and N feeds the normal force, so callers must follow the signature
            // rather than this list.
            this.ValeurCalculPressionDifferentielle = DataHelper.GetInitializedData(ValeurCalculPressionDifferentielle, "P,d", pd_eff, EnumDataType.Pression, true);
            this.ValeurCaracteristiquePressionHorizontaleGauche = DataHelper.GetInitializedData(ValeurCaracteristiquePressionHorizontaleGauche, "ph,k", phkG, EnumDataType.Pression, true);
            this.ValeurCaracteristiquePressionHorizontaleDroite = DataHelper.GetInitializedData(ValeurCaracteristiquePressionHorizontaleDroite, "ph,k", phkD, EnumDataType.Pression, true);
            this.ValeurCaracteristiquePressionEauGauche = DataHelper.GetInitializedData(ValeurCaracteristiquePressionEauGauche, "u,k", ukG, EnumDataType.Pression, true);
            this.ValeurCaracteristiquePressionEauDroite = DataHelper.GetInitializedData(ValeurCaracteristiquePressionEauDroite, "u,k", ukD, EnumDataType.Pression, true);
            this.ValeurCaracteristiquePousseeMobilisableGauche = DataHelper.GetInitializedData(ValeurCaracteristiquePousseeMobilisableGauche, "pa,k", pakG, EnumDataType.Pression, true);
            this.ValeurCaracteristiquePousseeMobilisableDroite = DataHelper.GetInitializedData(ValeurCaracteristiquePousseeMobilisableDroite, "pa,k", pakD, EnumDataType.Pression, true);
            this.ValeurCaracteristiqueButeeMobilisableGauche = DataHelper.GetInitializedData(ValeurCaracteristiqueButeeMobilisableGauche, "pb,k", pbkG, EnumDataType.Pression, true);
            this.ValeurCaracteristiqueButeeMobilisableDroite = DataHelper.GetInitializedData(ValeurCaracteristiqueButeeMobilisableDroite, "pb,k", pbkD, EnumDataType.Pression, true);
            this.ValeurCaracteristiquePressionVerticaleGauche = DataHelper.GetInitializedData(ValeurCaracteristiquePressionVerticaleGauche, "σv’,k", sigvG, EnumDataType.Pression, true);
            this.ValeurCaracteristiquePressionVerticaleDroite = DataHelper.GetInitializedData(ValeurCaracteristiquePressionVerticaleDroite, "σv’,k", sigvD, EnumDataType.Pression, true);
            this.ValeurCalculEffortDeVoute = DataHelper.GetInitializedData(ValeurCalculEffortDeVoute, "fv,d", pvte, EnumDataType.PoidsSurfacique, false);
            this.ValeurCalculEffortNormal = DataHelper.GetInitializedData(ValeurCalculEffortNormal, "fn,d", N, EnumDataType.Effort, true);
            // From here to the end, quantities with no matching parameter get only a label and a
            // data type. These include the base-class rotation, displacement, characteristic
            // values, initial earth pressures and characteristic differential pressure.
            this.PressionVerticaleTerresCotePoussee = DataHelper.GetInitializedData(PressionVerticaleTerresCotePoussee, "pv1", EnumDataType.Pression, true);
            this.PressionVerticaleTerresCoteButee = DataHelper.GetInitializedData(PressionVerticaleTerresCoteButee, "pv2", EnumDataType.Pression, true);
            this.EffortVerticalTirants = DataHelper.GetInitializedData(EffortVerticalTirants, "Tv", EnumDataType.Effort, true);
            this.EffortVerticalForcesLineaires = DataHelper.GetInitializedData(EffortVerticalForcesLineaires, "Fv", EnumDataType.Effort, true);
            this.Rotation = DataHelper.GetInitializedData(Rotation, "r", EnumDataType.Rotation, false);
            this.Deplacement = DataHelper.GetInitializedData(Deplacement, "d", EnumDataType.PetiteDistance, false);
            
            //---------------------------------------------(Ajout pour prise en compte voûte)

            this.ValeurCaracteristiqueMomentFlechissant = DataHelper.GetInitializedData(ValeurCaracteristiqueMomentFlechissant, "M,k", EnumDataType.Moment, true);
            this.ValeurCaracteristiqueEffortTranchant = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortTranchant, "V,k", EnumDataType.Effort, true);
            this.ValeurCaracteristiqueEffortNormal = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortNormal, "Vn,k", EnumDataType.Effort, true);
            this.ValeurCaracteristiqueEffortDeVoute = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortDeVoute, "Vf,k", EnumDataType.PoidsSurfacique, false);
            // Both soil states start as NotSet, since no argument supplies them.
            this.EtatSolGauche = EnumEtatSol.NotSet;
            this.EtatSolDroite = EnumEtatSol.NotSet;
            this.PressionInitialeTerresGauche = DataHelper.GetInitializedData(PressionInitialeTerresGauche, "p0", EnumDataType.Pression, true);
            this.PressionInitialeTerresDroite = DataHelper.GetInitializedData(PressionInitialeTerresDroite, "p0", EnumDataType.Pression, true);
            this.ValeurCaracteristiquePressionDifferentielle = DataHelper.GetInitializedData(ValeurCaracteristiquePressionDifferentielle, "Pd,k", EnumDataType.Pression, true);
        }

        /// <summary>
        /// Picks the stored Data for the columns owned here and returns a new Data built from it
        /// rather than the stored instance itself. Base-class columns are wrapped the same way.
        /// </summary>
        public override Data GetDataColonne(EnumColonnesResultats colonne)
        {
            Data result;

            switch (colonne)
            {
                case EnumColonnesResultats.ValeurCalculMomentFlechissant:
                    result = this.ValeurCalculMomentFlechissant;
                    break;
                case EnumColonnesResultats.ValeurCalculEffortTranchant:
                    result = this.ValeurCalculEffortTranchant;
                    break;
                case EnumColonnesResultats.ValeurCalculPressionDifferentielle:
                    result = this.ValeurCalculPressionDifferentielle;
                    break;

                case EnumColonnesResultats.PressionVerticaleTerresCotePoussee:
                    result = this.PressionVerticaleTerresCotePoussee;
                    break;
                case EnumColonnesResultats.PressionVerticaleTerresCoteButee:
                    result = this.PressionVerticaleTerresCoteButee;
                    break;
                case EnumColonnesResultats.EffortVerticalTirants:
                    result = this.EffortVerticalTirants;
                    break;
                case EnumColonnesResultats.EffortVerticalForcesLineaires:
                    result = this.EffortVerticalForcesLineaires;
                    break;
                case EnumColonnesResultats.ValeurCalculEffortDeVoute:
                    result = this.ValeurCalculEffortDeVoute;
                    break;
                case EnumColonnesResultats.ValeurCalculEffortNormal:
                    result = this.ValeurCalculEffortNormal;
                    break;
                // Any column not listed above is resolved by the ELS base row.
                default :
                    result = base.GetDataColonne(colonne);
                    break;
            }

            return new Data(result);
        }

        /// <summary>
        /// Only Value is transferred into the existing Data object, so the label and data type set
        /// by the constructor stay in place. valeur itself must not be null, because its Value is
        /// read directly.
        /// </summary>
        public override void SetDataColonne(EnumColonnesResultats colonne, Data valeur)
        {
            switch (colonne)
            {
                case EnumColonnesResultats.ValeurCalculMomentFlechissant:
                    this.ValeurCalculMomentFlechissant.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCalculEffortTranchant:
                    this.ValeurCalculEffortTranchant.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCalculPressionDifferentielle:
                    this.ValeurCalculPressionDifferentielle.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.PressionVerticaleTerresCotePoussee :
                    this.PressionVerticaleTerresCotePoussee.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.PressionVerticaleTerresCoteButee:
                    this.PressionVerticaleTerresCoteButee.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.EffortVerticalTirants:
                    this.EffortVerticalTirants.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.EffortVerticalForcesLineaires:
                    this.EffortVerticalForcesLineaires.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCalculEffortDeVoute:
                    this.ValeurCalculEffortDeVoute.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCalculEffortNormal:
                    this.ValeurCalculEffortNormal.Value = valeur.Value;
                    break;
                default :
                    base.SetDataColonne(colonne, valeur);
                    break;
            }
        }
        /// résume :
        /// Copie toutes les valeurs ELU d'une ligne dans la ligne actuelle.
        public override void CopyFrom(LigneResultatsELS source)
        {
            // The base copy runs for every source. The ELU quantities below are copied only when
            // the source is itself an ELU row, so copying from a plain ELS row leaves them
            // unchanged.
            base.CopyFrom(source);

            // S'assurer que c'est une ligne avec valeurs ELU.
            if (source is LigneResultatsELU)
            {
                // Each quantity is copied through Data.CopyFrom on the object this row already
                // holds, so the reference in this row is kept rather than replaced.
                this.ValeurCalculMomentFlechissant.CopyFrom(((LigneResultatsELU)source).ValeurCalculMomentFlechissant);
                this.ValeurCalculEffortTranchant.CopyFrom(((LigneResultatsELU)source).ValeurCalculEffortTranchant);
                this.ValeurCalculPressionDifferentielle.CopyFrom(((LigneResultatsELU)source).ValeurCalculPressionDifferentielle);
                this.ValeurCalculEffortDeVoute.CopyFrom(((LigneResultatsELU)source).ValeurCalculEffortDeVoute);
                this.PressionVerticaleTerresCotePoussee.CopyFrom(((LigneResultatsELU)source).PressionVerticaleTerresCotePoussee);
                this.PressionVerticaleTerresCoteButee.CopyFrom(((LigneResultatsELU)source).PressionVerticaleTerresCoteButee);
                this.EffortVerticalTirants.CopyFrom(((LigneResultatsELU)source).EffortVerticalTirants);
                this.EffortVerticalForcesLineaires.CopyFrom(((LigneResultatsELU)source).EffortVerticalForcesLineaires);
                
                this.ValeurCalculEffortNormal.CopyFrom(((LigneResultatsELU)source).ValeurCalculEffortNormal);
            }
        }

        /// <summary>
        /// Convertit la ligne de données de résultats ELS en ELU
        /// </summary>
        /// <param name="els">Ligne résultats ELS à convertir en résultats ELU</param>
        /// <returns>Ligne résultats ELU</returns>
        public static LigneResultatsELU ELSToELU(LigneResultatsELS els)
        {
            // The parameterless constructor supplies labelled Data objects. Those with no property
            // of the same name on LigneResultatsELS keep these defaults in the returned row.
            LigneResultatsELU elu = new LigneResultatsELU();

            //copie les propriétés et les champs

            // Copie les propriétés
            foreach (var prop in typeof(LigneResultatsELU).GetProperties())
            {
                // Si les propriétés ont le même nom
                if (Array.Exists(typeof(LigneResultatsELS).GetProperties(), p => p.Name == prop.Name))
                {
                    // LigneResultatsELU derives from LigneResultatsELS, so every ELS property name
                    // also exists here. Each writable one is set on elu to the object read from
                    // els, which means that for Data properties elu ends up holding the very
                    // objects els holds.
                    if (typeof(LigneResultatsELU).GetProperty(prop.Name).CanWrite)
                    {
                        typeof(LigneResultatsELU).GetProperty(prop.Name).SetValue(elu, typeof(LigneResultatsELU).GetProperty(prop.Name).GetValue(els, null), null);
                    }
                }
            }

            // Copie les members
            foreach (var me in typeof(LigneResultatsELU).GetMembers())
            {
                // Si les members ont le même nom
                if (Array.Exists(typeof(LigneResultatsELS).GetMembers(), p => p.Name == me.Name))
                {
                    if (!typeof(LigneResultatsELU).GetMember(me.Name).IsReadOnly)
                    {
                        typeof(LigneResultatsELU).GetMember(me.Name).SetValue(typeof(LigneResultatsELU).GetMember(me.Name).GetValue(0), 0);
                    }
                }
            }

            // The result combines the values read from els with the constructor defaults for the
            // quantities that exist only on ELU rows.
            return elu;
        }

        /// <summary>
        /// fieldAccessor selects the same Data field on this row and on both neighbours, and target
        /// is the level at which to interpolate. If either neighbour's field is void, this field is
        /// only marked void and keeps its previous value.
        /// </summary>
        public void InterpolateField(Func<LigneResultatsELU, Data> fieldAccessor, double target, LigneResultatsELU previousLine, LigneResultatsELU nextLine)
        {
            if (fieldAccessor(previousLine).IsVoid || fieldAccessor(nextLine).IsVoid)
            {
                fieldAccessor(this).IsVoid = true;
                return;
            }
            // target is not checked against the two levels. A target outside them is extrapolated
            // along the same straight line.
            fieldAccessor(this).Value = InterpolateValue(previousLine.Niveau.Value, nextLine.Niveau.Value, target, fieldAccessor(previousLine).Value, fieldAccessor(nextLine).Value);
        }

        private double InterpolateValue(double previousZ, double nextZ, double targetZ, double previousValue, double nextValue)
        {
            // When both neighbours sit at the same level, the result is 0 rather than either
            // neighbour's value.
            if ((nextZ - previousZ) == 0)   // évite division par 0
            {
                return 0;
            }
            // Example: previousZ 2, nextZ 4, targetZ 3, with values 10 and 20, gives 10 + (20 −
            // 10) × (3 − 2) / (4 − 2) = 15. With targetZ equal to previousZ, the result is exactly
            // previousValue.
            return previousValue + (nextValue - previousValue) * (targetZ - previousZ) / (nextZ - previousZ);
        }

    }

}
