/*
 * Turns a PelviRen project, loaded through impl.KreaProjectProvider, into a new durability project
 * and returns the error messages it meets. Each first-wall phase except phase number 0 becomes a
 * scenario with head-wall loads, water levels, cross-section and anchors. For a double-wall
 * project, the second wall's phases are then paired with those scenarios by position to fill their
 * anchor walls. Load resets the water levels and collected anchor actions held in fields, and
 * ExtractWall updates them phase by phase, so results depend on processing phases in their stored
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Business.Interfaces;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Language;
using KReaBusinessLibrary;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.Resultats;

namespace Providers.File.PelviRen
{
    public class PelviRenProvider : IPelviRenProvider
    {
        private IDataProvider _dataProvider;
        /// <summary>
        /// The water levels start as NaN, and Load sets them from each wall's NiveauPhreatique.
        /// Hydraulic actions in later phases overwrite them, so a phase without such an action
        /// keeps the level from the phase before.
        /// </summary>
        private double _anchorWallZWFront = double.NaN;
        private double _anchorWallZWBack = double.NaN;
        private double _headWallZWFront = double.NaN;
        private double _headWallZWBack = double.NaN;
        /// <summary>
        /// Holds anchor actions gathered from head-wall phases and is not cleared between phases.
        /// Each later scenario therefore receives the anchors of all earlier phases as well as its
        /// own.
        /// </summary>
        private List<ActionAncrageLiaison> _anchors;

        public PelviRenProvider(IDataProvider dataProvider)
        {
            this._dataProvider = dataProvider;
        }

        /// <summary>
        /// Shared fields are reset on every call, so one instance can load several files in turn.
        /// Errors are returned, not thrown. The project is created first, so it is set even when
        /// the file cannot be loaded.
        /// </summary>
        public List<string> Load(string pelviRenFile, out IDurabilityProject project)
        {
            List<string> errors = new List<string>();
            _anchors = new List<ActionAncrageLiaison>();
            _anchorWallZWFront = double.NaN;
            _anchorWallZWBack = double.NaN;
            _headWallZWFront = double.NaN;
            _headWallZWBack = double.NaN;
            project = _dataProvider.GetProject<IDurabilityScenario>(false) as IDurabilityProject;

            Project akreaProject = impl.KreaProjectProvider.LoadsKreaProject(pelviRenFile);
            if (akreaProject == null)
            {
                errors.Add(LanguageProvider.Get("CannotLoadPelviRenProject"));
                return errors;
            }

            var headWall = akreaProject.DonneesProjet1;

            _headWallZWBack = headWall?.NiveauPhreatique?.Value ?? double.NaN;
            _headWallZWFront = headWall?.NiveauPhreatique?.Value ?? double.NaN;
            // If the first wall has no phasing or fewer than two phases, the load stops with an
            // error before any scenario is built.
            if (headWall?.Phasage?.Phases == null || headWall?.Phasage?.Phases?.Count < 2)
            {
                errors.Add(LanguageProvider.Get("CannotFindInformationOnFirstWall"));
                return errors;
            }

            foreach (var phase in headWall.Phasage.Phases.Where(x => x.NumeroPhase != 0))
            {
                // The first phase without ULS results stops the whole load, and the scenarios
                // built so far stay in the project.
                if (!ExtractScenario(headWall, phase, project, errors)) return errors;
            }

            if (akreaProject.ProjectOptions.TypeProjet == KReaBusinessLibrary.DonneesInitiales.ProjectOptions.EnumTypeProjet.DoubleEcran)
            {
                var anchorWall = akreaProject.DonneesProjet2;

                if (anchorWall?.Phasage?.Phases == null || anchorWall?.Phasage?.Phases?.Count < 2)
                {
                    errors.Add(LanguageProvider.Get("CannotFindInformationOnSecondWall"));
                    return errors;
                }
                // Second-wall phases are paired with scenarios by index, so both walls must list
                // their non-zero phases in the same order. A count mismatch stops the load before
                // any anchor wall is filled.
                var phasesAnchor = anchorWall.Phasage.Phases.Where(x => x.NumeroPhase != 0).ToList();

                _anchorWallZWBack = anchorWall.NiveauPhreatique.Value;
                _anchorWallZWFront = anchorWall.NiveauPhreatique.Value;

                if (phasesAnchor.Count != project.Scenarios.Count)
                {
                    errors.Add(LanguageProvider.Get("ErrorPhasesNotSync"));
                    return errors;
                }

                for (int i = 0; i < project.Scenarios.Count; i++)
                {
                    if (phasesAnchor[i].NumeroPhase != 0)
                    {
                        project.Scenarios[i].IsAnchorWallPresent = true;
                        // Missing ULS results break the loop, so this phase and all later ones get
                        // no anchor-wall loads.
                        if (phasesAnchor[i].ResultatsELU == null)
                        {
                            errors.Add(LanguageProvider.Get("NoULSResultsFound"));
                            break;
                        }
                        ExtractWall(anchorWall, phasesAnchor[i], project.Scenarios[i], project.Scenarios[i].AnchorWall, false, errors);
                    }
                }
            }
            return errors;
        }

        private bool ExtractScenario(KReaBusinessLibrary.DonneesInitiales.DonneesProjet wallInfos, Phase phase, IDurabilityProject project, List<string> errors)
        {
            if (phase.ResultatsELU == null)
            {
                errors.Add(LanguageProvider.Get("NoULSResultsFound"));
                return false;
            }

            var scenario = _dataProvider.GetScenario(project);
            scenario.Description = phase.NomPhasePourOnglet;
            scenario.PersonnalNotes = phase.Commentaire;
            ExtractWall(wallInfos, phase, scenario, scenario.HeadWall, true, errors);

            project.Scenarios.Add(scenario);
            return true;
        }

        /// <summary>
        /// Both wall levels and the angle come from the action. The ULS force is looked up by the
        /// action in this phase's anchor results and divided by 1000.
        /// </summary>
        private IAnchorage PelviRenAnchorToDurabilityAnchor(ActionAncrageLiaison pelviRenAnchor, IDurabilityScenario scenario, Phase phase)
        {
            IAnchorage anchor = _dataProvider.GetAnchorLevel(scenario);
            anchor.Beta = double.NaN;
            anchor.ZHeadWall = pelviRenAnchor.NiveauAncrageEcran1.Value;
            anchor.ZAnchorWall = pelviRenAnchor.NiveauAncrageEcran2.Value;
            anchor.Beta = pelviRenAnchor.Angle.Value;
            anchor.ReactionUlsAxialPerUnitLength = phase.ResultatsELU.ResultatsEffortsAncrages[pelviRenAnchor].Effort.Value / 1000;
            return anchor;
        }

        /// <summary>
        /// Fills one wall from one phase. Loads come from the filtered ULS lines, and displacement
        /// comes from the SLS line at the same index. If either filtered list is null, the wall is
        /// left with no loads and nothing else is set.
        /// </summary>
        void ExtractWall(KReaBusinessLibrary.DonneesInitiales.DonneesProjet wallInfos, Phase phase, IDurabilityScenario scenario, IWall wall, bool isHeadWall, List<string> errors)
        {
            wall.Loads.Clear();

            List<LigneResultatsELU> ULSlines = impl.KreaProjectProvider.GetFilteredUlsResults(phase.ResultatsELU);
            List<LigneResultatsELS> SLSlines = impl.KreaProjectProvider.GetFilteredSlsResults(phase.ResultatsELS);

            //If there are lines in ULS or SLS
            if (SLSlines == null || ULSlines == null) return;

            //If we do not have a line in the other result set, use 0 as value
            //There are as many lines in ULS and SLS, but the depth can be different

            for (int i = 0; i < ULSlines.Count; i++)
            {
                Loads load = new Loads();

                if (i < ULSlines.Count)
                {
                    load.Z = ULSlines[i].Niveau.Value;
                    load.MEd = ULSlines[i].ValeurCalculMomentFlechissant.Value / 1000;
                    load.VEd = ULSlines[i].ValeurCalculEffortTranchant.Value / 1000;
                    // ULS values are divided by 1000, and normal force is kept as a magnitude, so
                    // -150000 becomes 150.
                    load.NEd = Math.Abs(ULSlines[i].ValeurCalculEffortNormal.Value / 1000);
                }
                    
                if (i < SLSlines.Count)
                {
                    load.E = SLSlines[i].Deplacement.Value / 1000;
                }

                wall.Loads.Add(load);
            }

            // The top of the sheet pile is the highest ULS level. Enumerable.Max throws
            // InvalidOperationException when there are no ULS lines.
            wall.Geometry.ZTopSheetPile = wall.Loads.Max(x => x.Z);

            string crossSectionId = null;
            // The section name and BetaD are copied only from the first section's sheet-pile
            // assistant, and only when it is neither a calculated nor a predefined combination.
            // Otherwise the pickers keep their names.
            if (wallInfos.ProprietesEcran?.Sections != null && wallInfos.ProprietesEcran.Sections.Count > 0)
            {
                if (wallInfos.ProprietesEcran.Sections[0].AssistantParoi?.AssistantParoiRideauPalplanche != null)
                {
                    if (!wallInfos.ProprietesEcran.Sections[0].AssistantParoi.AssistantParoiRideauPalplanche.IsCombineCalcule && !wallInfos.ProprietesEcran.Sections[0].AssistantParoi.AssistantParoiRideauPalplanche.IsCombinePredefini)
                    {
                        crossSectionId = wallInfos.ProprietesEcran.Sections[0].AssistantParoi.AssistantParoiRideauPalplanche.ComboCFPile?.NomSection;
                        wall.MainPicker.SheetSection.Name = crossSectionId;
                        wall.ChartPicker.SheetSection.Name = crossSectionId;
                        wall.BetaFactors.BetaD = wallInfos.ProprietesEcran.Sections[0].AssistantParoi.AssistantParoiRideauPalplanche.assistantBetaD.CoefficientBetaD.Value;
                    }
                }

            }

            foreach (KReaAction action in phase.Actions)
            {
                if (isHeadWall)
                {
                    if (action is ActionAncrageLiaison ancrage)
                    {
                        _anchors.Add(ancrage);
                    }
                }

                if (action is ActionHydraulique hydro)
                {
                    if (isHeadWall)
                    {
                        // Actions on the Gauche side set the back water level, and actions on any
                        // other side set the front one.
                        if (hydro.CoteApplication == KReaBusinessLibrary.Actions.KReaAction.EnumCoteParoi.Gauche)
                            _headWallZWBack = hydro.NiveauNappe.Value;
                        else
                            _headWallZWFront = hydro.NiveauNappe.Value;
                    }
                    else
                    {

                        if (hydro.CoteApplication == KReaBusinessLibrary.Actions.KReaAction.EnumCoteParoi.Gauche)
                            _anchorWallZWBack = hydro.NiveauNappe.Value;
                        else
                            _anchorWallZWFront = hydro.NiveauNappe.Value;
                    }

                }
            }

            if (isHeadWall)
            {
                wall.Geometry.ZWBack = _headWallZWBack;
                wall.Geometry.ZWFront = _headWallZWFront;
            }
            else
            {
                wall.Geometry.ZWBack = _anchorWallZWBack;
                wall.Geometry.ZWFront = _anchorWallZWFront;
            }

            if (isHeadWall)
            {
                // For each head-wall scenario, anchors are rebuilt from every collected action
                // using this phase's results.
                scenario.Anchors.AddRange(_anchors.ConvertAll(x => PelviRenAnchorToDurabilityAnchor(x, scenario, phase)));
            }
        }
    }
}
