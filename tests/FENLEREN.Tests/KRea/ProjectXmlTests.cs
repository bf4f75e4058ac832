using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using KReaBusinessLibrary;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Validation;
using KReaBusinessLibrary.Validation.Donnees;
using Xunit;

namespace FENLEREN.Tests.Parts.KRea
{
    public class ProjectXmlTests
    {
        /// <summary>A new metric project in levels (Cotes), made the active one.</summary>
        private static Project NewActiveProject()
        {
            var project = new Project(new ProjectOptionsSimpleEcran(EnumUnitSystem.MetricSystem1_KN, EnumProgramLanguage.English), null);
            project.ProjectOptions.TypeProjetCotesProfondeurs = ProjectOptions.EnumTypeProjetCotesProfondeurs.Cotes;
            project.InitSource();
            Project.ActiveProject = project;
            return project;
        }

        /// <summary>
        /// A PelviRen project is stored as the XML of KReaBusinessLibrary.Project (the codec that
        /// the PelviRen import reads it with): written and read back, it keeps its phases, their actions and its soils.
        /// </summary>
        [Fact]
        public void Project_written_and_read_back_keeps_phases_and_soils()
        {
            var project = NewActiveProject();
            var donnees = project.DonneesProjet1;
            var clay = new Soil(1) { Nom = "Clay" };
            clay.NiveauToitCouche.Value = 0;
            clay.AngleFrottement.Value = 25;
            var sand = new Soil(2) { Nom = "Sand" };
            sand.NiveauToitCouche.Value = -6;
            sand.AngleFrottement.Value = 32;
            donnees.CouchesSol.Add(sand);
            donnees.CouchesSol.Add(clay);

            var excavation = new Phase(donnees.Phasage) { NomPhaseSaisi = "Excavation" };
            var strut = new ActionButon(excavation);
            strut.NiveauApplication.Value = -1.5;
            excavation.Actions.Add(strut);
            donnees.Phasage.Phases.Add(excavation);

            var serializer = new XmlSerializer(typeof(Project));
            var stream = new MemoryStream();
            serializer.Serialize(stream, project);
            stream.Position = 0;
            var read = (Project)serializer.Deserialize(stream);
            Project.ActiveProject = read;
            read.UpdateReferencesAfterProjectLoad();

            var soils = read.DonneesProjet1.CouchesSol;
            Assert.Equal(new[] { "Clay", "Sand" }, soils.Select(s => s.Nom).ToArray());
            Assert.Equal(32, soils[1].AngleFrottement.Value);
            Assert.Equal(-6, soils[1].NiveauToitCouche.Value);
            // The soil check goes over the read soils and reports the first incomplete one.
            Assert.False(read.DonneesProjet1.CheckIntegrity(out Soil firstErrorSoil));
            Assert.Same(soils[0], firstErrorSoil);

            var phases = read.DonneesProjet1.Phasage.Phases;
            Assert.Equal(2, phases.Count);
            Assert.Equal("Excavation", phases[1].NomPhaseSaisi);
            var readStrut = Assert.IsType<ActionButon>(Assert.Single(phases[1].Actions));
            Assert.Equal(-1.5, readStrut.NiveauApplication.Value);
            Assert.Same(phases[1], readStrut.ParentPhase);
        }

        /// <summary>
        /// A wall from 0 down to -10 and a phase with a water action defined by a gradient profile,
        /// and an imposed earth pressure action: a profile needs two points at least, so one point
        /// alone fails the action's check.
        /// </summary>
        [Fact]
        public void Profiles_with_one_point_fail_the_check()
        {
            var donnees = NewActiveProject().DonneesProjet1;
            donnees.ProprietesEcran.CoteTeteEcran.Value = 0;
            var section = new SectionEcran();
            section.CoteSection.Value = -10;
            donnees.ProprietesEcran.Sections.Add(section);
            var phase = new Phase(donnees.Phasage);
            donnees.Phasage.Phases.Add(phase);
            var water = new ActionHydraulique(phase) { gradient = true };
            water.NiveauNappe.Value = -1;
            phase.Actions.Add(water);
            var point = new PointHydraulique();
            point.Niveau.Value = -2;
            water.PointsHydrauliques.Add(point);

            Assert.False(water.CheckIntegrity());
            Assert.True(water.HasError);

            var second = new PointHydraulique();
            second.Niveau.Value = -5;
            water.PointsHydrauliques.Add(second);
            Assert.True(water.CheckIntegrity());

            var imposed = new ActionPousseeButeeImposee(phase) { IsPousseeLimiteImposee = true };
            phase.Actions.Add(imposed);
            imposed.PointsPressionImposees.Add(new PointPressionsImposees(-2, 10));
            Assert.False(imposed.CheckIntegrity());
            Assert.True(imposed.HasError);

            imposed.PointsPressionImposees.Add(new PointPressionsImposees(-5, 20));
            Assert.True(imposed.CheckIntegrity());
        }

        /// <summary>
        /// A results summary is stored as the XML of ProjectSyntheseResult; a new calculation's
        /// summary is compared to the reference one of the same name.
        /// </summary>
        [Fact]
        public void Summaries_compared_are_identical_only_when_no_value_differs()
        {
            string referenceFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            string newFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(referenceFolder);
            Directory.CreateDirectory(newFolder);
            var context = new SyntheseContext(referenceFolder, newFolder, "AM2", "AM2");
            foreach (var moment in new[] { 100.0, 110.0 })
            {
                var summary = new ProjectSyntheseResult();
                summary.syntheseELSEcran1.lignesSyntheseELS = new List<LigneResultatELSSynthese> { new LigneResultatELSSynthese(1, 0, 100) };
                summary.SaveToXML(referenceFolder + "P1_SYNTHESE.xml");
                summary.syntheseELSEcran1.lignesSyntheseELS[0].momentMax = moment;
                summary.SaveToXML(newFolder + "P1_SYNTHESE.xml");

                var comparison = new SyntheseComparaison(context, "P1", "P1");

                Assert.Equal(moment == 100.0, comparison.Identiques);
                Assert.Equal(moment / 100.0 - 1, comparison.EcartsMax, 9);
            }
        }
    }
}
