/*
 * Holds one row of results for a single level (Niveau), with left and right soil states and one
 * Data object per numeric column. The parameterless constructor creates every column's Data with a
 * symbol, a data type and a flag. The numeric constructor depends on those objects already
 * existing and only writes their values. It also derives the differential pressure and converts
 * integer soil codes through getEtatFromInt. GetDataColonne and SetDataColonne give access by
 * EnumColonnesResultats. CopyFrom copies a whole row into this row's existing Data objects.
 */
using System;
using KReaBusinessLibrary.ConvertibleData;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.Resultats
{
    /// <summary>
    /// Lets XmlSerializer write and read LigneResultatsELU instances wherever a LigneResultatsELS
    /// is declared, such as in a collection typed on this base class.
    /// </summary>
    [XmlInclude(typeof(LigneResultatsELU))]
    public class LigneResultatsELS
    {
        #region Public properties

        //================================Colonne0
        public Data Niveau { get; set; }

        //================================Colonne1
        public Data Rotation { get; set; }

        //================================Colonne2
        public Data Deplacement { get; set; }

        //================================Colonne3
        public Data ValeurCaracteristiqueMomentFlechissant { get; set; }

        //================================Colonne4
        public Data ValeurCaracteristiqueEffortTranchant { get; set; }

        //================================Colonne5
        public EnumEtatSol EtatSolGauche { get; set; }

        //================================Colonne6
        public EnumEtatSol EtatSolDroite { get; set; }

        //================================Colonne7
        public Data ValeurCaracteristiquePressionHorizontaleGauche { get; set; }

        //================================Colonne8
        public Data ValeurCaracteristiquePressionHorizontaleDroite { get; set; }

        //================================Colonne9
        public Data ValeurCaracteristiquePressionEauGauche { get; set; }

        //================================Colonne10
        public Data ValeurCaracteristiquePressionEauDroite { get; set; }

        //================================Colonne11
        public Data ValeurCaracteristiquePressionVerticaleGauche { get; set; }

        //================================Colonne12
        public Data ValeurCaracteristiquePressionVerticaleDroite { get; set; }

        //================================Colonne13
        public Data ValeurCaracteristiquePousseeMobilisableGauche { get; set; }

        //================================Colonne14
        public Data ValeurCaracteristiquePousseeMobilisableDroite { get; set; }

        //================================Colonne15
        public Data ValeurCaracteristiqueButeeMobilisableGauche { get; set; }

        //================================Colonne16
        public Data ValeurCaracteristiqueButeeMobilisableDroite { get; set; }

        //================================Colonne17
        public Data ValeurCaracteristiquePressionDifferentielle { get; set; }

        //================================Colonne18 DEPRECATED
        [Obsolete]
        public Data ValeurCaracteristiquePressionVoute { get; set; }

        //================================Colonne19
        public Data PressionInitialeTerresGauche { get; set; }

        //================================Colonne20
        public Data PressionInitialeTerresDroite { get; set; }

        // Colonne 21
        public Data ValeurCaracteristiqueEffortNormal { get; set; }

        // Colonne 22
        public Data ValeurCaracteristiqueEffortDeVoute { get; set; }
        #endregion

        #region Public enums
        /// <summary>
        /// Keys for GetDataColonne and SetDataColonne. The member order does not follow the Colonne
        /// numbers on the properties: ValeurCaracteristiqueEffortDeVoute comes before
        /// ValeurCaracteristiqueEffortNormal, and the soil state columns have no member. An integer
        /// cast of a member therefore is not a column index. Only the first twenty members, down to
        /// PressionInitialeTerresDroite, are handled by this class's switches.
        /// </summary>
        public enum EnumColonnesResultats {
            Niveau,
            Rotation,
            Deplacement,
            ValeurCaracteristiqueMomentFlechissant,
            ValeurCaracteristiqueEffortTranchant,
            ValeurCaracteristiquePressionHorizontaleGauche,
            ValeurCaracteristiquePressionHorizontaleDroite,
            ValeurCaracteristiquePressionEauGauche,
            ValeurCaracteristiquePressionEauDroite,
            ValeurCaracteristiquePressionVerticaleGauche,
            ValeurCaracteristiquePressionVerticaleDroite,
            ValeurCaracteristiquePousseeMobilisableGauche,
            ValeurCaracteristiquePousseeMobilisableDroite,
            ValeurCaracteristiqueButeeMobilisableGauche,
            ValeurCaracteristiqueButeeMobilisableDroite,
            ValeurCaracteristiquePressionDifferentielle,
            ValeurCaracteristiqueEffortDeVoute,
            ValeurCaracteristiqueEffortNormal,
            PressionInitialeTerresGauche,
            PressionInitialeTerresDroite,
            /// <summary>
            /// This member and the ones after it have no case in this class, so passing them to
            /// GetDataColonne or SetDataColonne throws ArgumentException unless a derived class
            /// overrides those methods.
            /// </summary>
            ValeurCalculMomentFlechissant,
            ValeurCalculEffortTranchant,
            ValeurCalculPressionDifferentielle,
            PressionVerticaleTerresCotePoussee,
            PressionVerticaleTerresCoteButee,
            EffortVerticalTirants,
            EffortVerticalForcesLineaires,
            ValeurCalculEffortDeVoute,
            ValeurCalculEffortNormal,

            // les nouveautés (Note : LigneResultatsELU)
            ValeurContreButeeMobilisable,
            /// <summary>
            /// ValeurContreButeeMobilisable, this member and the next have no property here. Like
            /// the ValeurCalcul members, they reach the default case of the switches below.
            /// </summary>
            ValeurContreButeeActiveDisponible,
            ValeurContreButeePassiveDisponible,
        }

        public enum EnumDeplacementRotation
        {
            Deplacement,
            Rotation
        }

        public enum EnumEffortTranchantEffortNormal
        {
            EffortTranchant,
            EffortNormal
        }

        public enum EnumMomentEffortDeVoute
        {
            Moment,
            EffortDeVoute
        }

        /// <summary>
        /// The declaration order (Excave, Pousse, Decolle, ...) differs from the integer codes that
        /// getEtatFromInt reads (-2, 0, -1, ...). The underlying numeric value of a member is
        /// therefore not the code in the input. NotSet is the state a row starts with and the
        /// fallback for any unknown code.
        /// </summary>
        public enum EnumEtatSol
        {
            Excave,
            Pousse,
            Decolle,
            Elastique,
            Butee,
            NotSet
        }

        public enum EnumPressionTerreEau
        {
            Differentielle,
            Decomposee
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Every numeric property except the obsolete ValeurCaracteristiquePressionVoute gets a
        /// Data object here. That obsolete property stays null unless something assigns it. The
        /// numeric constructor, SetDataColonne and CopyFrom all write through these objects, so
        /// they rely on this constructor having run first.
        /// </summary>
        public LigneResultatsELS()
        {
            // needed for XML serialization
            this.Niveau = DataHelper.GetInitializedData(this.Niveau, "z", EnumDataType.DistanceCote, false);
            // GetInitializedData receives the current property value, which is still null at this
            // point because the auto-properties have no initializers. The symbol, EnumDataType and
            // flag passed here become the metadata of the column.
            this.Rotation = DataHelper.GetInitializedData(this.Rotation, "r", EnumDataType.Rotation, false);
            this.Deplacement = DataHelper.GetInitializedData(this.Deplacement, "d", EnumDataType.PetiteDistance, false);
            this.ValeurCaracteristiqueMomentFlechissant = DataHelper.GetInitializedData(this.ValeurCaracteristiqueMomentFlechissant, "M,k", EnumDataType.Moment, true);
            this.ValeurCaracteristiqueEffortTranchant = DataHelper.GetInitializedData(this.ValeurCaracteristiqueEffortTranchant, "V,k", EnumDataType.Effort, true);
            this.EtatSolGauche = EnumEtatSol.NotSet;
            this.EtatSolDroite = EnumEtatSol.NotSet;
            // Left and right columns share the same symbol, "ph,k" here. The same holds for u,k,
            // σv’,k, pa,k, pb,k and p0. The symbol alone does not tell the two sides apart; only
            // the property does.
            this.ValeurCaracteristiquePressionHorizontaleGauche = DataHelper.GetInitializedData(this.ValeurCaracteristiquePressionHorizontaleGauche, "ph,k", EnumDataType.Pression, true);
            this.ValeurCaracteristiquePressionHorizontaleDroite = DataHelper.GetInitializedData(this.ValeurCaracteristiquePressionHorizontaleDroite, "ph,k", EnumDataType.Pression, true);
            this.ValeurCaracteristiquePressionEauGauche = DataHelper.GetInitializedData(this.ValeurCaracteristiquePressionEauGauche, "u,k", EnumDataType.Pression, true);
            this.ValeurCaracteristiquePressionEauDroite = DataHelper.GetInitializedData(this.ValeurCaracteristiquePressionEauDroite, "u,k", EnumDataType.Pression, true);
            this.ValeurCaracteristiquePressionVerticaleGauche = DataHelper.GetInitializedData(this.ValeurCaracteristiquePressionVerticaleGauche, "σv’,k", EnumDataType.Pression, true);
            this.ValeurCaracteristiquePressionVerticaleDroite = DataHelper.GetInitializedData(this.ValeurCaracteristiquePressionVerticaleDroite, "σv’,k", EnumDataType.Pression, true);
            this.ValeurCaracteristiquePousseeMobilisableGauche = DataHelper.GetInitializedData(this.ValeurCaracteristiquePousseeMobilisableGauche, "pa,k", EnumDataType.Pression, true);
            this.ValeurCaracteristiquePousseeMobilisableDroite = DataHelper.GetInitializedData(this.ValeurCaracteristiquePousseeMobilisableDroite, "pa,k", EnumDataType.Pression, true);
            this.ValeurCaracteristiqueButeeMobilisableGauche = DataHelper.GetInitializedData(this.ValeurCaracteristiqueButeeMobilisableGauche, "pb,k", EnumDataType.Pression, true);
            this.ValeurCaracteristiqueButeeMobilisableDroite = DataHelper.GetInitializedData(this.ValeurCaracteristiqueButeeMobilisableDroite, "pb,k", EnumDataType.Pression, true);
            // Unlike the other force-like columns, the EffortDeVoute column is typed
            // PoidsSurfacique and its flag is false.
            this.ValeurCaracteristiqueEffortDeVoute = DataHelper.GetInitializedData(this.ValeurCaracteristiqueEffortDeVoute, "fv,k", EnumDataType.PoidsSurfacique, false);
            this.PressionInitialeTerresGauche = DataHelper.GetInitializedData(this.PressionInitialeTerresGauche, "p0", EnumDataType.Pression, true);
            this.PressionInitialeTerresDroite = DataHelper.GetInitializedData(this.PressionInitialeTerresDroite, "p0", EnumDataType.Pression, true);
            this.ValeurCaracteristiquePressionDifferentielle = DataHelper.GetInitializedData(this.ValeurCaracteristiquePressionDifferentielle, "Pd,k", EnumDataType.Pression, true);
            this.ValeurCaracteristiqueEffortNormal = DataHelper.GetInitializedData(this.ValeurCaracteristiqueEffortNormal, "fN,k", EnumDataType.Effort, true);
        }

        /// <summary>
        /// Chains to this() so that each Data object exists before its Value is assigned; without
        /// the chain these assignments would throw NullReferenceException. The parameters map in
        /// order onto columns 0 to 20, with fvte feeding EffortDeVoute and N feeding EffortNormal.
        /// </summary>
        public LigneResultatsELS(double niveau, double rotation, double deplacement, double momentk,
            double tranchantk, int etatSolG, int etatSolD, double phG, double phD, double pwG, double pwD,
            double sigG, double sigD, double paG, double paD, double pbG, double pbD, double fvte, double p0G,
            double p0D, double N )
            : this()
        {
            this.Niveau.Value = niveau;
            this.Rotation.Value = rotation;
            this.Deplacement.Value = deplacement;
            this.ValeurCaracteristiqueMomentFlechissant.Value = momentk;
            this.ValeurCaracteristiqueEffortTranchant.Value = tranchantk;
            // Integer soil codes are translated, not cast, because the enum's numeric order
            // differs from the codes. For example, etatSolG = -1 gives Decolle, while
            // (EnumEtatSol)(-1) would not be a defined member.
            this.EtatSolGauche = getEtatFromInt(etatSolG);
            this.EtatSolDroite = getEtatFromInt(etatSolD);
            this.ValeurCaracteristiquePressionHorizontaleGauche.Value = phG;
            this.ValeurCaracteristiquePressionHorizontaleDroite.Value = phD;
            this.ValeurCaracteristiquePressionEauGauche.Value = pwG;
            this.ValeurCaracteristiquePressionEauDroite.Value = pwD;
            this.ValeurCaracteristiquePressionVerticaleGauche.Value = sigG;
            this.ValeurCaracteristiquePressionVerticaleDroite.Value = sigD;
            this.ValeurCaracteristiquePousseeMobilisableGauche.Value = paG;
            this.ValeurCaracteristiquePousseeMobilisableDroite.Value = paD;
            this.ValeurCaracteristiqueButeeMobilisableGauche.Value = pbG;
            this.ValeurCaracteristiqueButeeMobilisableDroite.Value = pbD;
            this.ValeurCaracteristiqueEffortDeVoute.Value = fvte;
            this.PressionInitialeTerresGauche.Value = p0G;
            this.PressionInitialeTerresDroite.Value = p0D;
            // The differential pressure is not a parameter; it is derived as the right-minus-left
            // water pressure plus the right-minus-left horizontal pressure. With pwG = 5, pwD =
            // 20, phG = 10 and phD = 30, the result is (20 - 5) + (30 - 10) = 35. Only the value
            // is set here; a later change to any of the four inputs through SetDataColonne does
            // not recompute it.
            this.ValeurCaracteristiquePressionDifferentielle.Value = pwD - pwG + (phD - phG);
            this.ValeurCaracteristiqueEffortNormal.Value = N;
        }

        /// <summary>
        /// Maps integer codes to soil states: -2 gives Excave, -1 Decolle, 0 Pousse, 1 Elastique
        /// and 2 Butee. Any other value, such as 3 or -5, gives NotSet rather than throwing, so bad
        /// codes pass silently as an unset state.
        /// </summary>
        public static EnumEtatSol getEtatFromInt(int etat)
        {
            switch (etat)
            {
                case -2:
                    return EnumEtatSol.Excave;
                case -1:
                    return EnumEtatSol.Decolle;
                case 0:
                    return EnumEtatSol.Pousse;
                case 1:
                    return EnumEtatSol.Elastique;
                case 2:
                    return EnumEtatSol.Butee;
                default:
                    return EnumEtatSol.NotSet;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Returns a new Data instance built from the selected property, not the property object
        /// itself. Any column without a case throws ArgumentException with the column name. This
        /// includes every ValeurCalcul, vertical effort and ContreButee member. The method is
        /// virtual, so a derived class can answer those columns and defer to this one for the rest.
        /// </summary>
        public virtual Data GetDataColonne(EnumColonnesResultats colonne)
        {
            Data resu;
            switch (colonne)
            {
                case EnumColonnesResultats.Niveau:
                    resu = this.Niveau;
                    break;
                case EnumColonnesResultats.Rotation:
                    resu = this.Rotation;
                    break;
                case EnumColonnesResultats.Deplacement:
                    resu = this.Deplacement;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueMomentFlechissant:
                    resu = this.ValeurCaracteristiqueMomentFlechissant;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueEffortTranchant:
                    resu = this.ValeurCaracteristiqueEffortTranchant;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePressionHorizontaleGauche:
                    resu = this.ValeurCaracteristiquePressionHorizontaleGauche;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePressionHorizontaleDroite:
                    resu = this.ValeurCaracteristiquePressionHorizontaleDroite;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePressionEauGauche:
                    resu = this.ValeurCaracteristiquePressionEauGauche;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePressionEauDroite:
                    resu = this.ValeurCaracteristiquePressionEauDroite;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePressionVerticaleGauche:
                    resu = this.ValeurCaracteristiquePressionVerticaleGauche;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePressionVerticaleDroite:
                    resu = this.ValeurCaracteristiquePressionVerticaleDroite;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePousseeMobilisableGauche:
                    resu = this.ValeurCaracteristiquePousseeMobilisableGauche;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePousseeMobilisableDroite:
                    resu = this.ValeurCaracteristiquePousseeMobilisableDroite;
                    break;
                // The case order follows neither the enum nor the properties; it only matters that
                // each handled member appears once.
                case EnumColonnesResultats.ValeurCaracteristiqueEffortNormal:
                    resu = this.ValeurCaracteristiqueEffortNormal;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueButeeMobilisableGauche:
                    resu = this.ValeurCaracteristiqueButeeMobilisableGauche;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueButeeMobilisableDroite:
                    resu = this.ValeurCaracteristiqueButeeMobilisableDroite;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePressionDifferentielle:
                    resu = this.ValeurCaracteristiquePressionDifferentielle;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueEffortDeVoute:
                    resu = this.ValeurCaracteristiqueEffortDeVoute;
                    break;
                case EnumColonnesResultats.PressionInitialeTerresGauche:
                    resu = this.PressionInitialeTerresGauche;
                    break;
                case EnumColonnesResultats.PressionInitialeTerresDroite:
                    resu = this.PressionInitialeTerresDroite;
                    break;
                default:
                    throw new ArgumentException(colonne.ToString() + " : cette colonne n'existe pas.");
            }
            // The constructor call happens after the switch, so an unknown column throws before
            // any Data is created.
            return new Data(resu);
        }

        /// <summary>
        /// Assigns only Value onto the existing Data object of the column. The symbol, type and
        /// flag set by the constructor are left as they were, whatever metadata valeur carries. A
        /// null valeur throws NullReferenceException. The handled and rejected columns match
        /// GetDataColonne exactly.
        /// </summary>
        public virtual void SetDataColonne(EnumColonnesResultats colonne, Data valeur)
        {
            switch (colonne)
            {
                case EnumColonnesResultats.Niveau:
                    this.Niveau.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.Rotation:
                    this.Rotation.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.Deplacement:
                    this.Deplacement.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueMomentFlechissant:
                    this.ValeurCaracteristiqueMomentFlechissant.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueEffortTranchant:
                    this.ValeurCaracteristiqueEffortTranchant.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePressionHorizontaleGauche:
                    this.ValeurCaracteristiquePressionHorizontaleGauche.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePressionHorizontaleDroite:
                    this.ValeurCaracteristiquePressionHorizontaleDroite.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePressionEauGauche:
                    this.ValeurCaracteristiquePressionEauGauche.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePressionEauDroite:
                    this.ValeurCaracteristiquePressionEauDroite.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePressionVerticaleGauche:
                    this.ValeurCaracteristiquePressionVerticaleGauche.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePressionVerticaleDroite:
                    this.ValeurCaracteristiquePressionVerticaleDroite.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePousseeMobilisableGauche:
                    this.ValeurCaracteristiquePousseeMobilisableGauche.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiquePousseeMobilisableDroite:
                    this.ValeurCaracteristiquePousseeMobilisableDroite.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueEffortNormal:
                    this.ValeurCaracteristiqueEffortNormal.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueButeeMobilisableGauche:
                    this.ValeurCaracteristiqueButeeMobilisableGauche.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueButeeMobilisableDroite:
                    this.ValeurCaracteristiqueButeeMobilisableDroite.Value = valeur.Value;
                    break;
                // Writing the differential pressure directly overrides the value the numeric
                // constructor derived from the water and horizontal pressures. Nothing here keeps
                // the two consistent.
                case EnumColonnesResultats.ValeurCaracteristiquePressionDifferentielle:
                    this.ValeurCaracteristiquePressionDifferentielle.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueEffortDeVoute:
                    this.ValeurCaracteristiqueEffortDeVoute.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.PressionInitialeTerresGauche:
                    this.PressionInitialeTerresGauche.Value = valeur.Value;
                    break;
                case EnumColonnesResultats.PressionInitialeTerresDroite:
                    this.PressionInitialeTerresDroite.Value = valeur.Value;
                    break;
                // Same message and exception type as GetDataColonne, so callers can treat an
                // unsupported column the same way for reads and writes.
                default:
                    throw new ArgumentException(colonne.ToString() + " : cette colonne n'existe pas.");
            }

        }

        /// <summary>
        /// Copies column by column into this row's own Data objects through Data.CopyFrom, rather
        /// than reassigning references, and assigns the two soil state enums directly. The source
        /// must be non-null with non-null Data properties. The obsolete
        /// ValeurCaracteristiquePressionVoute is not copied. Being virtual, a derived class can
        /// extend the copy with its extra columns.
        /// </summary>
        public virtual void CopyFrom(LigneResultatsELS source)
        {
            this.Niveau.CopyFrom(source.Niveau);
            this.Rotation.CopyFrom(source.Rotation);
            this.Deplacement.CopyFrom(source.Deplacement);
            this.ValeurCaracteristiqueMomentFlechissant.CopyFrom(source.ValeurCaracteristiqueMomentFlechissant);
            this.ValeurCaracteristiqueEffortTranchant.CopyFrom(source.ValeurCaracteristiqueEffortTranchant);
            // The soil states are plain enum values, so a direct assignment is enough here.
            this.EtatSolGauche = source.EtatSolGauche;
            this.EtatSolDroite = source.EtatSolDroite;
            this.ValeurCaracteristiquePressionHorizontaleGauche.CopyFrom(source.ValeurCaracteristiquePressionHorizontaleGauche);
            this.ValeurCaracteristiquePressionHorizontaleDroite.CopyFrom(source.ValeurCaracteristiquePressionHorizontaleDroite);
            this.ValeurCaracteristiquePressionEauGauche.CopyFrom(source.ValeurCaracteristiquePressionEauGauche);
            this.ValeurCaracteristiquePressionEauDroite.CopyFrom(source.ValeurCaracteristiquePressionEauDroite);
            this.ValeurCaracteristiquePressionVerticaleGauche.CopyFrom(source.ValeurCaracteristiquePressionVerticaleGauche);
            this.ValeurCaracteristiquePressionVerticaleDroite.CopyFrom(source.ValeurCaracteristiquePressionVerticaleDroite);
            this.ValeurCaracteristiquePousseeMobilisableGauche.CopyFrom(source.ValeurCaracteristiquePousseeMobilisableGauche);
            this.ValeurCaracteristiquePousseeMobilisableDroite.CopyFrom(source.ValeurCaracteristiquePousseeMobilisableDroite);
            this.ValeurCaracteristiqueButeeMobilisableGauche.CopyFrom(source.ValeurCaracteristiqueButeeMobilisableGauche);
            this.ValeurCaracteristiqueButeeMobilisableDroite.CopyFrom(source.ValeurCaracteristiqueButeeMobilisableDroite);
            this.ValeurCaracteristiquePressionDifferentielle.CopyFrom(source.ValeurCaracteristiquePressionDifferentielle);
            this.ValeurCaracteristiqueEffortDeVoute.CopyFrom(source.ValeurCaracteristiqueEffortDeVoute);
            this.ValeurCaracteristiqueEffortNormal.CopyFrom(source.ValeurCaracteristiqueEffortNormal);
            this.PressionInitialeTerresGauche.CopyFrom(source.PressionInitialeTerresGauche);
            this.PressionInitialeTerresDroite.CopyFrom(source.PressionInitialeTerresDroite);
        }
        #endregion

        #region Public proprerties

        /// <summary>
        /// A computed display text for the left soil state through LocalizedString. XmlIgnore keeps
        /// it out of serialized output; since it has no setter, only EtatSolGauche carries the
        /// state in XML.
        /// </summary>
        [XmlIgnore]
        public string LocalizedEtatSolGauche { get { return this.EtatSolGauche.LocalizedString(); } }

        /// <summary>
        /// The right-side counterpart, also excluded from XML. Its text follows EtatSolDroite,
        /// which starts as NotSet after the parameterless constructor.
        /// </summary>
        [XmlIgnore]
        public string LocalizedEtatSolDroite { get { return this.EtatSolDroite.LocalizedString(); } }
        #endregion
    }
}
