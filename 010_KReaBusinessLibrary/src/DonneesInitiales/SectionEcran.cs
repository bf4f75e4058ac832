/*
 * Holds one section of the wall as a level (CoteSection), four physical values and an
 * AssistantParoi, with a deep-copy constructor, a comparer and format checks. ProprietesEcran
 * sorts its section list with CompareSectionsByCote and renumbers it, so the order and Numero of a
 * section come from that list. CheckIntegrity first re-prepares the Data members, then runs the
 * field checks in a fixed order. Each check runs the field through DataHelper.CheckDataFormat and
 * copies the checked result back when it is valid. On a bad format it clears InputString, and on a
 * rule failure it adds an error key.
 */
using System;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Assistants.Paroi;

namespace KReaBusinessLibrary.DonneesInitiales
{
    public class SectionEcran : ISectionEcran
        ,ITransposable
    {
        #region ISectionEcran Members

        public Int32 Numero { get; set; }

        public Data CoteSection { get; set; }

        public Data ProduitInertieSection { get; set; }

        public Data RigiditeCylindriqueSection { get; set; }

        public Data RayonSection { get; set; }

        public Data PoidsSurfaciqueSection { get; set; }

        public AssistantParoi AssistantParoi { get; set; }

        #endregion

        public SectionEcran()
        {
            // Stays -1 until the Sections getter of ProprietesEcran sorts the list and numbers
            // each section from 1.
            Numero = -1;
            AssistantParoi = new AssistantParoi();
            InitDataMembers();
            this.CoteSection.Value = 0;
            this.ProduitInertieSection.Value = 0;
            this.RigiditeCylindriqueSection.Value = 0;
            this.PoidsSurfaciqueSection.Value = 0;
            // The radius defaults to 1 rather than 0, which matches CheckRayon turning a zero
            // radius into 1.
            this.RayonSection.Value = 1;
        }

        private void InitDataMembers()
        {
            // Each property's current value is passed in, so the same method serves two callers.
            // In the constructor every property is still null, and CheckIntegrity runs it again
            // before validating.
            this.CoteSection = DataHelper.GetInitializedData(this.CoteSection, "z", EnumDataType.DistanceCote, false);
            this.ProduitInertieSection = DataHelper.GetInitializedData(this.ProduitInertieSection, "EI", EnumDataType.ProduitInertie, true);
            this.RigiditeCylindriqueSection = DataHelper.GetInitializedData(this.RigiditeCylindriqueSection, "Rc", EnumDataType.RigiditeCylindrique, false);
            this.PoidsSurfaciqueSection = DataHelper.GetInitializedData(this.PoidsSurfaciqueSection, "W", EnumDataType.PoidsSurfacique, true);
            this.RayonSection = DataHelper.GetInitializedData(this.RayonSection, "rS", EnumDataType.DistanceCote, false);
        }


        /// <summary>Transpose supplied value to coordinates of data member: CoteSection</summary>
        /// <param name="refValue">Value of reference to transpose coordinate CoteSection</param>
        public void Transpose(double refValue)
        {
            CoteSection.Transpose(refValue);
        }

        public SectionEcran(SectionEcran sec)
        {
            this.Numero = sec.Numero;
            // Every member gets a new Data object, and a new AssistantParoi filled by CopyFrom, so
            // the copy shares no instance with the source. DiviseSectionsAlaCote depends on this:
            // it changes a copy's level and inserts the copy next to the original.
            this.CoteSection = new Data(sec.CoteSection);
            this.ProduitInertieSection = new Data(sec.ProduitInertieSection);
            this.RigiditeCylindriqueSection = new Data(sec.RigiditeCylindriqueSection);
            this.PoidsSurfaciqueSection = new Data(sec.PoidsSurfaciqueSection);
            this.RayonSection = new Data(sec.RayonSection);
            this.AssistantParoi = new AssistantParoi();
            this.AssistantParoi.CopyFrom(sec.AssistantParoi);
        }

        /// <summary>
        /// Methode de comparaison entre 2 sections d'ecrans
        /// </summary>
        /// <param name="section1">section 1 a comparer</param>
        /// <param name="section2">section 2 a comparer</param>
        /// <returns>
        /// 1 si section1 est plus basse que section2 
        /// 0 si les deux sections sont a la meme hauteur 
        /// -1 si section 1 est plus haute que section 2
        /// </returns>
        public static Int32 CompareSectionsByCote(SectionEcran section1, SectionEcran section2)
        {
            // Null sections sort after non-null ones, and sections with a void level sort after
            // those with a set level.
            if (section1 == null && section2 == null)
            {
                return 0;
            }
            else if (section1 == null || section2 == null)
            {
                if (section1 != null)
                    return -1;
                else
                    return 1;
            }
            else
            {
                if (DataHelper.IsNullOrVoid(section1.CoteSection) && DataHelper.IsNullOrVoid(section2.CoteSection))
                    return 0;
                else if (DataHelper.IsNullOrVoid(section1.CoteSection) || DataHelper.IsNullOrVoid(section2.CoteSection))
                {
                    if (!DataHelper.IsNullOrVoid(section1.CoteSection))
                        return -1;
                    else
                        return 1;
                }
                else if (ReferenceEquals(section1.CoteSection, section2.CoteSection) || section1.CoteSection.Value == section2.CoteSection.Value)
                    return 0;
                else if (Project.Point1EstEnDessousDePoint2(section1.CoteSection, section2.CoteSection))
                    return 1;
                else
                    return -1;
            }
        }

        public bool CheckIntegrity()
        {
            this.InitDataMembers();
            // The && chain stops at the first failure, so only that field gets its error key or
            // cleared input and the later checks do not run. The level is checked first.
            return CheckCoteSection() &&
                CheckProduitInertie() &&
                CheckRayon() &&
                CheckPoidsSurfacique() &&
                CheckRigiditeCylindrique();
        }

        public bool CheckRigiditeCylindrique()
        {
            Boolean check = true;
            Data DataBufferForCheckDataFormat = DataHelper.CheckDataFormat(RigiditeCylindriqueSection);
            if (!DataHelper.IsNullOrVoid(DataBufferForCheckDataFormat))
                this.RigiditeCylindriqueSection.CopyFrom(DataBufferForCheckDataFormat);
            else
            {
                // A bad format only clears the input text here; no error key is added for this
                // field.
                this.RigiditeCylindriqueSection.InputString = null;
                check = false;
            }
            return check;
        }

        public bool CheckRayon()
        {
            Boolean check = true;
            Data DataBufferForCheckDataFormat = DataHelper.CheckDataFormat(RayonSection);
            if (!DataHelper.IsNullOrVoid(DataBufferForCheckDataFormat))
            {
                // Zero is replaced by 1 before the sign test. An input of 0 stores a radius of 1.
                // An input of -2 adds RayonInfZero, clears the input and leaves the stored value
                // unchanged.
                if (DataBufferForCheckDataFormat.Value == 0)
                    DataBufferForCheckDataFormat.Value = 1;
                if (DataBufferForCheckDataFormat.Value < 0)
                {
                    this.RayonSection.ErrorMessages.Add("DefinitionEcranForm.RayonInfZero");
                    this.RayonSection.InputString = null;
                    check = false;
                }
                else
                    this.RayonSection.CopyFrom(DataBufferForCheckDataFormat);
            }
            else
            {
                this.RayonSection.InputString = null;
                check = false;
            }
            return check;
        }

        public bool CheckPoidsSurfacique()
        {
            Boolean check = true;
            Data DataBufferForCheckDataFormat = DataHelper.CheckDataFormat(PoidsSurfaciqueSection);
            if (!DataHelper.IsNullOrVoid(DataBufferForCheckDataFormat))
                this.PoidsSurfaciqueSection.CopyFrom(DataBufferForCheckDataFormat);
            else
            {
                this.PoidsSurfaciqueSection.InputString = null;
                check = false;
            }
            return check;
        }

        public bool CheckProduitInertie()
        {
            Boolean check = true;
            Data DataBufferForCheckDataFormat = DataHelper.CheckDataFormat(ProduitInertieSection);
            if (!DataHelper.IsNullOrVoid(DataBufferForCheckDataFormat))
            {
                // EI must be strictly positive. A value of 0 or below adds EiInfZero but keeps the
                // InputString, unlike CheckRayon.
                if (DataBufferForCheckDataFormat.Value <= 0)
                {
                    this.ProduitInertieSection.ErrorMessages.Add("DefinitionEcranForm.EiInfZero");
                    check = false;
                }
                else
                    this.ProduitInertieSection.CopyFrom(DataBufferForCheckDataFormat);
            }
            else
            {
                this.ProduitInertieSection.InputString = null;
                check = false;
            }
            return check;
        }

        public bool CheckCoteSection()
        {
            Boolean check = true;
            Data DataBufferForCheckDataFormat = DataHelper.CheckDataFormat(CoteSection);
            if (!DataHelper.IsNullOrVoid(DataBufferForCheckDataFormat))
            {
                string lComment;
                // CheckNiveau rejects a level only when the active project uses depths
                // (Profondeurs) and the level is set and negative. A level of -2 fails in such a
                // project and passes otherwise.
                if (!ProprietesEcran.CheckNiveau(DataBufferForCheckDataFormat, out lComment))
                {
                    this.CoteSection.ErrorMessages.Add(lComment);
                    check = false;
                }
                else
                {
                    this.CoteSection.CopyFrom(DataBufferForCheckDataFormat);
                }
            }
            else
            {
                this.CoteSection.InputString = null;
                check = false;
            }
            return check;
        }
    }
}
