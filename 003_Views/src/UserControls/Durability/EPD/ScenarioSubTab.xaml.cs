/*
 * Shows the EPD scenario graph and lets the user export its chart as a PNG file. The constructor
 * builds the XAML tree, then styles the download button, wires its click and subscribes to the
 * static language-change event so the button text follows the current language. A click asks for a
 * target path, renders the chart at its on-screen size into a bitmap, encodes it as PNG, writes it
 * to disk and confirms with a popup.
 */
using Common.Language;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Views.Windows;
using Common;
using Microsoft.Win32;
using ViewModels.ViewModels.Durability.EPD;

namespace Views.UserControls.Durability.EPD
{
    /// <summary>
    /// Logique d'interaction pour ScenarioSubTab.xaml
    /// </summary>
    public partial class ScenarioSubTab : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first, because it creates btnDownload and epdGraphScenario
        /// that InitializeControls then uses.
        /// </summary>
        public ScenarioSubTab()
        {
            this.InitializeComponent();
            this.InitializeControls();
        }

        /// <summary>
        /// A direct cast: it throws if DataContext holds another type, and gives null when
        /// DataContext is null.
        /// </summary>
        public EPDTabViewModel ViewModel => (EPDTabViewModel)DataContext;

        /// <summary>
        /// Language_Changed
        /// </summary>
        private void LanguageProvider_Language_Changed(object sender, LanguageChangedEventArgs e)
        {
            //Buttons tooltips and content on button
            this.btnDownload.ToolTip = global::Resources.Translation.Translations.ExportGraphicAsPng;
            // Repeats the texts set in InitializeControls, so the button follows each language
            // switch after construction.
            this.btnDownload.Content = global::Resources.Translation.Translations.ExportAsPng;
        }

        private void BtnDownload_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog {
                FileName = this.epdGraphScenario.EPDGraph.Name,
                Title = global::Resources.Translation.Translations.SaveImageOfGraphic,
                Filter = "Image PNG (*.png)|*.png",
                DefaultExt = ".png"
            };

            // If the user don't save the picture of graphic don't do anything..
            if (fileDialog.ShowDialog() != true)
                return;

            // Sizes are truncated to whole pixels, and at 96 DPI one unit is one pixel, so a chart
            // 800.6 wide by 400.2 high becomes an 800x400 bitmap.
            int height = (int)this.epdGraphScenario.EPDGraph.CartesianChart.ActualHeight;
            RenderTargetBitmap rtb = new RenderTargetBitmap((int)this.epdGraphScenario.EPDGraph.CartesianChart.ActualWidth, height, 96, 96, PixelFormats.Pbgra32);
            rtb.Render(this.epdGraphScenario.EPDGraph.CartesianChart);

            // To write the image in a file, we create a PngEncoder object and we call the Save function
            var pngEncoder = new PngBitmapEncoder();
            pngEncoder.Frames.Add(BitmapFrame.Create(rtb));

            // Get bytes and save file
            byte[] bytes = null;
            // The PNG is encoded into memory first, so the file is written in one call only after
            // encoding has finished.
            using (var stream = new System.IO.MemoryStream())
            {
                pngEncoder.Save(stream);
                bytes = stream.ToArray();
            }

            // WriteAllBytes creates the file or replaces any existing file at that path.
            File.WriteAllBytes(fileDialog.FileName, bytes);

            // Inform the user
            PopUpWindow.Show(
                null,
                global::Resources.Translation.Translations.TheImageHasBeenSavedAtLocation + ": " + fileDialog.FileName,
                "Information",
                MessageBoxButton.OK,
                MessageBoxImage.Asterisk
            );
        }

        private void InitializeControls()
        {
            //Buttons tooltips and content on button
            this.btnDownload.ToolTip = global::Resources.Translation.Translations.ExportGraphicAsPng;
            this.btnDownload.Content = global::Resources.Translation.Translations.ExportAsPng;
            this.btnDownload.BorderThickness = new Thickness(1);
            this.btnDownload.BorderBrush = Brushes.Transparent;
            this.btnDownload.Foreground = Brushes.Black;
            this.btnDownload.Background = Brushes.White;
            this.btnDownload.Cursor = Cursors.Hand;
            // Only called from the constructor, after InitializeComponent.
            this.btnDownload.Padding = new Thickness(10, 3, 10, 3);

            //On click
            this.btnDownload.Click += BtnDownload_Click;

            //Detect any Language change
            LanguageProvider.Language_Changed += this.LanguageProvider_Language_Changed;
        }
    }
}
