/*
 * Window for finding characters by tag across all fonts. It lists every known tag, and selecting
 * one or more shows the stored records that carry any of them. Double-clicking a result hands it
 * to the owning MainWindow's Search. The shared CharContextMenu resource is filled with items that
 * generate control code or export an image, each resolved by reflection from the clicked item's
 * Tag. The opener must assign MainWindow, since double-clicking a result, closing and control
 * creation all dereference it.
 */
using CharMapMe.Common;
using CharMapMe.PluginsInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CharMapMe
{
    public partial class SearchChartagWindow : Window
    {
        public MainWindow MainWindow { get; set; }

        /// <summary>
        /// The three Settings* properties are stored on HiddenBorder rather than in fields.
        /// </summary>
        public Brush SettingsBackground
        {
            get
            {
                return HiddenBorder.Background;
            }
            set
            {
                HiddenBorder.Background = value;
            }
        }
        public Brush SettingsForeground
        {
            get
            {
                return HiddenBorder.Foreground;
            }
            set
            {
                HiddenBorder.Foreground = value;
            }
        }
        public double SettingsFontSize
        {
            get
            {
                return HiddenBorder.FontSize;
            }
            set
            {
                HiddenBorder.FontSize = value;
            }
        }

        public SearchChartagWindow()
        {
            InitializeComponent();

            LoadChartags();
            // Both handlers read the clicked MenuItem's DataContext as a ChartagSaveElement and
            // its Tag as a class name.
            Discovery.DiscoverControlsGenerator(Resources["CharContextMenu"] as ContextMenu, CreateControl_Click);
            Discovery.DiscoverImageExporter(Resources["CharContextMenu"] as ContextMenu, ExportAsImage_Click);
        }

        /// <summary>
        /// Can be called again to refresh the list after the global tags change.
        /// </summary>
        public void LoadChartags()
        {
            ChartagsList.ItemsSource = CharTagsManager.GetDistinctGlobalChartags();
        }

        private void ChartagsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            List<ChartagSaveElement> filtered = new List<ChartagSaveElement>();

            var selectedItems = ChartagsList.SelectedItems;
            if (selectedItems.Count > 0)
            {
                foreach (ChartagGlobalInfo chartag in selectedItems)
                {
                    // Matches whole tags exactly against each record's split tag list, so
                    // selecting two tags gives the union of their records.
                    filtered.AddRange(CharTagsManager.GlobalCharTags.Where(gct => gct.SplittedTags.Contains(chartag.Tag)));
                }
                // A record tagged "a,b" is added twice when both a and b are selected; Distinct
                // lists it once.
                var final = filtered.Distinct();
                var count = final.Count();
                Results.ItemsSource = final;
                if (count > 0)
                    ResultsLabel.Text = string.Format("Results ({0} chars found)", count);
                else
                    ResultsLabel.Text = "Results (no chars found)";

            }
            else
            {
                Results.ItemsSource = null;
                ResultsLabel.Text = "Results (no chartags selected)";
            }
        }

        private void Results_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (Results.SelectedItem is null)
            {
                return;
            }
            var item = Results.SelectedItem as ChartagSaveElement;
            MainWindow.Search(item);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Clears the owner's reference so it no longer points at this closed window.
            MainWindow.SearchWindow = null;
        }

        private void CreateControl_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            var data = menuItem.DataContext as ChartagSaveElement;
            // HexCode is parsed as base 16 and narrowed to int, so "41" gives 65.
            var charElement = new CharElement((int)Convert.ToInt64(data.HexCode, 16));

            // The Tag names a class in the ControlsGenerator namespace. Type.GetType without an
            // assembly name searches only the calling assembly and the core library, and returns
            // null otherwise.
            var type = Type.GetType("CharMapMe.ControlsGenerator." + menuItem.Tag.ToString());
            if (!(type is null))
            {
                var generator = Activator.CreateInstance(type) as IControlGenerator;
                if (generator != null)
                {
                    var fontName = data.FontFamily;
                    // Size and colours come from the main window's current controls, while the
                    // font family comes from the stored record.
                    var size = ((int)MainWindow.FontSizeSlider.Value).ToString();
                    var backgroundHex = MainWindow.SelectBackgroundColor.SelectedColor.ToString();
                    var foregroundHex = MainWindow.SelectForegroundColor.SelectedColor.ToString();

                    var code = string.Empty;
                    // The user setting decides whether the colour strings are passed to the
                    // generator.
                    if (Settings.Default.UseColorsWhenGeneratingControls)
                        code = generator.Create(charElement, fontName, size, backgroundHex, foregroundHex);
                    else
                        code = generator.Create(charElement, fontName, size);

                    ShowCode(MainWindow.SelectBackgroundColor.SelectedColor, MainWindow.SelectForegroundColor.SelectedColor, code);
                    
                }
                else
                {
                    MessageBox.Show("Error in creating control!", "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show("Error in creating control!", "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ExportAsImage_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            var data = menuItem.DataContext as ChartagSaveElement;
            // Uses the same Tag-to-type lookup as control creation, here in the CharImageExport
            // namespace. The exporter receives the first family name of the stored font and the
            // parsed character.
            var type = Type.GetType("CharMapMe.CharImageExport." + menuItem.Tag.ToString());
            var exporter = Activator.CreateInstance(type) as ICharImageExport;
            exporter.FontName = new FontFamily(data.FontFamily).FamilyNames.FirstOrDefault().Value;
            exporter.CharElement = new CharElement((int)Convert.ToInt64(data.HexCode, 16));
            exporter.Export(sender);
        }

        private void ShowCode(Color? background, Color? foreground, string code)
        {
            // A missing colour becomes default(Color), with all channels zero, which is
            // transparent black.
            var codeWindow = new CodeWindow(background.GetValueOrDefault(), foreground.GetValueOrDefault(), code);
            codeWindow.ShowDialog();
        }
    }
}
