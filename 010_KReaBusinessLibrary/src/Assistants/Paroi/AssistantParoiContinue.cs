/*
 * Models a continuous wall by its modulus and thickness, derives its bending stiffness E·e³/12
 * and, for a cylindrical enclosure of given radius, its ring stiffness E·e/R², and can split the
 * wall height into slices whose thickness varies with a deviation percentage. CheckIntegrity
 * validates the inputs and turns the deviation option off for non-cylindrical walls;
 * CalculSousSectionsDeviation calls it first and returns no slices on any error.
 * GetLineToPrintWizard copies the inputs and both derived values into a print line.
 */
using System;
using System.Collections.Generic;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;
using static KReaBusinessLibrary.DonneesInitiales.ProjectOptions;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.Assistants.Paroi
{
    public class AssistantParoiContinue : Assistant
    {
        /// <summary>
        /// Valeur prédéfinie du module de Young
        /// </summary>
        public AssistantParoiComposite.EnumCaracteristiquesEcranPieuxBeton ValeurModuleYoungPredefini { get; set; }

        /// <summary>
        /// Indique si paroi continue cylindrique
        /// </summary>
        public bool IsEnceinteCylindrique { get; set; }

        /// <summary>
        /// Module de Young de la paroi continue
        /// </summary>
        public Data ModuleYoung { get; set; }

        /// <summary>
        /// Epaisseur de l'écran
        /// </summary>
        public Data EpaisseurEcran { get; set; }

        /// <summary>
        /// Prendre en compte l'option déviations
        /// </summary>
        public bool OptionDeviation { get; set; }

        /// <summary>
        /// Deviation inputs: z0 is the level the thickness change is measured from, ztoit and zbase
        /// bound the sliced height, d is a percentage, nSect the slice count and w is copied
        /// unchanged into each slice; CheckIntegrity checks them only when OptionDeviation is on.
        /// </summary>
        public Data z0 { get; set; }

        public Data ztoit { get; set; }

        public Data zbase { get; set; }

        public Data d { get; set; }

        public Data nSect { get; set; }
        public Data w { get; set; }

        public Data RayonEnceinteCylindrique { get; set; }

        /// <summary>
        /// Returns an empty list when the checks fail, the option is off, nSect is not positive, or
        /// top and base coincide.
        /// </summary>
        public List<AssistantDeviationResultLine> CalculSousSectionsDeviation(EnumTypeProjetCotesProfondeurs typeProf)
        {
            List<AssistantDeviationResultLine> sousSections = new List<AssistantDeviationResultLine>();

            CheckIntegrity();

            if (HasError || !OptionDeviation || nSect.Value <= 0)
            {
                return sousSections;
            }

            // Depths use sign +1 and elevations -1: depths ztoit 0, zbase 10, nSect 4 give dz =
            // -10 and slices 0–2.5, 2.5–5, 5–7.5, 7.5–10; elevations ztoit 10, zbase 0 also give
            // dz = -10 and slices 10–7.5 down to 2.5–0.
            int signProf = typeProf == EnumTypeProjetCotesProfondeurs.Profondeurs ? 1 : -1;
            double dz = signProf * (ztoit.Value - zbase.Value);
            if (dz == 0)
            {
                return sousSections;
            }

            for (int i = 0; i < nSect.Value; i++)
            {
                AssistantDeviationResultLine ssSection = new AssistantDeviationResultLine();
                ssSection.iSect.Value = i + 1;
                // Each slice's top is the previous slice's base, so slices join without gaps; only
                // the first starts at ztoit.
                ssSection.zt.Value = i == 0 ? ztoit.Value : sousSections[i - 1].zb.Value;
                ssSection.zb.Value = ztoit.Value - signProf * (((ssSection.iSect.Value * dz) / nSect.Value));
                // This works out to -dz / nSect for every slice, under either sign convention.
                ssSection.h.Value = signProf * (ssSection.zb.Value - ssSection.zt.Value);

                ssSection.R.Value = RayonEnceinteCylindrique.Value;

                // Thickness is taken at the slice midpoint, since z0 - zt + 0.5(zt - zb) equals z0
                // minus the midpoint: with e 0.8, d 1, depths, z0 0 and a slice 0–5 the midpoint
                // is 2.5 and t = 0.8 - 2·0.01·(0 - 2.5) = 0.85.
                ssSection.t.Value = EpaisseurEcran.Value - (2 * (((d.Value / 100) * signProf) * (z0.Value - ssSection.zt.Value + (0.5 * (ssSection.zt.Value - ssSection.zb.Value)))));

                // Scales the whole wall's ring stiffness by t/e, e.g. 0.85/0.8 = 1.0625 times;
                // EpaisseurEcran must be non-zero.
                ssSection.Rc.Value = RigiditeCylindrique.Value * ssSection.t.Value / EpaisseurEcran.Value;

                ssSection.w.Value = w.Value;
                sousSections.Add(ssSection);
            }

            return sousSections;
        }

        [XmlIgnore]
        public Data ProduitInertie
        {
            get
            {
                Data result = new Data("EI", EnumDataType.ProduitInertie, true);

                if (!DataHelper.IsNullOrVoid(ModuleYoung) && !DataHelper.IsNullOrVoid(EpaisseurEcran))
                {
                    // E 30000000 and e 0.5 give 30000000·0.125/12 = 312500; a void modulus or
                    // thickness leaves the result void.
                    result.Value = ModuleYoung.Value * Math.Pow(EpaisseurEcran.Value, 3) / 12.0;
                }

                return result;
            }
        }

        /// <summary>
        /// Rigidité de l'enceinte cylindrique (paroi continue) Rc = E x e / R²
        /// </summary>
        [XmlIgnore]
        public Data RigiditeCylindrique
        {
            get
            {
                Data result = new Data("Rc", EnumDataType.RigiditeCylindrique, false);

                // A void radius leaves the result void; a radius of zero or less gives 0 without
                // reading E or e; E 30000000, e 0.5 and R 10 give 15000000/100 = 150000.
                if (!DataHelper.IsNullOrVoid(RayonEnceinteCylindrique))
                {
                    if (RayonEnceinteCylindrique.Value > 0)
                    {
                        if (!DataHelper.IsNullOrVoid(ModuleYoung) && !DataHelper.IsNullOrVoid(EpaisseurEcran))
                        {
                            result.Value = ModuleYoung.Value * EpaisseurEcran.Value / Math.Pow(RayonEnceinteCylindrique.Value, 2);
                        }
                    }
                    else
                    {
                        result.Value = 0.0;
                    }
                }

                return result;
            }
        }

        #region Constructeur

        /// <summary>
        /// Starts with a custom modulus and a non-cylindrical wall, then gives each Data member its
        /// name and data type through InitDataMembers.
        /// </summary>
        public AssistantParoiContinue()
        {
            ValeurModuleYoungPredefini = AssistantParoiComposite.EnumCaracteristiquesEcranPieuxBeton.Personnalise;
            IsEnceinteCylindrique = false;

            InitDataMembers();
        }

        #endregion

        /// <summary>
        /// Passes each current member back into DataHelper.GetInitializedData with its name and
        /// type; CheckIntegrity calls this again, so its checks run on what it returns.
        /// </summary>
        private void InitDataMembers()
        {
            ModuleYoung = DataHelper.GetInitializedData(ModuleYoung, "E", EnumDataType.Rigidite, false);
            EpaisseurEcran = DataHelper.GetInitializedData(EpaisseurEcran, "e", EnumDataType.DistanceCote, false);

            RayonEnceinteCylindrique = DataHelper.GetInitializedData(RayonEnceinteCylindrique, "t", EnumDataType.DistanceCote, false);

            z0 = DataHelper.GetInitializedData(z0, "z0", EnumDataType.DistanceCote, false);
            ztoit = DataHelper.GetInitializedData(ztoit, "ztoit", EnumDataType.DistanceCote, false);
            zbase = DataHelper.GetInitializedData(zbase, "zbase", EnumDataType.DistanceCote, false);
            d = DataHelper.GetInitializedData(d, "d", EnumDataType.Pourcentage, false);
            nSect = DataHelper.GetInitializedData(nSect, "nSect", EnumDataType.Entier, false);
            w = DataHelper.GetInitializedData(w, "w", EnumDataType.PoidsSurfacique, true);
        }

        /// <summary>
        /// Copies modulus, thickness and radius with Data.CopyFrom but the deviation inputs by
        /// Value only; every Data member on both sides must be non-null.
        /// </summary>
        public void CopyFrom(AssistantParoiContinue source)
        {
            ValeurModuleYoungPredefini = source.ValeurModuleYoungPredefini;
            this.ModuleYoung.CopyFrom(source.ModuleYoung);
            this.EpaisseurEcran.CopyFrom(source.EpaisseurEcran);
            this.RayonEnceinteCylindrique.CopyFrom(source.RayonEnceinteCylindrique);
            IsEnceinteCylindrique = source.IsEnceinteCylindrique;
            OptionDeviation = source.OptionDeviation;
            z0.Value = source.z0.Value;
            ztoit.Value = source.ztoit.Value;
            zbase.Value = source.zbase.Value;
            d.Value = source.d.Value;
            nSect.Value = source.nSect.Value;
            w.Value = source.w.Value;
        }

        /// <summary>
        /// Formats one input in place: messages go to ErrorMessages and only a non-void formatted
        /// value replaces the input.
        /// </summary>
        private void CheckDataFormat(Data data)
        {
            Data formattedValue = DataHelper.CheckDataFormat(data, this.ErrorMessages);
            if (!DataHelper.IsNullOrVoid(formattedValue))
            {
                data.CopyFrom(formattedValue);
            }
        }

        public override bool CheckIntegrity()
        {
            ErrorMessages.Clear();

            InitDataMembers();

            CheckDataFormat(ModuleYoung);

            if (IsEnceinteCylindrique)
            {
                CheckDataFormat(RayonEnceinteCylindrique);
            }
            CheckDataFormat(EpaisseurEcran);

            //Les options ne sont utilisées que en combinaison avec une enceinte cylindrique
            if (!IsEnceinteCylindrique)
            {
                // This change to OptionDeviation persists after the call, so a later
                // CalculSousSectionsDeviation on a non-cylindrical wall returns no slices.
                OptionDeviation = false;
            }

            if (OptionDeviation)
            {
                CheckDataFormat(z0);
                CheckDataFormat(ztoit);
                CheckDataFormat(zbase);

                CheckDataFormat(d);

                // d must lie within 0–100 and nSect must not exceed 100; a non-positive nSect
                // raises no error here but yields no slices later.
                if (d.Value < 0)
                {
                    this.AddError(d, "CommonErrors.InfZero");
                }

                if (d.Value > 100)
                {
                    this.AddError(d, "AssistantParoiContinue.dSupCent");
                }

                CheckDataFormat(nSect);

                if (nSect.Value > 100)
                {
                    this.AddError(nSect, "AssistantParoiContinue.nSectSupCent");
                }

                CheckDataFormat(w);
            }

            return !HasError;
        }

        public LineToPrintWizardParoiContinue GetLineToPrintWizard()
        {
            LineToPrintWizardParoiContinue lineToPrintWizard = new LineToPrintWizardParoiContinue();
            lineToPrintWizard.E = new Data(this.ModuleYoung);
            lineToPrintWizard.r = new Data(this.RayonEnceinteCylindrique);
            lineToPrintWizard.ep = new Data(this.EpaisseurEcran);
            lineToPrintWizard.EI = new Data(this.ProduitInertie);
            lineToPrintWizard.Rc = new Data(this.RigiditeCylindrique);
            return lineToPrintWizard;
        }

    }
}
