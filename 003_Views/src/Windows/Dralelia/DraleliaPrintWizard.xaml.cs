/*
 * Builds a printable FlowDocument from the print wizard's selected scenarios and hands it to
 * PrintPreview. Print_Click walks each scenario marked for printing. For every part it syncs the
 * relevant view-model tab with its model, binds a XAML section template to that tab, and copies
 * the template's blocks into the shared document. PrintWall, PrintSeismic and PrintResults append
 * input and result sections for the head wall and the anchor wall. PrintResultGraph and
 * PrintCrossSection lay out an off-screen drawing control, render it into a RenderTargetBitmap and
 * place the image in a section. A firstPage flag, passed by ref where needed, records whether
 * something has already been printed, so later parts can be preceded by a page break.
 */
namespace Views.Windows.Dralelia
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Markup;
    using System.Windows.Media.Imaging;

    using Business.Dralelia.Interface;

    using Common.Enums;

    using ViewModels.Messages.Dralelia;
    using ViewModels.Shared;
    using ViewModels.ViewModels.Dralelia;
    using ViewModels.ViewModels.Dralelia.Results;
    using ViewModels.ViewModels.Dralelia.Shared;

    using Views.Printing;
    using Views.Printing.Dralelia;
    using Views.UserControls.Dralelia.Result;
    using Views.UserControls.Dralelia.Shared;

    /// <summary>
    /// Interaction logic for DraleliaPrintWizard.xaml
    /// </summary>
    public partial class DraleliaPrintWizard : UserControl
    {
        #region Constructors and Destructors

        /// <summary>Initializes a new instance of the <see cref="DraleliaPrintWizard"/> class.</summary>
        public DraleliaPrintWizard()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Remove all context menus from elements from a FrameworkElement tree.
        /// </summary>
        /// <param name="root">
        /// The root element, e.g. the root window.
        /// </param>
        private static void RemoveContextMenus(DependencyObject root)
        {
            // A null root ends the recursion immediately, so the method can be called on any
            // element without a prior check.
            if (root == null)
            {
                return;
            }

            // the visual child might not be a FrameworkElement
            var fe = root as FrameworkElement;
            // Only FrameworkElement carries a ContextMenu property; other visuals in the tree are
            // still descended into but left unchanged.
            if (fe != null)
            {
                fe.ContextMenu = null;
            }

            // Enumerate all visual children
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
            {
                // Depth-first recursion over the visual tree as it exists at call time; children
                // reachable only through the logical tree are not visited.
                RemoveContextMenus(VisualTreeHelper.GetChild(root, i));
            }
        }

        #region Methods

        /// <summary>
        /// Handles the Click event of the Print control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="RoutedEventArgs"/> instance containing the event data.
        /// </param>
        private void Print_Click(object sender, RoutedEventArgs e)
        {
            // The lambda fills flowToPrint, which PrintPreview supplies; the trailing 2 is passed
            // to PrintPreview unchanged.
            PrintPreview.Show(
                flowToPrint =>
                {
                    // Declared outside the scenario loop, so once any wall or drawing has been
                    // printed, every later scenario and section in the whole document gets a page
                    // break before it.
                    var firstPage = true;
                    // Throws InvalidCastException if the control's DataContext is not a
                    // DraleliaPrintWizardViewModel.
                    var printContext = (DraleliaPrintWizardViewModel)DataContext;

                    // Scenarios keep their order in printContext.Scenarios; those with Print false
                    // contribute nothing.
                    foreach (IDraleliaPrintScenarioHandlerViewModel scenario in printContext.Scenarios.Where(x => x.Print))
                    {
                        // Syncing the project tab first makes the summary and project sections
                        // below show the current model values.
                        scenario.HeadWallDraleliaViewModelToPrint.ProjectTab.SyncWithModel();

                        if (!firstPage)
                        {
                            // An empty Section with BreakPageBefore set forces whatever follows it
                            // to start on a new page.
                            flowToPrint.Blocks.Add(new Section { BreakPageBefore = true });
                        }

                        // Print aperçu général résultant
                        var summarySection = new DraleliaScenarioPrint();
                        // The template control is created only to supply blocks; its DataContext
                        // is set before the blocks are taken so their bindings resolve against
                        // this scenario.
                        summarySection.ProjectDocSection.DataContext =
                            scenario.HeadWallDraleliaViewModelToPrint;

                        // ToList snapshots the template's blocks before they are added to
                        // flowToPrint, so the enumeration does not run over a collection that
                        // changes during the add.
                        flowToPrint.Blocks.AddRange(summarySection.FlowDoc.Blocks.ToList());

                        // With PrintInputData off, the project, wall and seismic input sections
                        // are skipped, but results and the cross-section can still be printed.
                        if (printContext.PrintInputData)
                        {
                            // Print data input
                            var projectSection = new DraleliaProjectSection();
                            projectSection.ProjectDocSection.DataContext =
                                scenario.HeadWallDraleliaViewModelToPrint.ProjectTab;

                            flowToPrint.Blocks.AddRange(projectSection.FlowDoc.Blocks.ToList());

                            if (scenario.Scenario.HasProjectHeadWall)
                            {
                                // PrintWall always inserts its own page break first, regardless of
                                // firstPage.
                                this.PrintWall(
                                    scenario.HeadWallDraleliaViewModelToPrint,
                                    WallDisplayType.HeadWall,
                                    flowToPrint);
                                // Any printed wall counts as the first page, so later result
                                // sections get a break before them.
                                firstPage = false;

                                // Seismic data goes with the head wall unless the project type is
                                // AnchorWall. For AnchorWall it goes with the anchor wall instead,
                                // so it is never printed twice.
                                if (scenario.Scenario.SeismicCalculation
                                    && scenario.Scenario.ProjectType != DraleliaProjectType.AnchorWall)
                                {
                                    this.PrintSeismic(
                                        scenario.HeadWallDraleliaViewModelToPrint,
                                        flowToPrint);
                                }
                            }
                        }

                        // Runs whether or not input data was printed; PrintResults returns without
                        // output when no result option is chosen or the head wall has no results.
                        this.PrintResults(
                            printContext,
                            scenario.HeadWallDraleliaViewModelToPrint,
                            WallDisplayType.HeadWall,
                            flowToPrint,
                            ref firstPage);

                        // Impression du résultat du mur d'ancrage
                        if (printContext.PrintInputData && scenario.Scenario.HasProjectAnchorWall)
                        {
                            // Anchor-wall input is printed independently of the head-wall block,
                            // so an anchor wall appears even when HasProjectHeadWall is false.
                            this.PrintWall(
                                scenario.AnchorWallDraleliaViewModelToPrint,
                                WallDisplayType.AnchorWall,
                                flowToPrint);
                            firstPage = false;

                            // This is the counterpart of the head-wall check: seismic data is
                            // printed for the anchor wall only for AnchorWall projects.
                            if (scenario.Scenario.SeismicCalculation
                                && scenario.Scenario.ProjectType == DraleliaProjectType.AnchorWall)
                            {
                                this.PrintSeismic(
                                    scenario.AnchorWallDraleliaViewModelToPrint,
                                    flowToPrint);
                            }
                        }

                        // Called even without an anchor wall; PrintResults filters by WallType
                        // AnchorWall, so nothing is appended when no such results exist.
                        this.PrintResults(
                            printContext,
                            scenario.AnchorWallDraleliaViewModelToPrint,
                            WallDisplayType.AnchorWall,
                            flowToPrint,
                            ref firstPage);

                        // Print du dessin cross-section, skipped while the head wall has no
                        // computed results.
                        if (printContext.PrintWallDesign
                            && scenario.HeadWallDraleliaViewModelToPrint.ResultTab.DraleliaResult != null)
                        {
                            // Skipped on the very first page to avoid a blank leading page.
                            if (!firstPage)
                            {
                                flowToPrint.Blocks.Add(new Section { BreakPageBefore = true });
                            }

                            // Extract Drawing and put it in an image file
                            scenario.HeadWallDraleliaViewModelToPrint.ResultTab.SyncWithModel();
                            // The result tab was synced just above, so the drawing uses current
                            // result values.
                            this.PrintCrossSection(flowToPrint, scenario);
                            firstPage = false;
                        }
                    }
                },
                2);
        }

        /// <summary>
        /// Appends the seismic summary and, only when Westergaard is active, one section for each
        /// activated side; both sides can be printed in turn, and flagged sides are ignored while
        /// Westergaard is inactive.
        /// </summary>
        private void PrintSeismic(IDraleliaViewModel draleliaViewModel, FlowDocument flowToPrint)
        {
            // Synced before binding so all three seismic sections read the same up-to-date tab.
            draleliaViewModel.SeismicTab.SyncWithModel();

            var summarySeismicSection = new DraleliaSeismicSection();
            summarySeismicSection.SeismicSection.DataContext = draleliaViewModel.SeismicTab;
            flowToPrint.Blocks.AddRange(summarySeismicSection.FlowDoc.Blocks.ToList());

            if (draleliaViewModel.SeismicTab.IsWestergaardActive)
            {
                if (draleliaViewModel.SeismicTab.ActivateFrontSide)
                {
                    var frontWestergaardSection = new FrontWestergaardSection();
                    frontWestergaardSection.WestergaardSection.DataContext = draleliaViewModel.SeismicTab;
                    flowToPrint.Blocks.AddRange(frontWestergaardSection.FlowDoc.Blocks.ToList());
                }

                if (draleliaViewModel.SeismicTab.ActivateBackSide)
                {
                    var backWestergaardSection = new BackWestergaardSection();
                    backWestergaardSection.WestergaardSection.DataContext = draleliaViewModel.SeismicTab;
                    flowToPrint.Blocks.AddRange(backWestergaardSection.FlowDoc.Blocks.ToList());
                }
            }
        }

        /// <summary>
        /// Appends result output for every case of the given wall type, in the order the results
        /// are stored, and updates firstPage by ref so the caller's page-break logic carries over
        /// between walls.
        /// </summary>
        private void PrintResults(
            DraleliaPrintWizardViewModel printContext,
            IDraleliaViewModel draleliaViewModel,
            WallDisplayType wallType,
            FlowDocument flowToPrint,
            ref bool firstPage)
        {
            // With none of tables, diagrams or details requested, nothing is printed and firstPage
            // is left as it was.
            if (!printContext.PrintTables && !printContext.PrintResultsDiagrams && !printContext.PrintDetails)
            {
                return;
            }

            // The null-conditional chain makes a missing view model, result tab, result or result
            // list a silent no-op.
            if (draleliaViewModel?.ResultTab?.DraleliaResult?.Results == null)
            {
                return;
            }

            // Get the result wall
            IEnumerable<IDraleliaCaseResult> resultProjectWall =
                draleliaViewModel.ResultTab.DraleliaResult.Results.Where(x => x.WallType == wallType);
            // Count() enumerates the Where query once, and the foreach enumerates it again.
            if (resultProjectWall != null && resultProjectWall.Count() > 0)
            {
                // Each case gets its own wrapper and its own set of pages.
                foreach (IDraleliaCaseResult draleliaCaseResult in resultProjectWall)
                {
                    // Build the results Calc Note UI
                    var resultWrapper =
                        new DraleliaCaseResultViewModel(
                            null,
                            new[] { draleliaCaseResult }.ToList());
                    // The wrapper is built from a single-element list holding this case, so its
                    // index 0 is always this case; it is detached from the messenger and given the
                    // scenario manager before Update fills its display values.
                    resultWrapper.DisconnectFromMessenger();
                    resultWrapper.SetProjectContext(draleliaViewModel._scenarioManager);

                    resultWrapper.Update();

                    // A case in error, or any case when diagrams are not requested, gets the
                    // header table instead of the graph; this branch does not clear firstPage.
                    if (resultWrapper.IsInError || !printContext.PrintResultsDiagrams)
                    {
                        if (!firstPage)
                        {
                            flowToPrint.Blocks.Add(new Section { BreakPageBefore = true });
                        }

                        var resultsHeaderTable = new DraleliaResultCaseHeaderSection();
                        resultsHeaderTable.ResultsTableDocSection.DataContext = resultWrapper;

                        flowToPrint.Blocks.AddRange(resultsHeaderTable.FlowDoc.Blocks.ToList());
                    }
                    else
                    {
                        // Reached only when diagrams are requested and the case is not in error.
                        if (printContext.PrintResultsDiagrams)
                        {
                            if (!firstPage)
                            {
                                flowToPrint.Blocks.Add(new Section { BreakPageBefore = true });
                            }

                            this.PrintResultGraph(
                                printContext,
                                draleliaViewModel,
                                resultWrapper,
                                wallType,
                                flowToPrint);
                            firstPage = false;
                        }
                    }

                    // Details and tables are printed only for cases that are not in error.
                    if (!resultWrapper.IsInError)
                    {
                        if (printContext.PrintDetails)
                        {
                            var resultDetailsSection = new DraleliaResultDetailsSection();
                            resultDetailsSection.ResultsDetailsDocSection.DataContext = resultWrapper;

                            flowToPrint.Blocks.AddRange(resultDetailsSection.FlowDoc.Blocks.ToList());

                            // The break is added after the details section, so the tables that
                            // follow start on a new page when something came before.
                            if (!firstPage)
                            {
                                flowToPrint.Blocks.Add(new Section { BreakPageBefore = true });
                            }
                        }

                        // Tables print as two table sections on separate pages, followed by the
                        // Boussinesq pages.
                        if (printContext.PrintTables)
                        {
                            var resultTablesSection = new DraleliaResultsTableSection1();
                            resultTablesSection.ResultsTableDocSection.DataContext = resultWrapper;

                            flowToPrint.Blocks.AddRange(resultTablesSection.FlowDoc.Blocks.ToList());

                            flowToPrint.Blocks.Add(new Section { BreakPageBefore = true });

                            var resultTables2Section = new DraleliaResultsTableSection2();
                            resultTables2Section.ResultsTableDocSection.DataContext = resultWrapper;

                            flowToPrint.Blocks.AddRange(resultTables2Section.FlowDoc.Blocks.ToList());

                            // Boussinesq Results - if any available
                            var loadsPerPage = 6;
                            // Boussinesq loads are split into pages of six columns. For example,
                            // 14 loads give pages at i = 0, 6 and 12 with 6, 6 and 2 loads; no
                            // loads means no page.
                            for (var i = 0; i < resultWrapper.BoussinesqName.Count; i += loadsPerPage)
                            {
                                // Titles take the first item of each name pair in the slice. Each
                                // level takes the same slice of its BoussinesLoads, so every level
                                // list must hold at least as many loads as BoussinesqName, or
                                // GetRange receives a bad range and throws.
                                var boussinesqResults =
                                    new BoussinesqResultsToPrint
                                        {
                                            Titles =
                                                resultWrapper.BoussinesqName
                                                .GetRange(i, Math.Min(resultWrapper.BoussinesqName.Count - i, loadsPerPage))
                                                .ConvertAll(x => x.First),
                                            Values =
                                                resultWrapper.LevelResults.ConvertAll(x =>
                                                    {
                                                        var boussinesqUnitResultToPrint
                                                            = new BoussinesqUnitResultToPrint(
                                                                null,
                                                                x.BoussinesLoads.GetRange(
                                                                    i,
                                                                    Math.Min(
                                                                        x.BoussinesLoads.Count - i,
                                                                        loadsPerPage)))
                                                            { Z = x.Z };
                                                        // Each per-level row gets the scenario manager and
                                                        // is detached from the messenger, as the wrapper
                                                        // was.
                                                        boussinesqUnitResultToPrint.SetProjectContext(draleliaViewModel._scenarioManager);
                                                        boussinesqUnitResultToPrint.DisconnectFromMessenger();
                                                        return boussinesqUnitResultToPrint;
                                                    })
                                        };
                                boussinesqResults.SetProjectContext(draleliaViewModel._scenarioManager);
                                boussinesqResults.DisconnectFromMessenger();
                                // Each chunk of up to six loads starts on its own page.
                                flowToPrint.Blocks.Add(new Section { BreakPageBefore = true });

                                var boussinesqsSection = new DraleliaResultsBoussinesqTableSection();
                                boussinesqsSection.ResultsTableDocSection.DataContext = boussinesqResults;

                                flowToPrint.Blocks.AddRange(boussinesqsSection.FlowDoc.Blocks.ToList());
                            }

                            // Cleared only after tables, so later parts of the document get a page
                            // break.
                            firstPage = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends the input sections of one wall on a fresh page. Each tab is synced just before
        /// its section is bound, in the order sheet pile, soil, hydraulic, then loads.
        /// </summary>
        private void PrintWall(
            IDraleliaViewModel draleliaViewModel,
            WallDisplayType wallType,
            FlowDocument flowToPrint)
        {
            flowToPrint.Blocks.Add(new Section { BreakPageBefore = true });

            draleliaViewModel.SheetPileTab.SyncWithModel();

            // Print generic parameters
            var sheetPileSection = new DraleliaSheetPileSection();
            // Unlike the other sections, the sheet pile section binds to the whole wall view model
            // rather than to a single tab.
            sheetPileSection.SheetPileDocSection.DataContext = draleliaViewModel;

            flowToPrint.Blocks.AddRange(sheetPileSection.FlowDoc.Blocks.ToList());

            draleliaViewModel.SoilTab.SyncWithModel();

            // Print soil
            var soilSection = new DraleliaSoilSection();
            soilSection.SoilDocSection.DataContext = draleliaViewModel.SoilTab;
            flowToPrint.Blocks.AddRange(soilSection.FlowDoc.Blocks.ToList());

            draleliaViewModel.HydraulicTab.SyncWithModel();

            // Print hydraulic
            var hydraulicSection = new DraleliaHydraulicSection();
            hydraulicSection.HydraulicDocSection.DataContext = draleliaViewModel.HydraulicTab;
            flowToPrint.Blocks.AddRange(hydraulicSection.FlowDoc.Blocks.ToList());

            draleliaViewModel.LoadsTab.SyncWithModel();

            // Print loads
            var loadsSection = new DraleliaLoadsSection();
            loadsSection.LoadsDocSection.DataContext = draleliaViewModel.LoadsTab;
            flowToPrint.Blocks.AddRange(loadsSection.FlowDoc.Blocks.ToList());

            // Each optional load section is added only when its list reports items.
            if (draleliaViewModel.LoadsTab.BoussinesqLoadsList.IsAny)
            {
                // Print Boussinesq loads
                var boussinesqsSection = new DraleliaBoussinesqSection();
                boussinesqsSection.BoussinesqSection.DataContext = draleliaViewModel.LoadsTab;
                flowToPrint.Blocks.AddRange(boussinesqsSection.FlowDoc.Blocks.ToList());
            }

            if (draleliaViewModel.LoadsTab.LinearLoadsList.IsAny)
            {
                // Print Linear loads
                var linearLoadsSection = new DraleliaLinearLoadsSection();
                linearLoadsSection.LinearLoadsSection.DataContext = draleliaViewModel.LoadsTab;
                flowToPrint.Blocks.AddRange(linearLoadsSection.FlowDoc.Blocks.ToList());
            }

            if (draleliaViewModel.LoadsTab.DistributedLoadsList.IsAny)
            {
                // Print distributed loads
                var distributedSection = new DistributedLoadsSection();
                distributedSection.DistributedSection.DataContext = draleliaViewModel.LoadsTab;
                flowToPrint.Blocks.AddRange(distributedSection.FlowDoc.Blocks.ToList());
            }

            // Wave loads are printed only for the head wall, even when the anchor wall's loads tab
            // has them active.
            if (draleliaViewModel.LoadsTab.WaveLoads.ActivateWaveLoads
                && wallType == WallDisplayType.HeadWall)
            {
                var waveLoadsSection = new WaveLoadsSection();
                waveLoadsSection.WaveSection.DataContext = draleliaViewModel.LoadsTab;
                flowToPrint.Blocks.AddRange(waveLoadsSection.FlowDoc.Blocks.ToList());
            }
        }

        /// <summary>
        /// Renders the result graph of one case to a bitmap and appends it. The wall levels it
        /// draws are collected from this case and from the matching case of the other wall.
        /// </summary>
        private void PrintResultGraph(
            DraleliaPrintWizardViewModel printContext,
            IDraleliaViewModel draleliaViewModel,
            IDraleliaCaseResultViewModel resultCase,
            WallDisplayType wallType,
            FlowDocument flowToPrint)
        {
            // Print Drawing with Image
            var drawing = new DraleliaResultGraph { DataContext = resultCase };
            var drawingSection = new DraleliaResultGraphSection();
            drawingSection.GraphResultDrawingSection.DataContext = resultCase;

            // The graph control is detached and stripped of context menus before it is laid out
            // and drawn.
            drawing.Unregister();
            RemoveContextMenus(drawing);

            var result = draleliaViewModel.ResultTab.DraleliaResult;
            // NaN stays in any level that cannot be filled below.
            double zHeadUls = double.NaN;
            double zAnchorUls = double.NaN;
            double zHeadSls = double.NaN;
            double zAnchorSls = double.NaN;
            // resultCase holds a single case, so index 0 is the case being printed.
            CombinationType combination = resultCase.DraleliaCaseResult[0].Combination;
            // For the head wall, its own bottom comes from this case. The anchor-wall bottom comes
            // from the anchor result with the same ResultCase and Combination, or stays NaN if
            // there is none.
            if (wallType == WallDisplayType.HeadWall)
            {
                zHeadUls = resultCase.DraleliaCaseResult[0].GetZBottom();
                List<IDraleliaCaseResult> zAnchorBottomResult = result.GetWallResult(
                    WallDisplayType.AnchorWall,
                    resultCase.DraleliaCaseResult[0].ResultCase,
                    resultCase.DraleliaCaseResult[0].Combination);
                zAnchorUls = zAnchorBottomResult != null && zAnchorBottomResult.Count > 0
                                 ? zAnchorBottomResult[0].GetZBottom()
                                 : double.NaN;
                // Only the cut of the wall being printed gets the fixed width.
                drawing.HeadDrawingCutContainer.Width = 225;
            }
            else
            {
                // For the anchor wall the roles swap: its own bottom comes from this case, and the
                // head-wall bottom is looked up from the matching head result below.
                zAnchorUls = resultCase.DraleliaCaseResult[0].GetZBottom();
                // SLS levels are only filled for an anchor-wall case with a ULS combination: the
                // anchor wall's top, and the anchor level Za1 of the global equilibrium results.
                if (combination == CombinationType.Uls)
                {
                    zAnchorSls = resultCase.DraleliaCaseResult[0].GetZtop();
                    zHeadSls = resultCase.DraleliaCaseResult[0].GlobalEquilibriumResults.Za1;
                }

                List<IDraleliaCaseResult> zHeadBottomResult = result.GetWallResult(
                    WallDisplayType.HeadWall,
                    resultCase.DraleliaCaseResult[0].ResultCase,
                    resultCase.DraleliaCaseResult[0].Combination);
                zHeadUls = zHeadBottomResult != null && zHeadBottomResult.Count > 0
                               ? zHeadBottomResult[0].GetZBottom()
                               : double.NaN;
                drawing.AnchorDrawingCutContainer.Width = 225;
            }

            // Fixes the pressures graph width so the overall layout size is the same for every
            // case.
            drawing.pressuresGraph.Width = 225;

            ////MeasureOverride and ArrangeOverride is to called morethan once before the DesiredSize is correct.
            /////Before this, call drawing.UpdateLayout()
            var desiredSize = new Size(1250, 800);

            // Executes the measurements of the children of the drawing
            drawing.Measure(desiredSize);
            // Measure within 1250 by 800, then arrange at the resulting desired size; this gives
            // the control a layout before Draw runs.
            drawing.Arrange(new Rect(new Point(0, 0), drawing.DesiredSize));
            // Each computed bottom level goes into the ULS or the SLS slot according to the
            // combination. For a ULS case zHeadUls is the third argument and the fourth is NaN,
            // and the reverse for SLS. zAnchorSls and zHeadSls are non-NaN only for an anchor-wall
            // ULS case.
            drawing.UpdateLayout();

            // Calls the drawing.to be written
            drawing.Draw(
                new DrawDraleliaDrawingCutMessage(
                    draleliaViewModel._scenarioManager.CurrentScenario,
                    UndoRedoViewModel.CurrentSystemUnit,
                    combination == CombinationType.Uls ? zHeadUls : double.NaN,
                    combination == CombinationType.Sls ? zHeadUls : double.NaN,
                    combination == CombinationType.Uls ? zAnchorUls : double.NaN,
                    combination == CombinationType.Sls ? zAnchorUls : double.NaN,
                    zAnchorSls,
                    zHeadSls,
                    resultCase.DraleliaCaseResult[0].Combination));

            // Executes the measurements of the children of the drawing
            drawing.Measure(desiredSize);
            // Layout is repeated after Draw because drawing changes the content, and the bitmap
            // size is read from this second DesiredSize.
            drawing.Arrange(new Rect(new Point(0, 0), drawing.DesiredSize));
            drawing.UpdateLayout();

            // Extract Drawing and put it in an image file
            double drawingsWidth = drawing.DesiredSize.Width;
            double drawingsHeight = drawing.DesiredSize.Height;
            // Pixel size is the layout size times pixelDensity. For example, a 1000 by 600 drawing
            // becomes a 2000 by 1200 pixel bitmap, stamped at 200 dpi on both axes; scaleDpi is
            // the horizontal value and dpi the vertical one.
            double pixelDensity = 2.0;
            double dpi = 200;
            double scaleDpi = 200;
            var bmpTables = new RenderTargetBitmap(
                Convert.ToInt32(drawingsWidth * pixelDensity),
                Convert.ToInt32(drawingsHeight * pixelDensity),
                scaleDpi,
                dpi,
                PixelFormats.Pbgra32);

            var drawingVisual = new DrawingVisual();
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                // Added a small margin on the drawing to prevent cut-off.
                var transformGroup = new TransformGroup
                {
                    Children = new TransformCollection { new ScaleTransform(0.9, 0.9, drawing.DesiredSize.Width / 2, drawing.DesiredSize.Height/2) }
                };
                // The brush paints the control's border element. The Viewbox in absolute units
                // limits it to the desired area, and the 0.9 scale about the centre leaves a 5%
                // margin on each side; for example, 1000 wide content is drawn from 50 to 950.
                var vbTables = new VisualBrush(drawing.border)
                {
                    Stretch = Stretch.Fill,
                    AlignmentX = AlignmentX.Left,
                    AlignmentY = AlignmentY.Top,
                    // Limit the visible portion of the Visual content, thereby limiting what is painted into dc.
                    Viewbox = new Rect(drawing.DesiredSize),
                    Transform = transformGroup,
                    ViewboxUnits = BrushMappingMode.Absolute
                };
                // The rectangle starts at the origin and matches the desired size, so the brush
                // fills the whole painted area.
                dc.DrawRectangle(vbTables, null, new Rect(drawing.DesiredSize));
                dc.Close();
            }

            // Rendering happens after the drawing context is closed, so the visual's content is
            // complete.
            bmpTables.Render(drawingVisual);

            drawingSection.DrawingImage.Source = bmpTables;
            // The image is shown 900 units wide with Uniform stretch, so the bitmap is scaled to
            // that width while keeping its aspect ratio.
            drawingSection.DrawingImage.Width = 900;
            drawingSection.DrawingImage.Stretch = Stretch.Uniform;
            drawingSection.DrawingImage.VerticalAlignment = VerticalAlignment.Top;
            drawingSection.UpdateLayout();

            // Blocks are copied only after the image is set and the section is laid out.
            flowToPrint.Blocks.AddRange(drawingSection.FlowDoc.Blocks.ToList());
        }

        /// <summary>
        /// Renders the wall cross-section for one scenario into a bitmap sized from the section's
        /// box, using bottom levels summarized over all head-wall and anchor-wall results.
        /// </summary>
        private void PrintCrossSection(
            FlowDocument flowToPrint,
            IDraleliaPrintScenarioHandlerViewModel scenario)
        {
            // The drawing control is created fresh for each call, so settings from a previous
            // print do not carry over.
            var uiDrawingCut = new DraleliaDrawingCut();
            var crossSectionDrawingSection = new DraleliaCrossSectionDrawingSection();

            uiDrawingCut.Unregister(); // to prevent drawing an other design when changing unit system or zoom level
            RemoveContextMenus(uiDrawingCut);

            // The box size sets both the layout bounds and the visible area of the bitmap below.
            var size = new Size(crossSectionDrawingSection.box.Width, crossSectionDrawingSection.box.Height);
            uiDrawingCut.Measure(size);
            // The new control has no layout yet, so it is arranged in the box; the arrange after
            // Draw then reuses that RenderSize.
            uiDrawingCut.Arrange(new Rect(new Point(0, 0), size));
            // Called only when the head-wall result is not null, per the caller's check, so
            // draleliaResult below is assumed non-null.
            uiDrawingCut.UpdateLayout();

            IDraleliaResult draleliaResult =
                scenario.HeadWallDraleliaViewModelToPrint.ResultTab.DraleliaResult;
            // Levels are computed over all results of each wall rather than for a single case; the
            // ULS and SLS bottoms are each derived from the same result set.
            IEnumerable<IDraleliaCaseResult> results = draleliaResult.GetWallResults(WallDisplayType.HeadWall);
            double zHeadUls = draleliaResult.GetZBottomUls(results);
            double zHeadSls = draleliaResult.GetZBottomSls(results);

            results = draleliaResult.GetWallResults(WallDisplayType.AnchorWall);
            double zAnchorUls = draleliaResult.GetZBottomUls(results);
            double zAnchorSls = draleliaResult.GetZBottomSls(results);

            // The cross-section is always drawn as ULS, and the two extra SLS level slots are left
            // as NaN.
            uiDrawingCut.Draw(
                new DrawDraleliaDrawingCutMessage(
                    scenario._scenarioManager.CurrentScenario,
                    UndoRedoViewModel.CurrentSystemUnit,
                    zHeadUls,
                    zHeadSls,
                    zAnchorUls,
                    zAnchorSls,
                    double.NaN,
                    double.NaN,
                    CombinationType.Uls));
            // The second layout pass takes the content added by Draw into account.
            uiDrawingCut.Measure(size);
            uiDrawingCut.Arrange(new Rect(new Point(0, 0), uiDrawingCut.RenderSize));
            uiDrawingCut.UpdateLayout();

            // The bitmap area is 10% larger than the box in each direction. For example, a 500 by
            // 300 box gives 550 by 330, which is 1650 by 990 pixels at pixelDensity 3 and 300 dpi.
            double width = size.Width + (size.Width / 10.0);
            double height = size.Height + (size.Height / 10.0);
            double pixelDensity = 3.0; //// multiplies the pixel count by this factor
            double dpi = 300; //// in dot per inch
            double scaleDpi = 300; //// reference value to scale size

            ///////////////// Scaled resolution should look like this:
            /////////// 300 dpi * 2.0 factor = horizontal pixels (600) / horizontal dots per unit
            var bmpTables = new RenderTargetBitmap(
                Convert.ToInt32(width * pixelDensity),
                Convert.ToInt32(height * pixelDensity),
                scaleDpi,
                dpi,
                PixelFormats.Pbgra32);

            var drawingVisual = new DrawingVisual();
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                // With Stretch None and top-left alignment, the canvas is painted at its own
                // scale, and the Viewbox crops it to the box size; the extra 10% of the bitmap
                // stays empty.
                var vbTables = new VisualBrush(uiDrawingCut.DrawingCutCanvas)
                {
                    Stretch = Stretch.None,
                    AlignmentX = AlignmentX.Left,
                    AlignmentY = AlignmentY.Top,

                    // Limit the visible portion of the Visual content, thereby limiting what is painted into dc.
                    Viewbox = new Rect(size),
                    ViewboxUnits = BrushMappingMode.Absolute
                };
                // The rectangle covers only the box size, not the enlarged bitmap size.
                dc.DrawRectangle(vbTables, null, new Rect(size));
                dc.Close();
            }

            bmpTables.Render(drawingVisual);

            // Unlike the result graph, the image's size and stretch come from the section template
            // as it stands.
            crossSectionDrawingSection.DrawingImage.Source = bmpTables;

            flowToPrint.Blocks.AddRange(crossSectionDrawingSection.FlowDoc.Blocks.ToList());
        }

        #endregion
    }
}
