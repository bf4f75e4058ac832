/*
 * Extends the ELU result row for the MEL case with three counter-thrust values: mobilisable,
 * active available and passive available, each an Effort Data. The value constructor turns sixteen
 * doubles into the inherited Data properties and creates the remaining inherited ones without a
 * value. GetDataColonne, SetDataColonne and CopyFrom handle the three new columns themselves and
 * pass every other column to the base class. Columns are therefore addressed through the shared
 * LigneResultatsELS.EnumColonnesResultats enumeration.
 */
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Resultats
{
    public class LigneResultatsELUMEL : LigneResultatsELU
    {
        /// <summary>
        /// Contre butée mobilisable.
        /// </summary>
        public Data ValeurContreButeeMobilisable { get; set; }

        /// <summary>
        /// Contre butée active disponible.
        /// </summary>
        public Data ValeurContreButeeActiveDisponible { get; set; }

        /// <summary>
        /// Contre butée passive disponible.
        /// </summary>
        public Data ValeurContreButeePassiveDisponible { get; set; }

        /// <summary>
        /// Only the three counter-thrust properties are built here. Inherited properties keep
        /// whatever the implicit base constructor gives them.
        /// </summary>
        public LigneResultatsELUMEL()
        {
            //ELU
            ValeurContreButeeMobilisable = DataHelper.GetInitializedData(ValeurContreButeeMobilisable, "Pcb", EnumDataType.Effort);
            ValeurContreButeeActiveDisponible = DataHelper.GetInitializedData(ValeurContreButeeActiveDisponible, "Pcda", EnumDataType.Effort);
            ValeurContreButeePassiveDisponible = DataHelper.GetInitializedData(ValeurContreButeePassiveDisponible, "Pcdb", EnumDataType.Effort);
        }

        /// <summary>
        /// Constructeur d'une ligne de résultats ELU MEL.
        /// </summary>
        public LigneResultatsELUMEL(double Z, double Md, double Vd, double phkG, double phkD, double ukG, double ukD, double pakG,
                                    double pakD, double pbkG, double pbkD, double pd_eff, double sigvG, double sigvD, double pvte, double N)
        {
            // Each double goes to one property with a display symbol and unit type. Parameters
            // ending in G feed the Gauche property and those ending in D feed the Droite property.
            // pd_eff feeds the design differential pressure, pvte the vault effort, and N the
            // design normal force.
            Niveau = DataHelper.GetInitializedData(Niveau, "z", Z, EnumDataType.DistanceCote, false);
            ValeurCalculMomentFlechissant = DataHelper.GetInitializedData(ValeurCalculMomentFlechissant, "M,d", Md, EnumDataType.Moment);
            ValeurCalculEffortTranchant = DataHelper.GetInitializedData(ValeurCalculEffortTranchant, "V,d", Vd, EnumDataType.Effort);

            ValeurCalculPressionDifferentielle = DataHelper.GetInitializedData(ValeurCalculPressionDifferentielle, "P,d", pd_eff, EnumDataType.Pression);
            ValeurCaracteristiquePressionHorizontaleGauche = DataHelper.GetInitializedData(ValeurCaracteristiquePressionHorizontaleGauche, "ph,k", phkG, EnumDataType.Pression);
            // Left and right entries share one symbol such as "ph,k", so the side is known only
            // from the property, not from the symbol.
            ValeurCaracteristiquePressionHorizontaleDroite = DataHelper.GetInitializedData(ValeurCaracteristiquePressionHorizontaleDroite, "ph,k", phkD, EnumDataType.Pression);
            ValeurCaracteristiquePressionEauGauche = DataHelper.GetInitializedData(ValeurCaracteristiquePressionEauGauche, "u,k", ukG, EnumDataType.Pression);
            ValeurCaracteristiquePressionEauDroite = DataHelper.GetInitializedData(ValeurCaracteristiquePressionEauDroite, "u,k", ukD, EnumDataType.Pression);
            ValeurCaracteristiquePousseeMobilisableGauche = DataHelper.GetInitializedData(ValeurCaracteristiquePousseeMobilisableGauche, "pa,k", pakG, EnumDataType.Pression);
            ValeurCaracteristiquePousseeMobilisableDroite = DataHelper.GetInitializedData(ValeurCaracteristiquePousseeMobilisableDroite, "pa,k", pakD, EnumDataType.Pression);
            ValeurCaracteristiqueButeeMobilisableGauche = DataHelper.GetInitializedData(ValeurCaracteristiqueButeeMobilisableGauche, "pb,k", pbkG, EnumDataType.Pression);
            ValeurCaracteristiqueButeeMobilisableDroite = DataHelper.GetInitializedData(ValeurCaracteristiqueButeeMobilisableDroite, "pb,k", pbkD, EnumDataType.Pression);
            ValeurCaracteristiquePressionVerticaleGauche = DataHelper.GetInitializedData(ValeurCaracteristiquePressionVerticaleGauche, "σv’,k", sigvG, EnumDataType.Pression);
            ValeurCaracteristiquePressionVerticaleDroite = DataHelper.GetInitializedData(ValeurCaracteristiquePressionVerticaleDroite, "σv’,k", sigvD, EnumDataType.Pression);
            ValeurCaracteristiqueEffortDeVoute = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortDeVoute, "fv,d", pvte, EnumDataType.PoidsSurfacique, false);
            ValeurCalculEffortNormal = DataHelper.GetInitializedData(ValeurCalculEffortNormal, "N,d", N, EnumDataType.Effort);

            // The counter-thrust values get no input here and are filled later through
            // SetDataColonne or CopyFrom.
            ValeurContreButeeMobilisable = DataHelper.GetInitializedData(ValeurContreButeeMobilisable, "Pcb", EnumDataType.Effort);
            ValeurContreButeeActiveDisponible = DataHelper.GetInitializedData(ValeurContreButeeActiveDisponible, "Pcda", EnumDataType.Effort);
            ValeurContreButeePassiveDisponible = DataHelper.GetInitializedData(ValeurContreButeePassiveDisponible, "Pcdb", EnumDataType.Effort);

            ValeurCaracteristiqueEffortDeVoute = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortDeVoute, "fv,k", pvte, EnumDataType.PoidsSurfacique, false);

            // The inherited properties not covered by the parameters are still created, with a
            // symbol and type but no value. This covers the vertical earth pressures, the vertical
            // forces from ties and linear loads, rotation, displacement, and the characteristic
            // moment and shear.
            PressionVerticaleTerresCotePoussee = DataHelper.GetInitializedData(PressionVerticaleTerresCotePoussee, "pv1", EnumDataType.Pression);
            PressionVerticaleTerresCoteButee = DataHelper.GetInitializedData(PressionVerticaleTerresCoteButee, "pv2", EnumDataType.Pression);
            EffortVerticalTirants = DataHelper.GetInitializedData(EffortVerticalTirants, "Tv", EnumDataType.Effort);
            EffortVerticalForcesLineaires = DataHelper.GetInitializedData(EffortVerticalForcesLineaires, "Fv", EnumDataType.Effort);
            Rotation = DataHelper.GetInitializedData(Rotation, "r", EnumDataType.Rotation, false);
            Deplacement = DataHelper.GetInitializedData(Deplacement, "d", EnumDataType.PetiteDistance, false);
            ValeurCaracteristiqueMomentFlechissant = DataHelper.GetInitializedData(ValeurCaracteristiqueMomentFlechissant, "M,k", EnumDataType.Moment);
            ValeurCaracteristiqueEffortTranchant = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortTranchant, "V,k", EnumDataType.Effort);

            // Soil state starts as NotSet on both sides, since this constructor has no input for
            // it.
            EtatSolGauche = EnumEtatSol.NotSet;
            EtatSolDroite = EnumEtatSol.NotSet;

            // Initial earth pressures, the characteristic differential pressure and the
            // characteristic normal force are likewise built without values.
            PressionInitialeTerresGauche = DataHelper.GetInitializedData(PressionInitialeTerresGauche, "p0", EnumDataType.Pression);
            PressionInitialeTerresDroite = DataHelper.GetInitializedData(PressionInitialeTerresDroite, "p0", EnumDataType.Pression);
            ValeurCaracteristiquePressionDifferentielle = DataHelper.GetInitializedData(ValeurCaracteristiquePressionDifferentielle, "Pd,k", EnumDataType.Pression);
            ValeurCaracteristiqueEffortNormal = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortNormal, "N,k", EnumDataType.Effort);
        }

        /// <summary>
        /// Permet de récupérer la donnée associée à une colonne.
        /// </summary>
        /// <param name="colonne">La colonne</param>
        /// <returns></returns>
        public override Data GetDataColonne(LigneResultatsELS.EnumColonnesResultats colonne)
        {
            // The three counter-thrust columns are resolved here and any other column falls
            // through to the base implementation. The result is a new Data constructed from the
            // selected property, not the property object itself.
            Data temp;
            switch (colonne)
            {
                case LigneResultatsELS.EnumColonnesResultats.ValeurContreButeeMobilisable:
                    temp = ValeurContreButeeMobilisable;
                    break;
                case LigneResultatsELS.EnumColonnesResultats.ValeurContreButeeActiveDisponible:
                    temp = ValeurContreButeeActiveDisponible;
                    break;
                case LigneResultatsELS.EnumColonnesResultats.ValeurContreButeePassiveDisponible:
                    temp = ValeurContreButeePassiveDisponible;
                    break;
                default:
                    temp = base.GetDataColonne(colonne);
                    break;
            }
            return new Data(temp);
        }

        /// <summary>
        /// Permet d'affecter une donnée à une colonne.
        /// </summary>
        /// <param name="colonne">La colonne</param>
        /// <param name="valeur">La donnée</param>
        public override void SetDataColonne(LigneResultatsELS.EnumColonnesResultats colonne, Data valeur)
        {
            // Only Value is written onto the existing Data object, so the symbol and unit type set
            // at construction stay unchanged. valeur must be non-null for these three columns.
            switch (colonne)
            {
                case LigneResultatsELS.EnumColonnesResultats.ValeurContreButeeMobilisable:
                    ValeurContreButeeMobilisable.Value = valeur.Value;
                    break;
                case LigneResultatsELS.EnumColonnesResultats.ValeurContreButeeActiveDisponible:
                    ValeurContreButeeActiveDisponible.Value = valeur.Value;
                    break;
                case LigneResultatsELS.EnumColonnesResultats.ValeurContreButeePassiveDisponible:
                    ValeurContreButeePassiveDisponible.Value = valeur.Value;
                    break;
                default:
                    base.SetDataColonne(colonne, valeur);
                    break;
            }
        }

        /// <summary>
        /// Permet de copier les valeurs d'une ligne de base
        /// </summary>
        /// <param name="source">La ligne de référence</param>
        public override void CopyFrom(LigneResultatsELS source)
        {
            // Base values are copied first. The three counter-thrust values are copied only when
            // the source is also a MEL row; from any other source type they keep their current
            // values.
            base.CopyFrom(source);
            if (source is LigneResultatsELUMEL)
            {
                // CopyFrom writes into the Data instances this row already owns instead of
                // replacing them with the source's objects.
                ValeurContreButeeMobilisable.CopyFrom(((LigneResultatsELUMEL)source).ValeurContreButeeMobilisable);
                ValeurContreButeeActiveDisponible.CopyFrom(((LigneResultatsELUMEL)source).ValeurContreButeeActiveDisponible);
                ValeurContreButeePassiveDisponible.CopyFrom(((LigneResultatsELUMEL)source).ValeurContreButeePassiveDisponible);
            }
        }
    }
}
