/*
 * Holds one soil layer's parameters as Data members: top level, unit weights, friction angle,
 * cohesion, and earth-pressure and reaction coefficients. It also validates, copies, orders and
 * prints them. The parameterless constructor builds every Data member through InitDataMembers and
 * then applies the advanced defaults through DesactiveParametreAvances; the other constructors
 * chain to it and then overwrite the color or the values. Values come from the UI, from legacy
 * data lines through InitFromOldFileDataLine, or from the value constructor. CheckIntegrity
 * format-checks them, writes the checked copies back, collects error messages, and drops or resets
 * calculation assistants whose results no longer match the entered coefficients. The Reset methods
 * clear coefficients that depend on φ, on the obliquities or on c, and the static helpers order
 * layers by level and find a layer in a list by Identifiant.
 */
using System;
using System.Collections.Generic;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.ConvertibleData;
using System.Xml.Serialization;
using KReaBusinessLibrary.Assistants;
using KReaBusinessLibrary.Printing.LineToPrintWizards;
using System.ComponentModel;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.DrawingSettings;

namespace KReaBusinessLibrary.DonneesInitiales
{
    /// <summary>
    /// One soil layer; Nom is the default property for property grids, and each numeric parameter
    /// is a Data object with its own ErrorMessages list, separate from the layer's own list.
    /// </summary>
    [DefaultProperty("Nom")]
    public class Soil : ITransposable, ISoilAction
    {
        #region Methodes d'initialisation

