namespace Views.Windows.Durability
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;

    using ViewModels.ViewModels.Durability;
    using ViewModels.ViewModels.Durability.Shared.Print;

    using Views.Printing;
    using Views.UserControls.Durability;

    /// <summary>
    /// Interaction logic for DurabilityPrint.xaml
    /// </summary>
    public partial class DurabilityPrint : UserControl
    {
        public DurabilityPrint()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Prints what the dialog shows through the print preview, a page a sheet (not two, as the
        /// Dralelia report: the parts are the tabs' views, some half a sheet long).
        /// </summary>
        private void Print_Click(object sender, RoutedEventArgs e)
        {
            PrintPreview.Show(this.AddParts, 1);
        }

        /// <summary>
        /// Adds the parts the ticks choose, as the dialog shows them: the head wall's, then the
        /// anchor wall's (the eccentric loads and the anchor wall only while their tick is enabled).
        /// </summary>
        private void AddParts(FlowDocument flowToPrint)
        {
            var print = (DurabilityPrintViewModel)this.DataContext;
            IDurabilityViewModel headWall = print.HeadWallPrintHandler.DurabilityViewModelToPrint;
            AddWall(flowToPrint, headWall, print.HeadWallPrintHandler.PrintSheetPile, print.HeadWallPrintHandler.PrintCorrosion, print.HeadWallPrintHandler.PrintResults);
            foreach (var anchor in headWall.AnchorTabViewModel.Anchors.Where(x => print.PrintAnchors && x.IsToPrint))
            {
                AddItem(flowToPrint, anchor, ".");
            }

            if (print.IsModeEccentric && print.PrintAnchorLoadEccentricResult)
            {
                foreach (var anchor in headWall.AnchorTabViewModel.Anchors)
                {
                    AddItem(flowToPrint, anchor, "HeadWallLoadsData.AnchorLoadResult");
                }
            }

            if (print.PrintEPDs)
            {
                AddItem(flowToPrint, headWall.EPDTabViewModel, "CurrentWallViewModel");
            }

            if (print.PrintEPDTable)
            {
                foreach (var table in new[] { 1, 2, 3 })
                {
                    AddItem(flowToPrint, headWall.EPDTabViewModel, "SelectedScenario.ResultSynthesis" + table);
                }
            }

            if (print.PrintEPDComparisonTable)
            {
                AddItem(flowToPrint, headWall.EPDTabViewModel, "TableComparison");
            }

            if (print.IsAnchorWallPresent && print.AnchorWallPrintHandler.PrintWall)
            {
                AddWall(flowToPrint, print.AnchorWallPrintHandler.DurabilityViewModelToPrint, true, true, true);
            }
        }

        /// <summary>
        /// Adds the chosen tabs of a wall, then each of its load results ticked for the print.
        /// </summary>
        private static void AddWall(FlowDocument flowToPrint, IDurabilityViewModel wall, bool sheetPile, bool corrosion, bool results)
        {
            if (sheetPile)
            {
                AddTab(flowToPrint, new SheetPileTab(), wall.SheetPileTabViewModel);
            }

            if (corrosion)
            {
                AddTab(flowToPrint, new CorrosionTab(), wall.CorrosionTabViewModel);
            }

            if (results)
            {
                AddTab(flowToPrint, new ResultsTab(), wall.ResultsTabViewModel);
            }

            foreach (var loadResult in wall.ResultsTabViewModel.LoadResults.Where(x => x.IsToPrint))
            {
                AddItem(flowToPrint, loadResult, ".");
            }
        }

        /// <summary>
        /// Adds a tab's view for its view model, each part of its panel in a block of its own: a
        /// block is never split over two pages, and a whole tab can be longer than one.
        /// </summary>
        private static void AddTab(FlowDocument flowToPrint, UserControl tab, object viewModel)
        {
            tab.DataContext = viewModel;
            var parts = tab.Content as Panel;
            if (parts == null)
            {
                flowToPrint.Blocks.Add(Fit(tab));
                return;
            }

            foreach (UIElement part in parts.Children.Cast<UIElement>().ToList())
            {
                parts.Children.Remove(part);
                flowToPrint.Blocks.Add(Fit(new Border { DataContext = viewModel, Child = part }));
            }
        }

        /// <summary>
        /// Adds a block showing the view model at the path of the source through its template.
        /// </summary>
        private static void AddItem(FlowDocument flowToPrint, object source, string path)
        {
            var item = new ContentControl { DataContext = source };
            item.SetBinding(ContentControl.ContentProperty, path);
            flowToPrint.Blocks.Add(Fit(item));
        }

        /// <summary>
        /// A block of the part, scaled down to the page's width where it is wider, at its size where not.
        /// </summary>
        private static BlockUIContainer Fit(UIElement part)
        {
            return new BlockUIContainer(new Viewbox { Stretch = Stretch.Uniform, StretchDirection = StretchDirection.DownOnly, HorizontalAlignment = HorizontalAlignment.Left, Child = part });
        }
    }
}
