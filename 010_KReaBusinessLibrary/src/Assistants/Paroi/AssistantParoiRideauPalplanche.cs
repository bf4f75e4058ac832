/*
 * Describes a sheet-pile curtain wall element chosen from a main series and up to two sub-series,
 * and turns it into a bending stiffness EI and a surface weight for wall calculations. The three
 * series supply, in priority order, the series ids used for the C1, C2 and CF combo piles. The
 * main series id then decides whether SelectedPile is a database lookup of a predefined pair, a
 * pile computed here from the C2 and CF piles, or the CF pile itself. EI, PoidsSurfacique, Section
 * and the print line all read SelectedPile, which is recomputed on every access.
 * GetEIValueFromSelectedPile reloads every part from ExternalDataPiles before it reads EI.
 */
using System;
using System.Collections.Generic;
using KReaBusinessLibrary.Printing;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants.Paroi
{
    public class AssistantParoiRideauPalplanche : Assistant, IPileDescriptor
    {
        /// <summary>
        /// Converts the selected pile's Weight into the surface weight, for example a Weight of 150
        /// gives 1.5.
        /// </summary>
        private const double WeightToSurfacicWeightFactor = 0.01;

        public PileSerie MainSerie { get; set; }
        public PileSerie SousSerie1 { get; set; }
        public PileSerie SousSerie2 { get; set; }
        public Pile ComboC1Pile { get; set; }
        public Pile ComboC2Pile { get; set; }
        public Pile ComboCFPile { get; set; }
        public AssistantBetaD assistantBetaD { get; set; }

        /// <summary>
        /// Joins the names of the series that are set with " - ", for example "A - B - C". When
        /// MainSerie is null but SousSerie1 is set, the result starts with " - " because the empty
        /// string is formatted in first.
        /// </summary>
        public string Type
        {
            get
            {
                string lStrType = string.Empty;
                if (MainSerie != null)
                {
                    lStrType = MainSerie.Nom;
                }
                if (SousSerie1 != null)
                {
                    lStrType = string.Format("{0} - {1}", lStrType, SousSerie1.Nom);
                }
                if (SousSerie2 != null)
                {
                    lStrType = string.Format("{0} - {1}", lStrType, SousSerie2.Nom);
                }
                return lStrType;
            }
        }
        public string Section
        {
            get
            {
                if (SelectedPile == null)
                {
                    return string.Empty;
                }
                else
                {
                    return SelectedPile.NomSection;
                }
            }
        }
        /// <summary>
        /// True only for main series id 3 when C2 and CF resolve to the same non-zero series id. In
        /// that case SelectedPile comes from a database lookup of the C2/CF name pair.
        /// </summary>
        public bool IsCombinePredefini
        {
            get
            {
                return MainSerie != null && MainSerie.IdSerie == 3
                    && ComboC2PileSerieId != 0 && ComboC2PileSerieId == ComboCFPileSerieId;
            }
        }
        /// <summary>
        /// The complement of IsCombinePredefini within main series id 3: C2 is non-zero and differs
        /// from CF, and SelectedPile is computed locally from both piles. Outside series 3 both
        /// flags are false.
        /// </summary>
        public bool IsCombineCalcule
        {
            get
            {
                return MainSerie != null && MainSerie.IdSerie == 3
                    ? ComboC2PileSerieId != 0 && ComboC2PileSerieId != ComboCFPileSerieId
                    : false;
            }
        }
        /// <summary>
        /// When true, EI is scaled by the β·D coefficient of assistantBetaD.
        /// </summary>
        public bool IsModificationBetaDAllowed
        {
            get
            {
                return PileSerieID == 2 ? true : false;
            }
        }

        /// <summary>
        /// Takes the first non-zero C1Id in the order main series, sub-series 1, sub-series 2, and
        /// returns 0 when none is set. For example, a main C1Id of 0 and a sub-series 1 C1Id of 7
        /// give 7. The C2 and CF properties below follow the same rule.
        /// </summary>
        public int ComboC1PileSerieId
        {
            get
            {
                int lIntComboC1PileSerieId = 0;
                if (MainSerie != null && MainSerie.C1Id != 0)
                {
                    lIntComboC1PileSerieId = MainSerie.C1Id;
                }
                else if (SousSerie1 != null && SousSerie1.C1Id != 0)
                {
                    lIntComboC1PileSerieId = SousSerie1.C1Id;
                }
                else if (SousSerie2 != null && SousSerie2.C1Id != 0)
                {
                    lIntComboC1PileSerieId = SousSerie2.C1Id;
                }
                return lIntComboC1PileSerieId;
            }
        }
        public int ComboC2PileSerieId
        {
            get
            {
                int lIntComboC2PileSerieId = 0;
                if (MainSerie != null && MainSerie.C2Id != 0)
                {
                    lIntComboC2PileSerieId = MainSerie.C2Id;
                }
                else if (SousSerie1 != null && SousSerie1.C2Id != 0)
                {
                    lIntComboC2PileSerieId = SousSerie1.C2Id;
                }
                else if (SousSerie2 != null && SousSerie2.C2Id != 0)
                {
                    lIntComboC2PileSerieId = SousSerie2.C2Id;
                }
                return lIntComboC2PileSerieId;
            }
        }
        public int ComboCFPileSerieId
        {
            get
            {
                int lIntComboCFPileSerieId = 0;
                if (MainSerie != null && MainSerie.CFId != 0)
                {
                    lIntComboCFPileSerieId = MainSerie.CFId;
                }
                else if (SousSerie1 != null && SousSerie1.CFId != 0)
                {
                    lIntComboCFPileSerieId = SousSerie1.CFId;
                }
                else if (SousSerie2 != null && SousSerie2.CFId != 0)
                {
                    lIntComboCFPileSerieId = SousSerie2.CFId;
                }
                return lIntComboCFPileSerieId;
            }
        }

        /// <summary>
        /// Recomputed on each read, so in predefined mode every access runs a database query
        /// through ExternalDataPiles. EI reads it twice.
        /// </summary>
        public Pile SelectedPile
        {
            get
            {
                Pile selectedPile = null;
                if (IsCombinePredefini)
                {
                    selectedPile = GetSelectedCombinePredefiniPile();
                }
                else if (IsCombineCalcule)
                {
                    selectedPile = GetSelectedCombineCalculePile();
                }
                else
                {
                    selectedPile = ComboCFPile;
                }
                return selectedPile;
            }
        }
        /// <summary>
        /// Returns a Data named "EI" that stays at its default value when no pile is selected.
        /// Otherwise it holds the pile's EI, multiplied by assistantBetaD.CoefficientBetaD when
        /// IsModificationBetaDAllowed is true, which requires assistantBetaD to be non-null.
        /// CheckIntegrity recreates it when it is null.
        /// </summary>
        public Data EI
        {
            get
            {
                Data lData = new Data("EI", EnumDataType.ProduitInertie, true);
                if (SelectedPile != null)
                {
                    lData.Value = SelectedPile.EI.Value;
                    if (IsModificationBetaDAllowed)
                    {
                        lData.Value = lData.Value * assistantBetaD.CoefficientBetaD.Value;
                    }
                }
                return lData;
            }
        }
        public Data PoidsSurfacique
        {
            get
            {
                Data data = new Data("W", EnumDataType.PoidsSurfacique, false);
                if (SelectedPile != null)
                {
                    data.Value = SelectedPile.Weight.Value * WeightToSurfacicWeightFactor;
                }
                return data;
            }
        }
        /// <summary>
        /// -1 when there is no main series, so IsModificationBetaDAllowed is then false.
        /// </summary>
        private int PileSerieID
        {
            get
            {
                return MainSerie == null ? -1 : MainSerie.IdSerie;
            }
        }

        public AssistantParoiRideauPalplanche()
        {
            assistantBetaD = new AssistantBetaD();
        }

        /// <summary>
        /// Deep copy: each series, pile and the β·D assistant is rebuilt through its own CopyFrom,
        /// and a null in the source gives a null here. The error messages are copied as well.
        /// </summary>
        public void CopyFrom(AssistantParoiRideauPalplanche source)
        {
            if (source.MainSerie == null) { MainSerie = null; }
            else
            {
                MainSerie = new PileSerie();
                MainSerie.CopyFrom(source.MainSerie);
            }
            if (source.SousSerie1 == null) { SousSerie1 = null; }
            else
            {
                SousSerie1 = new PileSerie();
                SousSerie1.CopyFrom(source.SousSerie1);
            }
            if (source.SousSerie2 == null) { SousSerie2 = null; }
            else
            {
                SousSerie2 = new PileSerie();
                SousSerie2.CopyFrom(source.SousSerie2);
            }
            if (source.ComboC1Pile == null) { ComboC1Pile = null; }
            else
            {
                ComboC1Pile = new Pile();
                ComboC1Pile.CopyFrom(source.ComboC1Pile);
            }
            if (source.ComboC2Pile == null) { ComboC2Pile = null; }
            else
            {
                ComboC2Pile = new Pile();
                ComboC2Pile.CopyFrom(source.ComboC2Pile);
            }
            if (source.ComboCFPile == null) { ComboCFPile = null; }
            else
            {
                ComboCFPile = new Pile();
                ComboCFPile.CopyFrom(source.ComboCFPile);
            }
            if (source.assistantBetaD == null) { assistantBetaD = null; }
            else
            {
                assistantBetaD = new AssistantBetaD();
                assistantBetaD.CopyFrom(source.assistantBetaD);
            }
            this.ErrorMessages.CopyFrom(source.ErrorMessages);
        }

        /// <summary>
        /// Rebuilds a temporary assistant from fresh database rows that match the current
        /// selection, and returns a copy of its EI. When no AccessManager is available, the
        /// temporary assistant stays empty and the returned EI keeps its default value.
        /// </summary>
        public Data GetEIValueFromSelectedPile()
        {
            AssistantParoiRideauPalplanche tempAssistant = new AssistantParoiRideauPalplanche();
            Data data = new Data("EI", EnumDataType.ProduitInertie, true);

            if (ExternalDataPiles.Instance?.AccessManager != null)
            {
                if (MainSerie != null)
                {
                    // Sub-series are fetched under their parent: sub-series 1 by the main series
                    // id, sub-series 2 by the sub-series 1 id. That is why each lookup also
                    // requires every level above it.
                    tempAssistant.MainSerie = ExternalDataPiles.Instance.GetPileSerieById(MainSerie.IdSerie, PileSerie.SerieLevel.MainSerie);
                }
                if (MainSerie != null && SousSerie1 != null)
                {
                    tempAssistant.SousSerie1 = ExternalDataPiles.Instance.GetPileSerieById(SousSerie1.IdSerie, PileSerie.SerieLevel.SubSerie1, MainSerie.IdSerie);
                }
                if (MainSerie != null && SousSerie1 != null && SousSerie2 != null)
                {
                    tempAssistant.SousSerie2 = ExternalDataPiles.Instance.GetPileSerieById(SousSerie2.IdSerie, PileSerie.SerieLevel.SubSerie2, SousSerie1.IdSerie);
                }
                // The combo ids 1, 2 and 3 select the C1, C2 and CF query variants in GetPileList.
                // Passing this makes the mode flags and the C1/C2 name filters come from the
                // current assistant rather than from the temporary one.
                if (ComboC1Pile != null)
                {
                    tempAssistant.ComboC1Pile = ExternalDataPiles.Instance.GetPileByAssistantPile(ComboC1Pile, ComboC1PileSerieId, 1, this);
                }
                if (ComboC2Pile != null)
                {
                    tempAssistant.ComboC2Pile = ExternalDataPiles.Instance.GetPileByAssistantPile(ComboC2Pile, ComboC2PileSerieId, 2, this);
                }
                if (ComboCFPile != null)
                {
                    tempAssistant.ComboCFPile = ExternalDataPiles.Instance.GetPileByAssistantPile(ComboCFPile, ComboCFPileSerieId, 3, this);
                }
            }
            // EI is read through tempAssistant, so the β·D scaling uses that assistant's own newly
            // constructed AssistantBetaD.
            data.CopyFrom(tempAssistant.EI);
            return data;
        }

        /// <summary>
        /// Only the β·D sub-assistant is validated. Its messages replace any earlier ones, and the
        /// result depends on HasError after the merge.
        /// </summary>
        public override bool CheckIntegrity()
        {
            ErrorMessages.Clear();

            if (assistantBetaD == null) { assistantBetaD = new AssistantBetaD(); }
            assistantBetaD.CheckIntegrity();
            ErrorMessages.AddRange(assistantBetaD.ErrorMessages);

            return !HasError;
        }

        public LineToPrintWizardParoiPile GetLineToPrintWizard()
        {
            // EI is wrapped in a new Data so that the print line does not share the instance built
            // by the EI getter.
            return new LineToPrintWizardParoiPile() {   Type = this.Type,
                                                        Section = this.Section,
                                                        EI = new Data(this.EI)  };
        }

        /// <summary>
        /// Looks up the single row whose KingPile and InfillSheet columns match the C2 and CF
        /// section names in the CF series. It returns null when either pile or the data source is
        /// missing.
        /// </summary>
        private Pile GetSelectedCombinePredefiniPile()
        {
            Pile combinePredefiniPile = null;
            if (ComboC2Pile != null && ComboCFPile != null && ExternalDataPiles.Instance != null)
            {
                combinePredefiniPile = ExternalDataPiles.Instance.GetPileCombinePredefini(ComboCFPileSerieId, ComboC2Pile.NomSection, ComboCFPile.NomSection);
            }
            return combinePredefiniPile;
        }

        /// <summary>
        /// Returns null unless both C2 and CF piles are set. Otherwise it builds a synthetic pile
        /// with Id and Serie 0, named "C2 / CF".
        /// </summary>
        private Pile GetSelectedCombineCalculePile()
        {
            Pile combineCalculePile = null;
            if (ComboC2Pile != null && ComboCFPile != null)
            {
                Pile c2SelectedPile = ComboC2Pile;
                Pile cfSelectedPile = ComboCFPile;
                combineCalculePile = new Pile();

                combineCalculePile.Id = 0;
                combineCalculePile.Serie = 0;
                combineCalculePile.NomSection = string.Format("{0} / {1}", c2SelectedPile.NomSection, cfSelectedPile.NomSection);
                // BSyst adds up, and the sum is also the divisor below. A zero sum makes the
                // double divisions yield infinity or NaN.
                combineCalculePile.BSyst.Value = c2SelectedPile.BSyst.Value + cfSelectedPile.BSyst.Value;
                combineCalculePile.Height.Value = 0;
                // Example: with BSyst 0.6 and 1.4 and Inertia 20000 and 5000, this gives 1000 ×
                // 25000 / 2 = 12,500,000.
                combineCalculePile.Inertia.Value = 1000 * (c2SelectedPile.Inertia.Value + cfSelectedPile.Inertia.Value) / (c2SelectedPile.BSyst.Value + cfSelectedPile.BSyst.Value);
                // Keeps the C2 pile's Module/Inertia ratio. Continuing the example, a C2 Module of
                // 1000 gives 1000 / 20000 × 12,500,000 = 625,000.
                combineCalculePile.Module.Value = c2SelectedPile.Module.Value / c2SelectedPile.Inertia.Value * combineCalculePile.Inertia.Value;
                // Same scaling as Inertia, for example Weight values of 100 and 60 give 1000 × 160
                // / 2 = 80,000.
                combineCalculePile.Weight.Value = 1000 * (c2SelectedPile.Weight.Value + cfSelectedPile.Weight.Value) / (c2SelectedPile.BSyst.Value + cfSelectedPile.BSyst.Value);
                combineCalculePile.Prod = "/";
            }
            return combineCalculePile;
        }

    }
}
