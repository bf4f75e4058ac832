using System;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
    /// <summary>
    /// Assistant pour les butons.
    /// Prend en compte ou non l'effet de Bracon.
    /// </summary>
    public class AssistantButonv2 : Assistant
    {
        public Data ModuleYoung { get; set; }
        public Data AireSection { get; set; }
        public Data EntreAxe { get; set; }
        public Data Precontrainte { get; set; }
        public Data RaideurVerticaleSemelle { get; set; }
        public Data LongueurUtile { get; set; }
        public Data Angle { get; set; }
        /// <summary>
        /// Calcul de kBracon
        /// </summary>
        public bool OptionBracon;

        /// <summary>
        /// Mode de calcul de l'effort admissible (effort ultime ou contrainte ultime)
        /// </summary>
        public AssistantTirantv2.EnumModeFadm ModeFadm;
        
        /// <summary>
        /// Calcul de l'effort admissible (fadm) ?
        /// </summary>
        public bool CalculerFadm;

        /// <summary>
        /// L'effort admissible en traction doit il être calculé
        /// </summary>
        public bool EnTraction;

        /// <summary>
        /// L'effort admissible en compression doit il être calculé
        /// </summary>
        public bool EnCompression;

        /// <summary>
        /// Le module de réaction de la semelle doit etre calculé
        /// </summary>
        public bool AssistantKSem;

        // Kadm
        public Data EffortUltimeTraction { get; set; }
        public Data ContrainteUltimeTraction { get; set; }
        public Data EffortUltimeCompression { get; set; }
        public Data ContrainteUltimeCompression { get; set; }

        // Ksem 
        public Data DimB { get; set; }
        public Data DimL { get; set; }
        public Data EM { get; set; }
        public Data AlphaRheo { get; set; }
        public Data LambdaC { get; set; }
        public Data LambdaD { get; set; }

        private void InitDataMembers()
        {
            ModuleYoung = DataHelper.GetInitializedData(ModuleYoung, "E", EnumDataType.Rigidite, false);
            AireSection = DataHelper.GetInitializedData(AireSection, "S", EnumDataType.Aire, false);
            EntreAxe = DataHelper.GetInitializedData(EntreAxe, "eh", EnumDataType.DistanceCote, false);
            Angle = DataHelper.GetInitializedData(Angle, "α", EnumDataType.Angle, false);
            
            // Precontrainte
            Precontrainte = DataHelper.GetInitializedData(Precontrainte, "P", EnumDataType.Effort, false);

            // Longueur utile
            LongueurUtile = DataHelper.GetInitializedData(LongueurUtile, "Lu", EnumDataType.DistanceCote, false);

            // Raideur semelle
            RaideurVerticaleSemelle = DataHelper.GetInitializedData(RaideurVerticaleSemelle, "Ksem", EnumDataType.Raideur, false);

            // Données Fadm
            EffortUltimeTraction = DataHelper.GetInitializedData(EffortUltimeTraction, "Fadm,trac", EnumDataType.Effort, false);
            ContrainteUltimeTraction = DataHelper.GetInitializedData(ContrainteUltimeTraction, "sigAdm,trac", EnumDataType.Pression, false);
            EffortUltimeCompression = DataHelper.GetInitializedData(EffortUltimeCompression, "Fadm,comp", EnumDataType.Effort, false);
            ContrainteUltimeCompression = DataHelper.GetInitializedData(ContrainteUltimeCompression, "sigAdm,comp", EnumDataType.Pression, false);

            // Calcul Ksem
            DimB = DataHelper.GetInitializedData(DimB, "B", EnumDataType.DistanceCote, false);
            DimL = DataHelper.GetInitializedData(DimL, "L", EnumDataType.DistanceCote, false);
            EM = DataHelper.GetInitializedData(EM, "EM", EnumDataType.Rigidite, false);
            AlphaRheo = DataHelper.GetInitializedData(AlphaRheo, "α,rheo", EnumDataType.SansUnite2Decimales, false);
            LambdaC = DataHelper.GetInitializedData(LambdaC, "Lambda,C", EnumDataType.SansUnite2Decimales, false);
            LambdaD = DataHelper.GetInitializedData(LambdaD, "Lambda,D", EnumDataType.SansUnite2Decimales, false);
        }

        /// <summary>
        /// Calcul de la raideur normale des butons pour une rangée.
        /// </summary>
        /// <returns></returns>
        public Data GetRaideur()
        {
            // Returned as is when a division guard below trips, so a zero length or zero spacing
            // yields a default K rather than an exception.
            var raideur = new Data("K", EnumDataType.Raideur, true);

            // Sécurité pour éviter la division par 0
            if (LongueurUtile.Value == 0) { return raideur; }

            // Calcul la raideur axiale du buton
            double raideurAxiale = (ModuleYoung.Value * AireSection.Value) / LongueurUtile.Value;

            // Calcul la raideur transverale du buton
            if (!OptionBracon)
            {
                // Si on ne prend pas en compte Bracon, on fixe les valeurs nécessaires
                Angle.Value = 0;
                // Without bracing the angle is forced to 0, so sin²(0) = 0 and this large footing
                // stiffness drops out of the total; it also overwrites the user's values in these
                // fields.
                RaideurVerticaleSemelle.Value = 1e11;
            }

            // Calcul la raideur en kN/m2
            double angle = Angle.Value * Math.PI / 180;

            // Series combination: total = Ka + Ksem·sin²α. Example: Ka = 1000, Ksem = 3000, α =
            // 30° gives sin² = 0.25, so total = 1000 + 750 = 1750.
            double raideurTotale = raideurAxiale + RaideurVerticaleSemelle.Value * Math.Sin(angle) * Math.Sin(angle);

            // Sécurité pour éviter la division par 0
            if (raideurTotale == 0 || EntreAxe.Value == 0) { return raideur; }

            // Calcul de kBracon si l'option est sélectionnée
            if (OptionBracon)
            {
                // Springs in series divided by the spacing: Ka·Ksem·sin²α / (Ka + Ksem·sin²α) /
                // eh. With the numbers above and eh = 2, that is 1000·750/1750/2 ≈ 214.3.
                raideur.Value = raideurAxiale * RaideurVerticaleSemelle.Value * Math.Sin(angle) * Math.Sin(angle) / raideurTotale / EntreAxe.Value;
            }
            else
            {
                // Without bracing the stiffness per metre is Ka / eh; for example 1000 / 2 = 500.
                raideur.Value = raideurAxiale / EntreAxe.Value;
            }

            return raideur;
        }


        /// <summary>
        /// Calcul de la précontrainte surfacique
        /// </summary>
        /// <returns></returns>
        public Data GetPrecontrainte()
        {
            // Stays at its default value when the spacing is 0.
            var d = new Data("P", EnumDataType.Effort, true);

            double eh = EntreAxe.Value;

            if (eh != 0)
            {
                // The strut prestress is spread over the spacing to give a force per metre of
                // wall; for example 200 / 2.5 = 80.
                d.Value = Precontrainte.Value / eh;
            }

            return d;
        }

        /// <summary>
        /// Get the caluculated value of compression admissible effort for a strut
        /// </summary>
        /// <returns></returns>
        public Data GetEffortAdmissibleCompressionn()
        {
            var d = new Data("Fadm,comp", 0.0, EnumDataType.Effort, true);

            double eh = EntreAxe.Value;

            // The value stays at 0 unless compression is requested and the spacing is non-zero.
            if ((eh != 0) && EnCompression)
            {
                if (ModeFadm == AssistantTirantv2.EnumModeFadm.Effort)
                {
                    d.Value = EffortUltimeCompression.Value / eh;
                }
                else
                {
                    // The ultimate stress is turned into a force through the section area, then
                    // divided by the spacing.
                    d.Value = ContrainteUltimeCompression.Value * AireSection.Value / eh;
                }
            }

            return d;
        }
       /// <summary>
        /// Get the caluculated value of traction admissible effort for a strut
        /// </summary>
        /// <returns></returns>
        public Data GetEffortAdmissibleTraction()
        {
            var d = new Data("Fadm,tract", 0.0, EnumDataType.Effort, true);

            double eh = EntreAxe.Value;

            // The value stays at 0 unless traction is requested and the spacing is non-zero.
            if ((eh != 0) && EnTraction)
            {
                if (ModeFadm == AssistantTirantv2.EnumModeFadm.Effort)
                {
                    d.Value = EffortUltimeTraction.Value / eh;
                }
                else
                {
                    d.Value = ContrainteUltimeTraction.Value * AireSection.Value / eh;
                }
            }

            return d;
        }

        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public AssistantButonv2()
        {
            InitDataMembers();
        }

        public void CopyFrom(AssistantButonv2 source)
        {
            // Makes sure every target field exists before copying into it, so CopyFrom never runs
            // on a null member.
            InitDataMembers();

            ModuleYoung.CopyFrom(source.ModuleYoung);
            AireSection.CopyFrom(source.AireSection);
            EntreAxe.CopyFrom(source.EntreAxe);
            Precontrainte.CopyFrom(source.Precontrainte);
            LongueurUtile.CopyFrom(source.LongueurUtile);
            RaideurVerticaleSemelle.CopyFrom(source.RaideurVerticaleSemelle);
            Angle.CopyFrom(source.Angle);
            OptionBracon = source.OptionBracon;
            CalculerFadm = source.CalculerFadm;
            EnTraction = source.EnTraction;
            EnCompression = source.EnCompression;
            AssistantKSem = source.AssistantKSem;
            ModeFadm = source.ModeFadm;
            EffortUltimeTraction.CopyFrom(source.EffortUltimeTraction);
            ContrainteUltimeTraction.CopyFrom(source.ContrainteUltimeTraction);
            EffortUltimeCompression.CopyFrom(source.EffortUltimeCompression);
            ContrainteUltimeCompression.CopyFrom(source.ContrainteUltimeCompression);
            DimB.CopyFrom(source.DimB);
            DimL.CopyFrom(source.DimL);
            EM.CopyFrom(source.EM);
            AlphaRheo.CopyFrom(source.AlphaRheo);
            LambdaC.CopyFrom(source.LambdaC);
            LambdaD.CopyFrom(source.LambdaD);
        }

        public override bool CheckIntegrity()
        {
            // The members are initialised first because CheckValue copies into them and they may
            // be null after loading.
            InitDataMembers();

            CheckValue(ModuleYoung);
            CheckValue(AireSection);
            CheckValue(EntreAxe);
            CheckValue(Precontrainte);
            CheckValue(LongueurUtile);

            if (OptionBracon)
            {
                if (AssistantKSem)
                {
                    CheckValue(DimB);
                    CheckValue(DimL);
                    CheckValue(EM);
                    CheckValue(AlphaRheo);
                    CheckValue(LambdaC);
                    CheckValue(LambdaD);
                    // Ksem is computed from the footing data before it is checked, so the check
                    // sees the computed value or a void one when the denominator is 0.
                    CalculeKsem();
                    CheckValue(RaideurVerticaleSemelle);
                }
                else
                {
                    CheckValue(RaideurVerticaleSemelle);
                }
                CheckValue(Angle);
                // With bracing an angle of 0 would cancel the sin² term, so only strictly positive
                // angles are accepted.
                if (Angle.Value <= 0)
                {
                    AddError(Angle, "CommonErrors.InfEgalZero");
                }
            }

            if (CalculerFadm)
            {
                if (ModeFadm == AssistantTirantv2.EnumModeFadm.Effort)
                {
                    if (EnCompression) CheckValue(EffortUltimeCompression);
                    if (EnTraction) CheckValue(EffortUltimeTraction);
                }
                else
                {
                    if (EnCompression) CheckValue(ContrainteUltimeCompression);
                    if (EnTraction) CheckValue(ContrainteUltimeTraction);
                }
            }

            // This returns true when no errors exist, as the other assistants do.
            return !HasError;
        }


        /// <summary>
        /// Calcule la raideur verticale de la semelle
        /// </summary>
        private void CalculeKsem()
        {
            // Marked void first so that a zero denominator leaves no stale stiffness behind.
            RaideurVerticaleSemelle.IsVoid = true;
            
            // A fixed value of the t term used in the formula below.
            double tsp = 0.6;

            // Calcul du terme : (lambda,c*b*alpha,rheo + 2*t*((lambda,d*b/t)^alpha,rheo))
            double denominateur = LambdaC.Value * DimB.Value * AlphaRheo.Value + 2 * tsp * Math.Pow(LambdaD.Value * DimB.Value / tsp,AlphaRheo.Value);

            // Sécurité en cas de division par 0
            if (denominateur == 0) { return; }

            // Calcul du résultat final
            RaideurVerticaleSemelle.Value = 9 * EM.Value * DimB.Value * DimL.Value / denominateur;
        }

        private void CheckValue(Data data)
        {
            // A value is copied back only when the format check returns a usable value; errors go
            // into ErrorMessages.
            Data v = DataHelper.CheckDataFormat(data, ErrorMessages);
            if (!DataHelper.IsNullOrVoid(v)) { data.CopyFrom(v); }
        }

        public LineToPrintWizard GetLineToPrintWizard(int numeroAction)
        {
            var ltpw = new LineToPrintWizardTirant();
            ltpw.Numero = numeroAction.ToString();

            return ltpw;            
        }

    }
}