        /// <summary>
        /// Builds a drained layer with a fresh Identifiant, Numero -1 and an empty name; the Data
        /// members must exist before DesactiveParametreAvances runs, since it reads k0 and writes
        /// kd, kr, dc, dkh, ka,min and pmax.
        /// </summary>
        public Soil()
        {
            this.Identifiant = Guid.NewGuid();
            this.Numero = -1;
            this.Nom = string.Empty;
            this.ErrorMessages = new KReaBusinessLibrary.ConvertibleData.ErrorMessages();
            this.Behavior = EnumSoilBehavior.Drained;

            // RgbCouleur is still 0 here for a new instance, so a default palette color is picked
            // at random; Next(1, 13) excludes its upper bound, giving an index from 1 to 12.
            if (this.RgbCouleur == 0)
            {
                Random rnd = new Random();
                int randomValue = rnd.Next(1, 13);
                this.RgbCouleur = System.Drawing.ColorTranslator.ToOle(Configuration.DefaultSoilColor(randomValue));
            }
            InitDataMembers();

            // Only the Kay/Kpy assistant is created up front; CheckIntegrity and
            // GetAllLinesToPrintWizard read it without a null test, while the other three
            // assistants are tested for null wherever they are used.
            AssistantCoefficientPousseeTerreRepos = null;
            AssistantKacKpc = null;
            AssistantCoefficientReaction = null;
            AssistantKayKpy = new AssistantKayKpy();

            DesactiveParametreAvances();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the random color is chosen there and
        /// then replaced by the palette entry at indexSoilColor.
        /// </summary>
        public Soil(int indexSoilColor) : this()
        {
            this.RgbCouleur = System.Drawing.ColorTranslator.ToOle(Configuration.DefaultSoilColor(indexSoilColor));
        }

        /// <summary>
        /// Assigns each member from DataHelper.GetInitializedData, passing the member's current
        /// value, its symbol, its unit type and a flag that is true only for kh, dkh and pmax. It
        /// runs in the constructor and again at the start of CheckIntegrity, where the members may
        /// already hold user values.
        /// </summary>
        private void InitDataMembers()
        {
            this.NiveauToitCouche = DataHelper.GetInitializedData(this.NiveauToitCouche, "zt", EnumDataType.DistanceCote, false);
            this.PoidsVolumiqueHumide = DataHelper.GetInitializedData(this.PoidsVolumiqueHumide, "γ", EnumDataType.PoidsVolumique, false);
            this.PoidsVolumiqueDejauge = DataHelper.GetInitializedData(this.PoidsVolumiqueDejauge, "γd", EnumDataType.PoidsVolumique, false);
            this.AngleFrottement = DataHelper.GetInitializedData(this.AngleFrottement, "φ", EnumDataType.Angle, false);
            this.Cohesion = DataHelper.GetInitializedData(this.Cohesion, "c", EnumDataType.Cohesion, false);
            this.IncrementCohesion = DataHelper.GetInitializedData(this.IncrementCohesion, "dc", EnumDataType.IncrementCohesion, false);
            this.ObliquiteContrainteButee = DataHelper.GetInitializedData(this.ObliquiteContrainteButee, "δp/φ", EnumDataType.SansUnite, false);
            this.ObliquiteContraintePoussee = DataHelper.GetInitializedData(this.ObliquiteContraintePoussee, "δa/φ", EnumDataType.SansUnite, false);
            this.CoefficientPousseeTerreRepos = DataHelper.GetInitializedData(this.CoefficientPousseeTerreRepos, "k0", EnumDataType.SansUnite, false);
            this.CoefficientDecompression = DataHelper.GetInitializedData(this.CoefficientDecompression, "kd", EnumDataType.SansUnite, false);
            this.CoefficientRecompression = DataHelper.GetInitializedData(this.CoefficientRecompression, "kr", EnumDataType.SansUnite, false);
            this.CoefficientPousseeActiveHorizontale = DataHelper.GetInitializedData(this.CoefficientPousseeActiveHorizontale, "kaγ", EnumDataType.SansUnite, false);
            this.CoefficientPousseePassiveHorizontale = DataHelper.GetInitializedData(this.CoefficientPousseePassiveHorizontale, "kpγ", EnumDataType.SansUnite, false);
            this.CoefficientPousseeAppliqueCohesion = DataHelper.GetInitializedData(this.CoefficientPousseeAppliqueCohesion, "kac", EnumDataType.SansUnite, false);
            this.CoefficientButeeAppliqueCohesion = DataHelper.GetInitializedData(this.CoefficientButeeAppliqueCohesion, "kpc", EnumDataType.SansUnite, false);
            this.CoefficientReactionHorizontal = DataHelper.GetInitializedData(this.CoefficientReactionHorizontal, "kh", EnumDataType.CoefficientReaction, true);
            this.IncrementCoefficientReactionHorizontalProf = DataHelper.GetInitializedData(this.IncrementCoefficientReactionHorizontalProf, "dkh", EnumDataType.IncrementCoefficientReaction, true);
            this.CoefficientPousseeMinimale = DataHelper.GetInitializedData(this.CoefficientPousseeMinimale, "ka,min", EnumDataType.SansUnite, false);
            this.PressionLimite = DataHelper.GetInitializedData(this.PressionLimite, "pmax", EnumDataType.Pression, true);
        }

        #endregion


        #region Setter et getter
        /// <summary>
        /// Not serialized; the parameterless constructor creates the list, and XmlSerializer calls
        /// that constructor, so a deserialized layer also has one.
        /// </summary>
        [XmlIgnore]
        public ErrorMessages ErrorMessages { get; set; }
        /// <summary>
        /// Reflects the last validation only: CheckIntegrity clears and refills ErrorMessages, and
        /// other layers read this flag to leave erroneous layers out of the duplicate-level check.
        /// </summary>
        public bool HasError { get { return this.ErrorMessages.HasError; } }
        public Guid Identifiant { get; set; }
        public int Numero { get; set; }

        //string car Data ne sérialise/désérialise pas correctement, et les control QuabeTiaControls.ArrayControl 
        //gère le cast string->int et inversement
        public string Nom { get; set; }
        /// <summary>
        /// Not serialized; it reads and writes RgbCouleur through OLE color conversion, so
        /// RgbCouleur is the persisted form of the color.
        /// </summary>
        [XmlIgnore]
        public System.Drawing.Color Couleur 
        {
            get { return System.Drawing.ColorTranslator.FromOle(RgbCouleur); }
            set { RgbCouleur = System.Drawing.ColorTranslator.ToOle(value); }
        }
        public int RgbCouleur { get; set; }

        /// <summary>
        /// The top level is the only value shifted by Transpose, the only one compared against
        /// other layers, and the key used by CompareSoilDataByNiveauToit.
        /// </summary>
        public Data NiveauToitCouche { get; set; }
        public Data PoidsVolumiqueHumide { get; set; }
        public Data PoidsVolumiqueDejauge { get; set; }
        public Data AngleFrottement { get; set; }
        public Data Cohesion { get; set; }
        public Data IncrementCohesion { get; set; }
        public Data ObliquiteContraintePoussee { get; set; }

        /// <summary>
        /// CheckIntegrity forces Drained when ELU verifications are off; when the layer is
        /// undrained under ELU, CheckIntegrity replaces φ with 0.01.
        /// </summary>
        public EnumSoilBehavior Behavior { get; set; }
        public string LocalizedBehavior { get { return Behavior.LocalizedString(); } }

        public Data ObliquiteContrainteButee { get; set; }
        public Data CoefficientPousseeTerreRepos { get; set; }
        public Data CoefficientPousseeActiveHorizontale { get; set; }
        public Data CoefficientPousseePassiveHorizontale { get; set; }
        public Data CoefficientDecompression { get; set; }
        public Data CoefficientRecompression { get; set; }
        public Data CoefficientPousseeAppliqueCohesion { get; set; }
        public Data CoefficientButeeAppliqueCohesion { get; set; }
        public Data CoefficientReactionHorizontal { get; set; }
        public Data IncrementCoefficientReactionHorizontalProf { get; set; }
        public Data CoefficientPousseeMinimale { get; set; }
        public Data PressionLimite { get; set; }

        public AssistantCoefficientPousseeTerresRepos AssistantCoefficientPousseeTerreRepos { get; set; }
        public AssistantKacKpc AssistantKacKpc { get; set; }
        public AssistantCoefficientReaction AssistantCoefficientReaction { get; set; }
        public AssistantKayKpy AssistantKayKpy { get; set; }

        /// <summary>
        /// paramAvances is turned on by CheckIntegrity when any advanced value differs from its
        /// default, and turned off by DesactiveParametreAvances; CopyFrom copies all three flags.
        /// </summary>
        public bool isModified { get; set; }
        public bool isInRemblai { get; set; }
        public bool paramAvances { get; set; }

        //Pour être compatible avec normes EC2 et EC3
        public SoilDesignValues DesignValues { get; set; }

        //Données affichées lors du survol d'une couche de sol dans la page "Couches" d'un mur.
        public List<string> GetStringSubToPrint(bool inline)
        {
            // With no design values the hover text is an empty list rather than null.
            if (this.DesignValues == null) return new List<string>();
            
                return this.DesignValues.GetStringToPrint(inline);
        }
        #endregion

        #region ITransposable Sensitive
        /// <summary>
        /// Only the top level depends on the reference value; weights, angles and coefficients stay
        /// unchanged.
        /// </summary>
        public void Transpose(double refValue)
        {
            this.NiveauToitCouche.Transpose(refValue);
        }

        /// <summary>
        /// Keys for getParametre; their order does not follow the property order, and the top level
        /// has no key.
        /// </summary>
        public enum EnumSoilParameters
        {
            PoidsVolumiqueHumide,
            PoidsVolumiqueDejauge,
            AngleFrottement,
            Cohesion,
            IncrementCohesion,
            ObliquiteContrainteButee,
            ObliquiteContraintePoussee,
            CoefficientPousseeTerreRepos,
            CoefficientDecompression,
            CoefficientRecompression,
            CoefficientPousseeActiveHorizontale,
            CoefficientPousseeMinimale,
            CoefficientPousseePassiveHorizontale,
            CoefficientPousseeAppliqueCohesion,
            CoefficientButeeAppliqueCohesion,
            CoefficientReactionHorizontal,
            CoefficientIncrementReactionHorizontalProf,
            PressionLimite,
        }

        #endregion

        #region ISoilAction Members

        /// <summary>
        /// Defaults for pmax and ka,min. DesactiveParametreAvances restores them, every legacy line
        /// resets them, and CheckIntegrity compares against them to detect advanced use.
        /// </summary>
        public const double PRESSION_LIMITE_DEF_VALUE = 10000.0;
        public const double KA_MIN_DEF_VALUE = 0.1;

        // j'aurais préféré que cette fonction soit privée MAIS xmlserializer en a besoin
        public void InitFromOldFileDataLine(IDataLineDescriptor oLine)
        {
            // Fills members from one legacy line chosen by its keyword, reading parameters by
            // position with unit conversion; an unknown keyword changes nothing inside the switch.
            switch (oLine.MotCle)
            {
                //-----Les codes de club rajoutés
                case "COUCHE": //  CONDITIONS  2
                    // COUCHE reads positions 1 to 5 and 7 to 10; position 6 is not read.
                    this.NiveauToitCouche.Value   = oLine.ParametreValueConverted(1, EnumDataType.DistanceCote); //'zt
                    this.AngleFrottement.Value    = oLine.ParametreValueConverted(2, EnumDataType.Angle); //'phi deg
                    this.Cohesion.Value           = oLine.ParametreValueConverted(3, EnumDataType.Cohesion); //'c
                    this.PoidsVolumiqueDejauge.Value = oLine.ParametreValueConverted(4, EnumDataType.PoidsVolumique); //'gamma d humide
                    this.PoidsVolumiqueHumide.Value  = oLine.ParametreValueConverted(5, EnumDataType.PoidsVolumique); //'gamma humide
                    this.CoefficientReactionHorizontal.Value         = oLine.ParametreValueConverted(7, EnumDataType.CoefficientReaction); // 'kh
                    this.IncrementCoefficientReactionHorizontalProf.Value  = oLine.ParametreValueConverted(8, EnumDataType.IncrementCoefficientReaction); // 'dkh
                    // The two obliquity ratios are dimensionless and are read without unit
                    // conversion.
                    this.ObliquiteContraintePoussee.Value          = oLine.ParametreValueConverted(9, EnumDataType.SansUnite); // 'deltaa/phi
                    this.ObliquiteContrainteButee.Value         = oLine.ParametreValueConverted(10, EnumDataType.SansUnite); //'deltap/pphi
                    break;
                // COEFF reads the seven coefficients in positions 1 to 7, all without unit
                // conversion.
                case "COEFF": //CONDITIONS 3
                    this.CoefficientPousseeActiveHorizontale.Value       = oLine.ParametreValueConverted(1, EnumDataType.SansUnite); //'kay
                    this.CoefficientPousseePassiveHorizontale.Value       = oLine.ParametreValueConverted(2, EnumDataType.SansUnite); //'kpy
                    this.CoefficientPousseeAppliqueCohesion.Value       = oLine.ParametreValueConverted(3, EnumDataType.SansUnite); //'kac
                    this.CoefficientButeeAppliqueCohesion.Value       = oLine.ParametreValueConverted(4, EnumDataType.SansUnite); //'kpc
                    this.CoefficientPousseeTerreRepos.Value       = oLine.ParametreValueConverted(5, EnumDataType.SansUnite); //'ko
                    this.CoefficientDecompression.Value         = oLine.ParametreValueConverted(6, EnumDataType.SansUnite); //'kd
                    this.CoefficientRecompression.Value         = oLine.ParametreValueConverted(7, EnumDataType.SansUnite); //'kr
                    break;
                case "VARIATION": //CONTRAINTES 8
                    this.IncrementCohesion.Value = oLine.ParametreValueConverted(1, EnumDataType.IncrementCohesion); //'variable liee a la cohesion
                    break;
                // NOM takes the name from all of the line's parameters concatenated.
                case "NOM":
                    this.Nom = oLine.ParametresConcat();
                    break;
            }
            // Runs after every line, whatever its keyword, so pmax and ka,min are never taken from
            // a legacy file and are reset once per line read.
            this.PressionLimite.Value = PRESSION_LIMITE_DEF_VALUE;
            this.CoefficientPousseeMinimale.Value = KA_MIN_DEF_VALUE;
        }

        
        
        /// <summary>
        /// Chains to this(), so the Data members exist and DesactiveParametreAvances has already
        /// run; the arguments then overwrite those defaults. The argument order dpphi then daphi
        /// feeds the passive then the active obliquity, whereas the legacy COUCHE line reads the
        /// active ratio first.
        /// </summary>
        public Soil(double Zt, double Y, double Yd,
                                        double phi, double c, double dc, double dpphi, double daphi, double k0, double kd,
                                        double kr, double kay, double kpy, double kac, double kpc, double kh, double dkh, double kamin, double pmax)
            : this()
        {
            this.NiveauToitCouche.Value = Zt;
            this.PoidsVolumiqueHumide.Value = Y;
            this.PoidsVolumiqueDejauge.Value = Yd;
            this.AngleFrottement.Value = phi;
            this.Cohesion.Value = c;
            this.IncrementCohesion.Value = dc;
            this.ObliquiteContrainteButee.Value = dpphi;
            this.ObliquiteContraintePoussee.Value = daphi;
            this.CoefficientPousseeTerreRepos.Value = k0;
            this.CoefficientDecompression.Value = kd;
            this.CoefficientRecompression.Value = kr;
            this.CoefficientPousseeActiveHorizontale.Value = kay;
            this.CoefficientPousseePassiveHorizontale.Value = kpy;
            this.CoefficientPousseeAppliqueCohesion.Value = kac;
            this.CoefficientButeeAppliqueCohesion.Value = kpc;
            this.CoefficientReactionHorizontal.Value = kh;
            this.IncrementCoefficientReactionHorizontalProf.Value = dkh;
            // paramAvances stays false here even when dc, dkh, kd, kr, kamin or pmax differ from
            // their defaults; CheckIntegrity derives the flag later from these values.
            this.PressionLimite.Value = pmax;
            this.CoefficientPousseeMinimale.Value = kamin;
        }

        #endregion

        #region Copie
        /// <summary>
        /// Copies content into this layer's existing Data objects and keeps this layer's
        /// Identifiant and Numero, so the copy remains a separate layer for GetSolInListSols and
        /// for the duplicate-level check; ErrorMessages and DesignValues are not copied.
        /// </summary>
        public void CopyFrom(Soil source, bool copieNiveau = true, bool copieCoefficients = true)
        {
            this.Nom = source.Nom;
            this.Couleur = source.Couleur;
            this.isInRemblai = source.isInRemblai;
            this.isModified = source.isModified;
            this.paramAvances = source.paramAvances;
            this.Behavior = source.Behavior;

            // With copieNiveau false this layer keeps its own top level.
            if (copieNiveau)
                this.NiveauToitCouche.CopyFrom(source.NiveauToitCouche);

            // The two unit weights are copied whatever the flags.
            this.PoidsVolumiqueHumide.CopyFrom(source.PoidsVolumiqueHumide);
            this.PoidsVolumiqueDejauge.CopyFrom(source.PoidsVolumiqueDejauge);

            // With copieCoefficients false the assistants below are still copied from the source;
            // CheckIntegrity then drops or resets any assistant whose result does not match this
            // layer's coefficient.
            if (copieCoefficients)
            {
                this.AngleFrottement.CopyFrom(source.AngleFrottement);
                this.Cohesion.CopyFrom(source.Cohesion);
                this.IncrementCohesion.CopyFrom(source.IncrementCohesion);
                this.ObliquiteContrainteButee.CopyFrom(source.ObliquiteContrainteButee);
                this.ObliquiteContraintePoussee.CopyFrom(source.ObliquiteContraintePoussee);
                this.CoefficientPousseeTerreRepos.CopyFrom(source.CoefficientPousseeTerreRepos);
                this.CoefficientDecompression.CopyFrom(source.CoefficientDecompression);
                this.CoefficientRecompression.CopyFrom(source.CoefficientRecompression);
                this.CoefficientPousseeActiveHorizontale.CopyFrom(source.CoefficientPousseeActiveHorizontale);
                this.CoefficientPousseePassiveHorizontale.CopyFrom(source.CoefficientPousseePassiveHorizontale);
                this.CoefficientPousseeAppliqueCohesion.CopyFrom(source.CoefficientPousseeAppliqueCohesion);
                this.CoefficientButeeAppliqueCohesion.CopyFrom(source.CoefficientButeeAppliqueCohesion);
                this.CoefficientReactionHorizontal.CopyFrom(source.CoefficientReactionHorizontal);
                this.IncrementCoefficientReactionHorizontalProf.CopyFrom(source.IncrementCoefficientReactionHorizontalProf);
                this.PressionLimite.CopyFrom(source.PressionLimite);
                this.CoefficientPousseeMinimale.CopyFrom(source.CoefficientPousseeMinimale);
            }

            // Each assistant is duplicated into a new instance rather than shared, so later edits
            // to one layer's assistant do not reach the other; a null source assistant sets this
            // one to null.
            if (source.AssistantCoefficientPousseeTerreRepos != null)
            {
                this.AssistantCoefficientPousseeTerreRepos = new AssistantCoefficientPousseeTerresRepos();
                this.AssistantCoefficientPousseeTerreRepos.CopyFrom(source.AssistantCoefficientPousseeTerreRepos);
            }
            else
            {
                this.AssistantCoefficientPousseeTerreRepos = null;
            }
            if (source.AssistantKacKpc != null)
            {
                this.AssistantKacKpc = new AssistantKacKpc();
                this.AssistantKacKpc.CopyFrom(source.AssistantKacKpc);
            }
            else
            {
                this.AssistantKacKpc = null;
            }
            if (source.AssistantCoefficientReaction != null)
            {
                this.AssistantCoefficientReaction = new AssistantCoefficientReaction();
                this.AssistantCoefficientReaction.CopyFrom(source.AssistantCoefficientReaction);
            }
            else
                this.AssistantCoefficientReaction = null;
            // Unlike the other three, a null source Kay/Kpy assistant leaves this layer's current
            // one in place.
            if (source.AssistantKayKpy != null)
            {
                this.AssistantKayKpy = new AssistantKayKpy();
                this.AssistantKayKpy.CopyFrom(source.AssistantKayKpy);
            }
        }

        #endregion

        #region CheckIntegrity

        /// <summary>
        /// Returns the advanced parameters to their defaults: kd and kr follow k0 when k0 has a
        /// value, dc and dkh become 0, ka,min 0.1 and pmax 10000. Example: with k0 = 0.5, kd = kr =
        /// 0.5 and the advanced-use test in CheckIntegrity evaluates to false.
        /// </summary>
        public void DesactiveParametreAvances()
        {
            this.paramAvances = false;
            if (!this.CoefficientPousseeTerreRepos.IsNullOrVoid())
            {
                this.CoefficientDecompression.Value = this.CoefficientPousseeTerreRepos.Value;
                this.CoefficientRecompression.Value = this.CoefficientPousseeTerreRepos.Value;
            }
            this.IncrementCohesion.Value = 0.0;
            this.IncrementCoefficientReactionHorizontalProf.Value = 0.0;
            this.CoefficientPousseeMinimale.Value = KA_MIN_DEF_VALUE;
            this.PressionLimite.Value = PRESSION_LIMITE_DEF_VALUE;
        }

        /// <summary>
        /// Check les valeurs obligatoires +/- sensible à d'autres données
        /// </summary>
        /// <param name="couchesSol">Sert à checker le niveauToit quand on lui passe la liste des autres sols </param>
        /// <returns></returns>
        public bool CheckIntegrity(List<Soil> couchesSol = null, bool checkNiveau = true)
        {
            // Rebuilds the members through the helper before any check, so every later line works
            // on Data objects returned by it.
            InitDataMembers();
            bool isValid = true;

            // Clearing here makes HasError reflect only this run; the Behavior override and the φ
            // check follow, before any other value is written back.
            this.ErrorMessages.Clear();

            // Si les vérifications ELU ne sont pas faites, on considère que le sol est drainé ("à court terme")
            if (!Project.ActiveProject.ProjectOptions.EffectuerVerificationsELU)
                Behavior = EnumSoilBehavior.Drained;

            // On vérifie quand même Phi (meme si la case vérifications ELU est décochée).

            Data phi = DataHelper.CheckDataFormat(this.AngleFrottement, this.ErrorMessages);

            // Cas ELS pour Phi.
            // 0 autorisé que pour drainé.
            if (Configuration.ProgramName == Configuration.EnumProgram.PelviRen || this.Behavior == EnumSoilBehavior.Drained)
            {
                // Drained layers, and every layer in PelviRen, need a valid φ; the checked copy
                // replaces the member only when it has a value.
                if (!phi.IsNullOrVoid())
                    this.AngleFrottement.CopyFrom(phi);
                else
                    isValid = false;
            }

            // Cas ELU: pas 0, le minimum devient 0.01
            else if (this.AngleFrottement.Value != 0.01)
            {
                // Reset des valeurs dépendantes du phi et c
                ResetCoefficientsFromPhi();

                // Reached only when the layer is undrained under ELU and φ is not yet 0.01, so the
                // reset above runs once when φ changes. If φ already equals 0.01 nothing is done
                // and φ has no effect on isValid. Only φ's own messages are cleared; anything the
                // format check added to the layer's list stays.
                this.AngleFrottement.Value = 0.01;
                this.AngleFrottement.ErrorMessages.Clear();
            }

            // Each field is format-checked into a separate copy before anything is written back,
            // and each check receives the layer's list, so one run can report every bad field
            // instead of stopping at the first.
            Data c = DataHelper.CheckDataFormat(this.Cohesion, this.ErrorMessages);

            Data daphi = DataHelper.CheckDataFormat(this.ObliquiteContraintePoussee, this.ErrorMessages);
            Data dpphi = DataHelper.CheckDataFormat(this.ObliquiteContrainteButee, this.ErrorMessages);

            Data dc = DataHelper.CheckDataFormat(this.IncrementCohesion, this.ErrorMessages);
            Data dkh = DataHelper.CheckDataFormat(this.IncrementCoefficientReactionHorizontalProf, this.ErrorMessages);

            Data y = DataHelper.CheckDataFormat(this.PoidsVolumiqueHumide, this.ErrorMessages);
            Data yd = DataHelper.CheckDataFormat(this.PoidsVolumiqueDejauge, this.ErrorMessages);

            Data kac = DataHelper.CheckDataFormat(this.CoefficientPousseeAppliqueCohesion, this.ErrorMessages);
            Data kay = DataHelper.CheckDataFormat(this.CoefficientPousseeActiveHorizontale, this.ErrorMessages);
            Data kd = DataHelper.CheckDataFormat(this.CoefficientDecompression, this.ErrorMessages);
            Data kh = DataHelper.CheckDataFormat(this.CoefficientReactionHorizontal, this.ErrorMessages);
            Data k0 = DataHelper.CheckDataFormat(this.CoefficientPousseeTerreRepos, this.ErrorMessages);
            Data kpc = DataHelper.CheckDataFormat(this.CoefficientButeeAppliqueCohesion, this.ErrorMessages);
            Data kpy = DataHelper.CheckDataFormat(this.CoefficientPousseePassiveHorizontale, this.ErrorMessages);
            Data kr = DataHelper.CheckDataFormat(this.CoefficientRecompression, this.ErrorMessages);
            Data kamin = DataHelper.CheckDataFormat(this.CoefficientPousseeMinimale, this.ErrorMessages);
            Data pmax = DataHelper.CheckDataFormat(this.PressionLimite, this.ErrorMessages);

            if (!paramAvances)
            {
                // Detects advanced use from the current member values, not from the checked
                // copies, and only ever sets the flag, never clears it. Example: pmax = 8000
                // differs from 10000, so paramAvances becomes true; likewise kd = 0.6 with k0 =
                // 0.5.
                this.paramAvances = (this.IncrementCohesion.Value != 0) ||
                    (this.IncrementCoefficientReactionHorizontalProf.Value != 0) ||
                    (this.CoefficientRecompression.Value != this.CoefficientPousseeTerreRepos.Value) ||
                    (this.CoefficientDecompression.Value != this.CoefficientPousseeTerreRepos.Value) ||
                    (this.PressionLimite.Value != PRESSION_LIMITE_DEF_VALUE) ||
                    (this.CoefficientPousseeMinimale.Value != KA_MIN_DEF_VALUE);
            }

            // Vérif nom obligatoire
            if (String.IsNullOrEmpty(this.Nom))
                isValid = false;

            // La vérif de la cote terrain est nulle si on est dans les remblais
            if (checkNiveau)
            {
                // Reached only when checkNiveau is true; a level without a value makes the layer
                // invalid.
                Data zt = DataHelper.CheckDataFormat(this.NiveauToitCouche, this.ErrorMessages);

                if (!zt.IsNullOrVoid())
                {
                    this.NiveauToitCouche.CopyFrom(zt);

                    // The duplicate test runs only when the caller passes the list of layers.
                    if (couchesSol != null)
                    {
                        // vérif que Zt est différent de ceux des autres fiches
                        bool isZtInvalid = false;
                        foreach (Soil soilToCompare in couchesSol)
                        {
                            // Layers that failed their own last check are not compared, so the
                            // outcome depends on which layers were checked before this one.
                            if (soilToCompare.HasError) continue;

                            // The layer itself is excluded by Identifiant, not by reference, so a
                            // copy made with CopyFrom still counts as another layer. Levels match
                            // by exact equality of Value: two layers at -3.0 clash, while -3.0 and
                            // -3.0001 do not.
                            if (soilToCompare.Identifiant != this.Identifiant && !soilToCompare.NiveauToitCouche.IsVoid &&
                                soilToCompare.NiveauToitCouche.Value == zt.Value)
                            {
                                isZtInvalid = true;
                                isValid = false;
                            }
                        }

                        // One message is added however many layers share the level.
                        if (isZtInvalid)
                            this.NiveauToitCouche.ErrorMessages.Add("DefinitionCouchesSolForm.NiveauToitIdentique");
                    }

                    string message;
                    // The project screen settings also judge the level; their message goes only on
                    // the level member, not on the layer's list.
                    if (!ProprietesEcran.CheckNiveau(zt, out message))
                    {
                        this.NiveauToitCouche.ErrorMessages.Add(message);
                        isValid = false;
                    }
                }
                else
                    isValid = false;
            }

            // The remaining fields follow one pattern: copy the checked value back when it has
            // one, otherwise mark the layer invalid without adding a message here.
            if (!c.IsNullOrVoid())
                this.Cohesion.CopyFrom(c);
            else
                isValid = false;

            if (!dc.IsNullOrVoid())
                this.IncrementCohesion.CopyFrom(dc);
            else
                isValid = false;

            if (!dkh.IsNullOrVoid())
                this.IncrementCoefficientReactionHorizontalProf.CopyFrom(dkh);
            else
                isValid = false;

            if (!y.IsNullOrVoid())
            {
                this.PoidsVolumiqueHumide.CopyFrom(y);

                // A wet unit weight of zero or less fails, with the message on both the member and
                // the layer's list; the submerged weight has no such bound.
                if (y.Value <= 0.0)
                {
                    this.PoidsVolumiqueHumide.ErrorMessages.Add("DefinitionCouchesSolForm.GammaInfZero");
                    this.ErrorMessages.Add("DefinitionCouchesSolForm.GammaInfZero");
                    isValid = false;
                }
            }
            else
                isValid = false;

            if (!yd.IsNullOrVoid())
                this.PoidsVolumiqueDejauge.CopyFrom(yd);
            else
                isValid = false;

            if (!kac.IsNullOrVoid())
                this.CoefficientPousseeAppliqueCohesion.CopyFrom(kac);
            else
                isValid = false;
            
            if (!kay.IsNullOrVoid())
                this.CoefficientPousseeActiveHorizontale.CopyFrom(kay);
            else
                isValid = false;

            if (!kamin.IsNullOrVoid())
                this.CoefficientPousseeMinimale.CopyFrom(kamin);
            else
                isValid = false;

            if (!kd.IsNullOrVoid())
                this.CoefficientDecompression.CopyFrom(kd);
            else
                isValid = false;

            if (!kh.IsNullOrVoid())
                this.CoefficientReactionHorizontal.CopyFrom(kh);
            else
                isValid = false;

            if (!k0.IsNullOrVoid())
                this.CoefficientPousseeTerreRepos.CopyFrom(k0);
            else
                isValid = false;
            
            if (!kpc.IsNullOrVoid())
                this.CoefficientButeeAppliqueCohesion.CopyFrom(kpc);
            else
                isValid = false;
            
            if (!kpy.IsNullOrVoid())
                this.CoefficientPousseePassiveHorizontale.CopyFrom(kpy);
            else
                isValid = false;
            
            if (!kr.IsNullOrVoid())
                this.CoefficientRecompression.CopyFrom(kr);
            else
                isValid = false;
            
            if (!pmax.IsNullOrVoid())
                this.PressionLimite.CopyFrom(pmax);
            else
                isValid = false;

            if (!daphi.IsNullOrVoid())
            {
                this.ObliquiteContraintePoussee.CopyFrom(daphi);

                // The ratio is accepted in [-1, 1] inclusive: 1 and -1 pass, 1.2 or -1.5 fail with
                // a message on the member and on the layer.
                if (daphi.Value < -1 || daphi.Value > 1)
                {
                    this.ObliquiteContraintePoussee.ErrorMessages.Add("DefinitionCouchesSolForm.DeltaAPhiHorsLimite");
                    this.ErrorMessages.Add("DefinitionCouchesSolForm.DeltaAPhiHorsLimite");
                    isValid = false;
                }
            }
            else
                isValid = false;
            
            if (!dpphi.IsNullOrVoid())
            {
                this.ObliquiteContrainteButee.CopyFrom(dpphi);

                if (dpphi.Value < -1 || dpphi.Value > 1)
                {
                    this.ObliquiteContrainteButee.ErrorMessages.Add("DefinitionCouchesSolForm.DeltaPPhiHorsLimite");
                    this.ErrorMessages.Add("DefinitionCouchesSolForm.DeltaPPhiHorsLimite");
                    isValid = false;
                }
            }
            else
                isValid = false;

            // Each assistant is kept only while its last result, as displayed, equals the
            // displayed coefficient. kac and kpc share one assistant, so a mismatch on either
            // drops it. A null assistant gives null on the right side, and the test then only sets
            // null again.
            if (CoefficientPousseeAppliqueCohesion.DisplayValue != AssistantKacKpc?.Kac?.DisplayValue) AssistantKacKpc = null;
            if (CoefficientButeeAppliqueCohesion.DisplayValue != AssistantKacKpc?.Kpc?.DisplayValue) AssistantKacKpc = null;
            // The Kay/Kpy assistant itself is kept; only its ka or kp selection is set to Aucun,
            // each on its own, which removes that line from GetAllLinesToPrintWizard.
            if (CoefficientPousseeActiveHorizontale.DisplayValue != AssistantKayKpy?.LastCalculatedKa?.DisplayValue) AssistantKayKpy.SelectedAssistantKa = AssistantKayKpy.EnumAssistantKayKpy.Aucun;
            if (CoefficientPousseePassiveHorizontale.DisplayValue != AssistantKayKpy?.LastCalculatedKp?.DisplayValue) AssistantKayKpy.SelectedAssistantKp = AssistantKayKpy.EnumAssistantKayKpy.Aucun;
            if (CoefficientPousseeTerreRepos.DisplayValue != AssistantCoefficientPousseeTerreRepos?.CoefficientPousseeTerresRepos?.DisplayValue) AssistantCoefficientPousseeTerreRepos = null;
            if (CoefficientReactionHorizontal.DisplayValue != AssistantCoefficientReaction?.CoefficientReaction?.DisplayValue) AssistantCoefficientReaction = null;

            // False when any required value is missing, out of range, or the level clashes;
            // messages may be on the layer's list, on a member's list, or on neither.
            return isValid;
        }

        #endregion

        #region Comparaison

        /// <summary>
        /// Fits Comparison&lt;Soil&gt; for List.Sort. Null layers sort after non-null ones, layers
        /// without a level after those with one, and otherwise the layer that
        /// Project.Point1EstEnDessousDePoint2 does not report as below the other comes first (-1).
        /// </summary>
        public static int CompareSoilDataByNiveauToit(Soil sol1, Soil sol2)
        {
            if (sol1 == null && sol2 == null)
                return 0;

            if (sol1 == null || sol2 == null)
            {
                if (sol1 != null)
                    return -1;
                else
                    return 1;
            }

            if (sol1.NiveauToitCouche.IsNullOrVoid() && sol2.NiveauToitCouche.IsNullOrVoid())
                return 0;

                if (sol1.NiveauToitCouche.IsNullOrVoid() || sol2.NiveauToitCouche.IsNullOrVoid())
                {
                    if (!sol1.NiveauToitCouche.IsNullOrVoid())
                        return -1;
                    else
                        return 1;
                }

                // The same Data object, as when a layer is compared with itself, compares as 0
                // without calling the project helper.
                if ((object)sol1.NiveauToitCouche == (object)sol2.NiveauToitCouche)
                    return 0;

                if (!Project.Point1EstEnDessousDePoint2(sol1.NiveauToitCouche, sol2.NiveauToitCouche))
                    return -1;
                else
                    return 1;
        }

        #endregion

        /// <summary>
        /// Maps an enum key to the matching member; the key
        /// CoefficientIncrementReactionHorizontalProf returns
        /// IncrementCoefficientReactionHorizontalProf.
        /// </summary>
        public Data getParametre(EnumSoilParameters parametre)
        {
            switch (parametre)
            {
                case EnumSoilParameters.PoidsVolumiqueHumide:
                    return this.PoidsVolumiqueHumide;
                case EnumSoilParameters.PoidsVolumiqueDejauge:
                    return this.PoidsVolumiqueDejauge;
                case EnumSoilParameters.AngleFrottement:
                    return this.AngleFrottement;
                case EnumSoilParameters.Cohesion:
                    return this.Cohesion;
                case EnumSoilParameters.IncrementCohesion:
                    return this.IncrementCohesion;
                case EnumSoilParameters.ObliquiteContrainteButee:
                    return this.ObliquiteContrainteButee;
                case EnumSoilParameters.ObliquiteContraintePoussee:
                    return this.ObliquiteContraintePoussee;
                case EnumSoilParameters.CoefficientPousseeTerreRepos:
                    return this.CoefficientPousseeTerreRepos;
                case EnumSoilParameters.CoefficientDecompression:
                    return this.CoefficientDecompression;
                case EnumSoilParameters.CoefficientRecompression:
                    return this.CoefficientRecompression;
                case EnumSoilParameters.CoefficientPousseeActiveHorizontale:
                    return this.CoefficientPousseeActiveHorizontale;
                case EnumSoilParameters.CoefficientPousseePassiveHorizontale:
                    return this.CoefficientPousseePassiveHorizontale;
                case EnumSoilParameters.CoefficientPousseeAppliqueCohesion:
                    return this.CoefficientPousseeAppliqueCohesion;
                case EnumSoilParameters.CoefficientButeeAppliqueCohesion:
                    return this.CoefficientButeeAppliqueCohesion;
                case EnumSoilParameters.CoefficientReactionHorizontal:
                    return this.CoefficientReactionHorizontal;
                case EnumSoilParameters.CoefficientIncrementReactionHorizontalProf:
                    return this.IncrementCoefficientReactionHorizontalProf;
                case EnumSoilParameters.CoefficientPousseeMinimale:
                    return this.CoefficientPousseeMinimale;
                case EnumSoilParameters.PressionLimite:
                    return this.PressionLimite;
            }
            // A key without a case returns a fresh Data that belongs to no member, so changes made
            // to it do not reach the layer.
            return new Data();
        }

        /// <summary>
        /// Clears the coefficients tied to φ: empties the inputs of k0, kay, kpy, kd and kr, drops
        /// the k0 assistant and replaces the Kay/Kpy assistant with a fresh one, which also resets
        /// its ka and kp selections.
        /// </summary>
        public void ResetCoefficientsFromPhi()
        {
            this.CoefficientPousseeTerreRepos.SaveInputValue(string.Empty);
            this.CoefficientPousseeActiveHorizontale.SaveInputValue(string.Empty);
            this.CoefficientPousseePassiveHorizontale.SaveInputValue(string.Empty);
            this.CoefficientDecompression.SaveInputValue(string.Empty);
            this.CoefficientRecompression.SaveInputValue(string.Empty);
            this.AssistantCoefficientPousseeTerreRepos = null;
            this.AssistantKayKpy = new AssistantKayKpy();

            // kac and kpc are cleared as well only when cohesion is non-zero; with c = 0 their
            // inputs and assistant are kept.
            if (Cohesion.Value != 0)
                ResetCoefficientsFromC();
        }

        /// <summary>
        /// Narrower than ResetCoefficientsFromPhi: only kay, kpy and the Kay/Kpy assistant are
        /// reset, while k0, kd, kr and the k0 assistant are kept.
        /// </summary>
        public void ResetCoefficientsFromDaDp()
        {
            this.CoefficientPousseeActiveHorizontale.SaveInputValue(string.Empty);
            this.CoefficientPousseePassiveHorizontale.SaveInputValue(string.Empty);
            this.AssistantKayKpy = new AssistantKayKpy();
            if (Cohesion.Value != 0)
                ResetCoefficientsFromC();
        }

        /// <summary>
        /// Empties the kac and kpc inputs and drops the assistant they share.
        /// </summary>
        public void ResetCoefficientsFromC()
        {
            this.CoefficientPousseeAppliqueCohesion.SaveInputValue(string.Empty);
            this.CoefficientButeeAppliqueCohesion.SaveInputValue(string.Empty);
            this.AssistantKacKpc = null;
        }

        /// <summary>
        /// Empties kh and drops its assistant; dkh is left as it is.
        /// </summary>
        public void ResetCoefficientReaction()
        {
            this.CoefficientReactionHorizontal.SaveInputValue(string.Empty);
            this.AssistantCoefficientReaction = null;
        }

        /// <summary>
        /// True exactly when GetSolInListSols finds a layer with the same Identifiant.
        /// </summary>
        public static bool IsSolInListSols(Soil searchedSoil, List<Soil> list)
        {
            return (GetSolInListSols(searchedSoil, list) != null);
        }

        /// <summary>
        /// Matches by Identifiant, not by reference, and returns the first match or null; a null
        /// list throws when enumerated.
        /// </summary>
        public static Soil GetSolInListSols(Soil searchedSoil, List<Soil> list)
        {
            foreach(Soil tmpSol in list)
            {
                if (tmpSol.Identifiant == searchedSoil.Identifiant)
                {
                    return tmpSol;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects printable assistant lines in a fixed order: k0, ka, kp, the two kac/kpc lines,
        /// then kh. A line is added only when its assistant exists or, for ka and kp, when the
        /// selection is not Aucun; the reader goes only to the Kay/Kpy lines.
        /// </summary>
        public List<LineToPrintWizard> GetAllLinesToPrintWizard(string libelleAction, KReaBusinessLibrary.Assistants.ISelnozaAbsiReader reader)
        {
            List<LineToPrintWizard> lines = new List<LineToPrintWizard>();

            if (AssistantCoefficientPousseeTerreRepos != null)
                lines.Add(AssistantCoefficientPousseeTerreRepos.GetLineToPrintWizard(libelleAction, Nom));

            if (AssistantKayKpy.SelectedAssistantKa != AssistantKayKpy.EnumAssistantKayKpy.Aucun)
                lines.Add(AssistantKayKpy.GetLineToPrintWizard(AssistantCoulomb.EnumAssistantCoulombType.Poussee, AssistantKayKpy.SelectedAssistantKa, libelleAction, Nom, reader));

            if (AssistantKayKpy.SelectedAssistantKp != AssistantKayKpy.EnumAssistantKayKpy.Aucun)
                lines.Add(AssistantKayKpy.GetLineToPrintWizard(AssistantCoulomb.EnumAssistantCoulombType.Butee, AssistantKayKpy.SelectedAssistantKp, libelleAction, Nom, reader));

            // The one kac/kpc assistant yields two lines, first called with true, then with false.
            if (AssistantKacKpc != null)
                lines.Add(AssistantKacKpc.GetLineToPrintWizard(true, libelleAction, Nom));

            if (AssistantKacKpc != null)
                lines.Add(AssistantKacKpc.GetLineToPrintWizard(false, libelleAction, Nom));

            if (AssistantCoefficientReaction != null)
                lines.Add(AssistantCoefficientReaction.GetLineToPrintWizard(libelleAction, Nom));

            return lines;
        }

        /// <summary>
        /// Any enum value other than Cote, Nom and ParamSol returns an empty string.
        /// </summary>
        public string GetLabelToDraw(DrawingSettings.DrawingSettings.EnumDataToDraw dataToDraw)
        {
            string result = "";
            switch (dataToDraw)
            {
                case DrawingSettings.DrawingSettings.EnumDataToDraw.Cote:
                    result = this.NiveauToitCouche.DisplayValueAndUnit;
                    break;
                case DrawingSettings.DrawingSettings.EnumDataToDraw.Nom:
                    result = this.Nom;
                    break;
                case DrawingSettings.DrawingSettings.EnumDataToDraw.ParamSol:
                    // ParamSol gives five lines joined by \n: wet weight, submerged weight,
                    // localized behavior, φ and c, each with its display value and unit and a
                    // localized label, except the behavior line.
                    result = $"{Project.Localizer["KreaPrintSynthPhas.ActionRedefinitionCouchesSols.Soil.PoidsVolumiqueHumide", LocalizedGroup.Controls]}={PoidsVolumiqueHumide.DisplayValueAndUnit}\n{Project.Localizer["KreaPrintSynthPhas.ActionRedefinitionCouchesSols.Soil.PoidsVolumiqueDejauge", LocalizedGroup.Controls]}={PoidsVolumiqueDejauge.DisplayValueAndUnit}\n{LocalizedBehavior}\n{Project.Localizer["KreaPrintSynthPhas.ActionRedefinitionCouchesSols.Soil.AngleFrottement", LocalizedGroup.Controls]}={AngleFrottement.DisplayValueAndUnit}\n{Project.Localizer["KreaPrintSynthPhas.ActionRedefinitionCouchesSols.Soil.Cohesion", LocalizedGroup.Controls]}={Cohesion.DisplayValueAndUnit}";
                    break;
            }
            return result;
        }
    }
}
