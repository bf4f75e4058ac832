/*
 * Holds inputs for E, S, the free and sealed lengths, the spacing eh, P and an admissible force or
 * stress, and derives values per unit of spacing from them. Each derived getter builds a fresh
 * Data, divides by EntreAxe (for the stiffness, by the useful length times EntreAxe) and leaves
 * the value at its default when that divisor is zero. The constructor, CopyFrom and CheckIntegrity
 * all call InitDataMembers, so each member goes through DataHelper.GetInitializedData with its
 * symbol and type before it is used. CalculerFadm and ModeFadm decide which admissible input
 * CheckIntegrity validates, while GetEffortAdmissible looks only at ModeFadm.
 */
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
    public class AssistantTirantv2 : Assistant
    {
        public Data ModuleYoung { get; set; }
        public Data AireSection { get; set; }
        public Data LongueurLibre { get; set; }
        public Data LongueurScellee { get; set; }
        public Data EntreAxe { get; set; }
        public Data Precontrainte { get; set; }
        /// <summary>
        /// Chooses whether Fadm comes straight from a force (EffortUltimeTraction) or from a stress
        /// multiplied by AireSection (ContrainteUltimeTraction).
        /// </summary>
        public enum EnumModeFadm
        {
            Effort,
            Contrainte
        }
        public EnumModeFadm ModeFadm;
        /// <summary>
        /// When this is false, CheckIntegrity validates neither admissible input.
        /// GetEffortAdmissible does not read this flag.
        /// </summary>
        public bool CalculerFadm;
        public Data EffortUltimeTraction { get; set; }
        public Data ContrainteUltimeTraction { get; set; }

        private void InitDataMembers()
        {
            this.ModuleYoung = DataHelper.GetInitializedData(this.ModuleYoung, "E", EnumDataType.Rigidite);
            this.AireSection = DataHelper.GetInitializedData(this.AireSection, "S", EnumDataType.Aire);
            this.LongueurLibre = DataHelper.GetInitializedData(this.LongueurLibre, "Ll", EnumDataType.DistanceCote);
            this.LongueurScellee = DataHelper.GetInitializedData(this.LongueurScellee, "Ls", EnumDataType.DistanceCote);
            this.EntreAxe = DataHelper.GetInitializedData(this.EntreAxe, "eh", EnumDataType.DistanceCote);
            this.Precontrainte = DataHelper.GetInitializedData(this.Precontrainte, "P", EnumDataType.Effort);
            this.EffortUltimeTraction = DataHelper.GetInitializedData(this.EffortUltimeTraction, "Fadm", EnumDataType.Effort);
            this.ContrainteUltimeTraction = DataHelper.GetInitializedData(this.ContrainteUltimeTraction, "sigAdm", EnumDataType.Pression);
        }

        public Data GetLongueurUtile()
        {
            var d = new Data("Lu", EnumDataType.DistanceCote);
            // Lu = Ll + Ls / 2. For example, Ll = 4 and Ls = 6 give Lu = 7.
            d.Value = this.LongueurLibre.Value + this.LongueurScellee.Value / 2;
            return d;
        }

        public Data GetLongueurScellee()
        {
            return new Data(this.LongueurScellee);
        }

        public Data GetRaideur()
        {
            var d = new Data("K", EnumDataType.Raideur, true);
            // K = E · S / (Lu · eh). For example, E = 200000, S = 0.001, Lu = 7 and eh = 2 give
            // 200 / 14 ≈ 14.29. If Lu or eh is zero, K stays at its default.
            var dLu = this.GetLongueurUtile().Value * this.EntreAxe.Value;
            if (dLu != 0)
            {
                d.Value = this.ModuleYoung.Value * this.AireSection.Value / dLu;
            }
            return d;
        }

        public Data GetPrecontrainte()
        {
            // Spreads P over the spacing. For example, P = 100 with eh = 2.5 gives 40.
            Data precontrainteParMetre = new Data("P", EnumDataType.Effort, true);
            var dEh = this.EntreAxe.Value;
            if (dEh != 0)
            {
                precontrainteParMetre.Value = this.Precontrainte.Value / dEh;
            }

            return precontrainteParMetre;
        }

        /// <summary>
        /// In Effort mode, Fadm = EffortUltimeTraction / eh. In any other mode, Fadm = sigAdm · S /
        /// eh. For example, sigAdm = 500, S = 0.002 and eh = 2 give 0.5.
        /// </summary>
        public Data GetEffortAdmissible()
        {
            var result = new Data("Fadm", EnumDataType.Effort, true);
            var dEh = this.EntreAxe.Value;
            if (dEh != 0)
            {
                if (this.ModeFadm == EnumModeFadm.Effort)
                {
                    result.Value = this.EffortUltimeTraction.Value / dEh;
                }
                else // ModeFadm == EnumModeFadm.Contrainte
                {
                    result.Value = this.ContrainteUltimeTraction.Value * this.AireSection.Value / dEh;
                }
            }
            return result;
        }
        public AssistantTirantv2()
            : base()
        {
            this.InitDataMembers();
        }

        /// <summary>
        /// InitDataMembers runs first so each target member has been initialised before values are
        /// copied into it. Unlike AssistantTirant.CopyFrom, error messages are not copied.
        /// </summary>
        public void CopyFrom(AssistantTirantv2 assistantTirant)
        {
            this.InitDataMembers();

            this.ModuleYoung.CopyFrom(assistantTirant.ModuleYoung);
            this.AireSection.CopyFrom(assistantTirant.AireSection);
            this.LongueurLibre.CopyFrom(assistantTirant.LongueurLibre);
            this.LongueurScellee.CopyFrom(assistantTirant.LongueurScellee);
            this.EntreAxe.CopyFrom(assistantTirant.EntreAxe);
            this.Precontrainte.CopyFrom(assistantTirant.Precontrainte);

            this.CalculerFadm = assistantTirant.CalculerFadm;
            this.ModeFadm = assistantTirant.ModeFadm;
            this.EffortUltimeTraction.CopyFrom(assistantTirant.EffortUltimeTraction);
            this.ContrainteUltimeTraction.CopyFrom(assistantTirant.ContrainteUltimeTraction);
        }

        public void InitFromAssistantTirant(AssistantTirant assistantTirant)
        {
        }

        /// <summary>
        /// Returns true when no error was found, as AssistantTirant does; unlike it, this leaves
        /// earlier messages in place.
        /// </summary>
        public override bool CheckIntegrity()
        {
            // Members are initialised before checking. Among the admissible inputs, only the one
            // matching ModeFadm is checked, and only when CalculerFadm is set.
            this.InitDataMembers();
            this.CheckValue(ModuleYoung);
            this.CheckValue(AireSection);
            this.CheckValue(LongueurLibre);
            this.CheckValue(LongueurScellee);
            this.CheckValue(EntreAxe);
            this.CheckValue(Precontrainte);

            if (this.CalculerFadm)
            {
                if (this.ModeFadm == EnumModeFadm.Effort)
                {
                    this.CheckValue(EffortUltimeTraction);
                }
                else // ModeFadm == EnumModeFadm.Contrainte
                {
                    this.CheckValue(ContrainteUltimeTraction);
                }
            }

            return !this.HasError;
        }

        /// <summary>
        /// Writes the checked form back into the same Data object. When that form is null or void,
        /// the member keeps its value, and whatever CheckDataFormat added to ErrorMessages stays
        /// there.
        /// </summary>
        private void CheckValue(Data data)
        {
            var d1 = DataHelper.CheckDataFormat(data, this.ErrorMessages);
            if (!DataHelper.IsNullOrVoid(d1)) { data.CopyFrom(d1); }
        }

        /// <summary>
        /// Only the action number is filled in on the returned line.
        /// </summary>
        public LineToPrintWizard GetLineToPrintWizard(int numeroAction)
        {
            return new LineToPrintWizardTirant
            {
                Numero = numeroAction.ToString(),
            };
        }
    }
}
