/*
 * Models a phase action that redefines one soil layer: it names an existing soil of the project
 * and holds an edited copy that carries the new parameters. The chosen soil is kept as a Guid and
 * resolved lazily against the active soils of the parent phase, with the result cached. Reading
 * the edited copy refreshes its colour, top level and number from the resolved soil.
 * CheckIntegrity drops a choice that is no longer among the available soils, forces the
 * non-editable parameters back to the source values and gathers the copy's errors. The two level
 * methods read the calculated geometry, and InitFromDataLineDescriptor fills the action from
 * "COUCHE" then "COEFF" text lines.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;


namespace KReaBusinessLibrary.Actions
{
    public class ActionRedefinitionCouchesSols : KReaAction, ISoilAction
    {
        /// <summary>
        /// Computed from the action's place in the phasing by GetNumeroActionInPhasage rather than
        /// stored, so it is kept out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public override int NumeroAction
        {
            get { return GetNumeroActionInPhasage<ActionRedefinitionCouchesSols>(); }
        }

        public SoilDesignValues DesignValues { get; set; }

        /// <summary>
        /// Backing field for the edited soil. The getter of SolApresModifications writes into it,
        /// and CheckIntegrity and SetInmutableValues write into it too.
        /// </summary>
        private Soil _solApresModif;
        /// <summary>
        /// Identity of the soil to modify and the only real record of the choice; Guid.Empty means
        /// no soil is chosen.
        /// </summary>
        private Guid _guidSolAModifier;
        /// <summary>
        /// Cache of the soil last resolved from _guidSolAModifier. It is refilled only when its
        /// Identifiant no longer matches the Guid.
        /// </summary>
        private Soil _solAModifie;

        public Soil SolAModifier
        {
            get
            {
                // An empty Guid short-circuits to null without touching the parent phase, so an
                // action with no choice can be read even when ParentPhase is not set.
                if( _guidSolAModifier == Guid.Empty )
                {
                    return null;
                }

                // Cache hit: the same Soil instance is returned until the setter stores a
                // different Guid.
                if( _solAModifie != null && _solAModifie.Identifiant == _guidSolAModifier )
                {
                    return _solAModifie;
                }

                // On retrouve le sol à modifier dans la liste des sols utilisés pour cette action
                // (on ne prend pas la liste complète des sols du projet pour éviter de faire une boucle du type "Je veux changer le sol A en sol B" mais "oh le sol B est utilisé dans une autre action"
                // qui nous mènerait à "OK je change les deux => l'autre action qui utilisait A utilise désormais B et tu va vouloir les changer aussi ... bref ca ne finit pas!
                foreach( Soil sol in ParentPhase.ParentPhasage.ParentDonneesProjet.GetListeSolsActifs( CoteApplication, ParentPhase.NumeroPhase, true, true, false, null ) )
                {
                    // Matching is by Identifiant, not by reference, because the list holds the
                    // project's Soil objects and not the instance that was originally passed to
                    // the setter.
                    if( sol.Identifiant == _guidSolAModifier )
                    {
                        _solAModifie = sol;
                        break;
                    }
                }

                return _solAModifie;
            }
            set
            {
                // Only the Guid is stored; resolution to a Soil instance waits for the next read
                // of the getter.
                if( value != null )
                {
                    _guidSolAModifier = value.Identifiant;
                }
                else
                {
                    _guidSolAModifier = Guid.Empty;
                }
            }
        }


        public Soil SolApresModifications
        {
            get
            {
                // Colour, top level and number always follow the soil being modified, so these
                // values on the edited copy are overwritten on every read.
                if( SolAModifier != null )
                {
                    _solApresModif.Couleur = SolAModifier.Couleur;
                    _solApresModif.NiveauToitCouche.Value = SolAModifier.NiveauToitCouche.Value;
                    _solApresModif.Numero = SolAModifier.Numero;
                }
                return _solApresModif;
            }
            set
            {
                _solApresModif = value;
            }
        }

        public ActionRedefinitionCouchesSols()
        {

        }
        public ActionRedefinitionCouchesSols(Phase parentPhase)
        {
            // The parent phase must be set before anything resolves SolAModifier, because the
            // lookup goes through ParentPhase.ParentPhasage.ParentDonneesProjet.
            this.ParentPhase = parentPhase;

            this.TypeAction = EnumActions.RedefinitionCouchesSols;
            // A new action applies to the Gauche side until CoteApplication is changed or read
            // from a data line.
            this.CoteApplication = EnumCoteParoi.Gauche;
            SolAModifier = null;
            this.SolApresModifications = null;
        }

        /// <summary>
        /// Intentionally empty: the soil characteristics are not moved by the reference value that
        /// the other actions transpose.
        /// </summary>
        public override void Transpose(double refValue)
        {
            // On ne tranpose pas les Données du sol
        }
        public override bool CheckIntegrity()
        {
            // Errors are rebuilt from scratch on each call, so HasError reflects only this run.
            ErrorMessages.Clear();
            if( SolAModifier != null )
            {
                // This lookup passes true as the fifth argument to GetListeSolsActifs, where the
                // SolAModifier getter passes false, so the list of available soils here can differ
                // from the one used for resolution.
                List<Soil> listeSols = ParentPhase.ParentPhasage.ParentDonneesProjet.GetListeSolsActifs( CoteApplication, ParentPhase.NumeroPhase, true, true, true, null );
                // If the chosen soil is not in this list, the choice is cleared so the user has to
                // pick again; the check below then reports the required-field error.
                if( Soil.IsSolInListSols( SolAModifier, listeSols ) == false )
                {
                    // Si le sol n'appartient pas à la liste des sols DISPO => il faut refaire le choix
                    SolAModifier = null;
                }
            }
            if( SolAModifier == null )
            {
                // A null key is passed to AddError; the message key is the common mandatory-field
                // error.
                AddError( null, "CommonErrors.ErreurChampObligatoire" );
            }
            else if( SolApresModifications != null )
            {
                // The non-editable values are copied before the copy is validated, so its own
                // CheckIntegrity runs on the source's unit weights and coefficients rather than on
                // stale ones.
                SetInmutableValues();
                SolApresModifications.CheckIntegrity( null, false );
                // _solAModifie can be used directly here: SolAModifier is non-null on this branch,
                // and its getter always returns _solAModifie in that case. After the copy's check,
                // its name and colour are set again from the source.
                _solApresModif.Nom = _solAModifie.Nom;
                _solApresModif.Couleur = _solAModifie.Couleur;
                // The edited soil's errors are merged into this action's list, so any error in the
                // copy makes this method return false.
                ErrorMessages.AddRange( _solApresModif.ErrorMessages );
            }
            return !HasError;
        }

        /// <summary>
        /// Locks the parameters that this action does not let the user redefine to the values of
        /// the soil being modified.
        /// </summary>
        private void SetInmutableValues()
        {
            if( SolAModifier != null )
            {
                _solApresModif.PoidsVolumiqueDejauge.Value = SolAModifier.PoidsVolumiqueDejauge.Value;
                _solApresModif.PoidsVolumiqueHumide.Value = SolAModifier.PoidsVolumiqueHumide.Value;
                _solApresModif.CoefficientPousseeTerreRepos.Value = SolAModifier.CoefficientPousseeTerreRepos.Value;
                // When paramAvances is true, the recompression, decompression and
                // cohesion-increment values of the edited copy are kept as entered instead of
                // being reset from the source.
                if( _solApresModif.paramAvances == false )
                {
                    _solApresModif.CoefficientRecompression.Value = SolAModifier.CoefficientRecompression.Value;
                    _solApresModif.CoefficientDecompression.Value = SolAModifier.CoefficientDecompression.Value;
                    _solApresModif.IncrementCohesion.Value = SolAModifier.IncrementCohesion.Value;
                }
            }
        }

        /// <summary>
        /// Returns the top level of the modified soil as found in the calculated geometry of the
        /// parent phase on the given side, wrapped in a new Data object.
        /// </summary>
        public Data GetNiveauSolModifie( EnumCoteParoi coteApplication )
        {
            if( ParentPhase != null )
            {
                // On retrouve le sol à modifier dans la liste des sols de la géométrie calculée
                List<Soil> listeSols = ParentPhase.ParentPhasage.ParentDonneesProjet.GetGeometrieSol( coteApplication, ParentPhase.NumeroPhase, true, true, false, false, false, false, true );

                foreach( Soil sol in listeSols )
                {
                    // Soils are matched by Identifiant, because the geometry list is rebuilt by
                    // GetGeometrieSol and is not the list used by SolAModifier.
                    if( sol.Identifiant == SolAModifier.Identifiant )
                    {
                        // le sol de la geometrie correspond au sol a modifier
                        return new Data( sol.NiveauToitCouche );
                    }
                }
            }
            // Fallback when there is no parent phase or the soil is absent from the geometry: the
            // stored top level of the soil being modified is used.
            return new Data( SolAModifier.NiveauToitCouche );
        }
        /// <summary>
        /// The base of a layer is the top of the next layer in the calculated geometry. For
        /// example, with layers whose tops are 0, -3 and -7 in that order, modifying the second
        /// layer gives a base of -7.
        /// </summary>
        public Data GetNiveauBaseSolModifie( EnumCoteParoi coteApplication )
        {
            if( ParentPhase != null )
            {
                // On retrouve le sol à modifier dans la liste des sols de la géométrie calculée
                List<Soil> listeSols = ParentPhase.ParentPhasage.ParentDonneesProjet.GetGeometrieSol( coteApplication, ParentPhase.NumeroPhase, true, true, false, false, false, false, true );

                // The loop stops one element early so that iSol + 1 stays in range. As a result,
                // the last layer never matches here and falls through to the wall bottom below.
                for( int iSol = 0; iSol < listeSols.Count - 1; iSol++ )
                {
                    if( listeSols[iSol].Identifiant == SolAModifier.Identifiant )
                    {
                        // le sol de la geometrie correspond au sol a modifier
                        return new Data( listeSols[iSol + 1].NiveauToitCouche );
                    }
                }
            }
            // For the last layer, or one missing from the geometry, the base is the bottom of the
            // wall including any deepening for this phase.
            return new Data( ParentPhase?.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetBottomWallValueIncludingApprofondissement( ParentPhase.ParentPhasage, ParentPhase.NumeroPhase, null ) );
        }

        public override List<string> GetStringToPrint( bool forElu )
        {
            List<string> stringToPrint = new List<string>();

            // Header line: the localized action label, keyed by the class name, followed by the
            // name of the edited soil.
            stringToPrint.Add( string.Format( "{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.Nom));
            stringToPrint.Add( string.Format( "{0}\n", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.{1}", GetType().Name, CoteApplication ), LocalizedGroup.Controls]));

            // The soil behaviour line appears only when the project options request ELU checks.
            if( ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.EffectuerVerificationsELU )
            {
                stringToPrint.Add( string.Format( "\t{0}", SolApresModifications.Behavior.LocalizedString() ) );
            }
            stringToPrint.Add( string.Format( "\t{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.AngleFrottement", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.AngleFrottement.DisplayUnitAndValue ) );
            stringToPrint.Add( string.Format( "\t{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.Cohesion", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.Cohesion.DisplayUnitAndValue ) );
            stringToPrint.Add( string.Format( "\t{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.ObliquiteContraintePoussee", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.ObliquiteContraintePoussee.DisplayUnitAndValue ) );
            stringToPrint.Add( string.Format( "\t{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.ObliquiteContrainteButee", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.ObliquiteContrainteButee.DisplayUnitAndValue ) );
            stringToPrint.Add( string.Format( "\t{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.CoefficientPousseeTerreRepos", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.CoefficientPousseeTerreRepos.DisplayUnitAndValue ) );
            stringToPrint.Add( string.Format( "\t{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.CoefficientPousseeActiveHorizontale", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.CoefficientPousseeActiveHorizontale.DisplayUnitAndValue ) );
            stringToPrint.Add( string.Format( "\t{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.CoefficientPousseeMinimale", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.CoefficientPousseeMinimale.DisplayUnitAndValue ) );
            stringToPrint.Add( string.Format( "\t{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.CoefficientPousseePassiveHorizontale", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.CoefficientPousseePassiveHorizontale.DisplayUnitAndValue ) );
            stringToPrint.Add( string.Format( "\t{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.CoefficientDecompression", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.CoefficientDecompression.DisplayUnitAndValue ) );
            // The trailing newline leaves a blank line between the coefficient group and the
            // cohesion, pressure and reaction values that follow.
            stringToPrint.Add( string.Format( "\t{0} {1}\n", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.CoefficientRecompression", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.CoefficientRecompression.DisplayUnitAndValue ) );
            stringToPrint.Add( string.Format( "\t{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.CoefficientPousseeAppliqueCohesion", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.CoefficientPousseeAppliqueCohesion.DisplayUnitAndValue ) );
            stringToPrint.Add( string.Format( "\t{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.CoefficientButeeAppliqueCohesion", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.CoefficientButeeAppliqueCohesion.DisplayUnitAndValue ) );
            stringToPrint.Add( string.Format( "\t{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.PressionLimite", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.PressionLimite.DisplayUnitAndValue ) );
            stringToPrint.Add( string.Format( "\t{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.CoefficientReactionHorizontal", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.CoefficientReactionHorizontal.DisplayUnitAndValue ) );
            stringToPrint.Add( string.Format( "\t{0} {1}", Project.Localizer[string.Format( "KreaPrintSynthPhas.{0}.Soil.IncrementCoefficientReactionHorizontalProf", GetType().Name ), LocalizedGroup.Controls], SolApresModifications.IncrementCoefficientReactionHorizontalProf.DisplayUnitAndValue ) );

            return stringToPrint;
        }

        /// <summary>
        /// Returns an empty list when no design values are set; otherwise DesignValues formats
        /// itself.
        /// </summary>
        public List<string> GetStringSubToPrint( bool inline )
        {
            if( DesignValues == null )
                return new List<string>();
            return DesignValues.GetStringToPrint( inline );
        }

        public override void InitFromDataLineDescriptor( IDataLineDescriptor oLine )
        {
            switch( oLine.MotCle )
            {
                case "COUCHE":
                    {
                        // indexParam points at the first value after the optional side keyword. It
                        // starts at 1 and moves to 2 when parameter 1 is INTERIEUR or EXTERIEUR.
                        int indexParam = 1;

                        if( oLine.Parametres( 1 ) == "INTERIEUR" )
                        {
                            CoteApplication = EnumCoteParoi.Gauche;
                            indexParam += 1;
                        }
                        else if( oLine.Parametres( 1 ) == "EXTERIEUR" )
                        {
                            CoteApplication = EnumCoteParoi.Droite;
                            indexParam += 1;
                        }
                        else
                        {
                            // With no side keyword the action applies to both sides, and parameter
                            // 1 is already the layer level.
                            CoteApplication = EnumCoteParoi.GaucheEtDroite;
                        }

                        Double dTerrePleinRef = oLine.ParametreValueConverted( indexParam, EnumDataType.DistanceCote );

                        // A fresh soil replaces any earlier edited copy, so a "COUCHE" line must
                        // come before the "COEFF" line that fills the same soil.
                        SolApresModifications = new Soil();

                        // On retrouve le sol à modifier dans la liste des sols de la géométrie calculée
                        List<Soil> listeSols = ParentPhase.ParentPhasage.ParentDonneesProjet.GetGeometrieSol( CoteApplication, ParentPhase.NumeroPhase, true, true, false, false, false, false, true );

                        foreach( Soil sol in listeSols )
                        {
                            // The target layer is identified by an exact double equality between
                            // the geometry top level and the level read from the line. If no layer
                            // matches, SolAModifier keeps its previous value and the new soil is
                            // not copied from any source.
                            if( sol.NiveauToitCouche.Value == dTerrePleinRef )
                            {
                                // le sol de la géométrie a le meme niveau de toit que celui de l'action
                                this.SolAModifier = sol;
                                this.SolApresModifications.CopyFrom( SolAModifier, true, false );
                                // The copy takes the source's Identifiant, so the edited soil and
                                // the soil being modified share the same identity.
                                this.SolApresModifications.Identifiant = SolAModifier.Identifiant;
                                break;
                            }
                        }

                        SolApresModifications.isModified = true;

                        // The level and the mechanical values are written after the copy, so they
                        // override whatever CopyFrom brought in.
                        SolApresModifications.NiveauToitCouche.Value = dTerrePleinRef;
                        // With a side keyword (indexParam 2), the parameters are read as: angle 3,
                        // cohesion 4, reaction 5, increment 6, push obliquity 7, abutment
                        // obliquity 8. Without a side keyword, each position is one lower.
                        SolApresModifications.AngleFrottement.Value = oLine.ParametreValueConverted( indexParam + 1, EnumDataType.Angle );
                        SolApresModifications.Cohesion.Value = oLine.ParametreValueConverted( indexParam + 2, EnumDataType.Cohesion );
                        SolApresModifications.CoefficientReactionHorizontal.Value = oLine.ParametreValueConverted( indexParam + 3, EnumDataType.CoefficientReaction );
                        SolApresModifications.IncrementCoefficientReactionHorizontalProf.Value = oLine.ParametreValueConverted( indexParam + 4, EnumDataType.IncrementCoefficientReaction );
                        // The abutment obliquity is read at +6 and the push obliquity at +5, so
                        // the assignment order here differs from the parameter order.
                        SolApresModifications.ObliquiteContrainteButee.Value = oLine.ParametreValueConverted( indexParam + 6, EnumDataType.SansUnite );
                        SolApresModifications.ObliquiteContraintePoussee.Value = oLine.ParametreValueConverted( indexParam + 5, EnumDataType.SansUnite );
                        break;
                    }
                // "COEFF" has no side keyword, so its seven coefficients are always at positions 1
                // to 7. It writes into the soil created by the preceding "COUCHE" line.
                case "COEFF":
                    SolApresModifications.CoefficientPousseeActiveHorizontale.Value = oLine.ParametreValueConverted( 1, EnumDataType.SansUnite );
                    SolApresModifications.CoefficientPousseePassiveHorizontale.Value = oLine.ParametreValueConverted( 2, EnumDataType.SansUnite );
                    SolApresModifications.CoefficientPousseeAppliqueCohesion.Value = oLine.ParametreValueConverted( 3, EnumDataType.SansUnite );
                    SolApresModifications.CoefficientButeeAppliqueCohesion.Value = oLine.ParametreValueConverted( 4, EnumDataType.SansUnite );
                    SolApresModifications.CoefficientPousseeTerreRepos.Value = oLine.ParametreValueConverted( 5, EnumDataType.SansUnite );
                    SolApresModifications.CoefficientDecompression.Value = oLine.ParametreValueConverted( 6, EnumDataType.SansUnite );
                    SolApresModifications.CoefficientRecompression.Value = oLine.ParametreValueConverted( 7, EnumDataType.SansUnite );
                    break;
                // Any other keyword is ignored without error.
                default:
                    break;
            }
        }

        /// <summary>
        /// The name comes from the Enumerations group under the soil-characteristics combo key, not
        /// from the KreaPrintSynthPhas keys used for printing.
        /// </summary>
        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsCaracteristiquesSols.RedefinitionCouchesSols", LocalizedGroup.Enumerations];
        }
    }
}
