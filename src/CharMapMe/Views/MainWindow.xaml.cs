/*
 * Drives the main character-map window: it lists system fonts or loads a font file, then shows the
 * characters of the chosen typeface one page at a time as CharElement items in the list. A font
 * choice fills the typeface list, whose selection handler sets currentTypeface and calls
 * ShowFontFamily, which reads the glyph map and builds the current page. CalculateTotalPages
 * counts the characters from that same map, usually on a pool thread, and posts the page total
 * back to the UI thread. Options, colours, last font and last page are kept in Settings.Default
 * and saved on each change. Context menus add generated control code, image export, tags and
 * favourites, and Search jumps from a saved tag back to its font, page and character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CharMapMe.Common;
using Microsoft.Win32;
using System.IO;
using System.Collections.ObjectModel;
using System.Reflection;
using CharMapMe.PluginsInterfaces;
using System.Windows.Markup;
using System.Threading;
using System.Diagnostics;
using System.Windows.Navigation;

namespace CharMapMe
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Items of the page now shown; ShowFontFamily replaces the whole collection on each page
        /// change, and tag saves write this collection.
        /// </summary>
        private ObservableCollection<CharElement> currentCharElements = new ObservableCollection<CharElement>();
        /// <summary>
        /// True only while Search runs, so that CalculateTotalPages counts synchronously and
        /// totalPages is ready before the target page is checked.
        /// </summary>
        private bool isSearching = false;
        /// <summary>
        /// True during construction, so restoring the last font does not make
        /// Typefaces_SelectionChanged reset the saved page to 1.
        /// </summary>
        private bool loading = true;

        /// <summary>
        /// Glyph data of currentTypeface, refreshed by ShowFontFamily; it stays null when the
        /// typeface has none.
        /// </summary>
        private GlyphTypeface glyph;
        /// <summary>
        /// Code point to glyph index map of glyph; ShowFontFamily, CalculateTotalPagesAlgoritm and
        /// page lookup all walk its keys by position.
        /// </summary>
        private IDictionary<int, ushort> characterMap;

        /// <summary>
        /// One-based number of the page shown.
        /// </summary>
        private int currentPage = 1;
        /// <summary>
        /// Written only on the UI thread by CalculateTotalPagesAlgoritm; the navigation handlers
        /// use it as the upper bound.
        /// </summary>
        private int totalPages = 1;

        public FontFamily CurrentFamily { get; private set; }
        private SelectableTypeface currentTypeface;

        public SearchChartagWindow SearchWindow { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // Both discovery calls add menu items to the shared CharContextMenu resource and route
            // their clicks to the handlers given here.
            Discovery.DiscoverControlsGenerator((this.Resources["CharContextMenu"] as ContextMenu), CreateControl_Click);
            Discovery.DiscoverImageExporter((this.Resources["CharContextMenu"] as ContextMenu), ExportAsImage_Click);

            // Fonts are sorted by their first family name, the same name Search uses to find a
            // font by index.
            SystemFonts.ItemsSource = from f in Fonts.SystemFontFamilies
                                      orderby f.FamilyNames.FirstOrDefault().Value
                                      select f;

            BackgroundColor.Background = new SolidColorBrush(Settings.Default.Background);
            ForegroundColor.Background = new SolidColorBrush(Settings.Default.Foreground);
            SelectBackgroundColor.SelectedColor = Settings.Default.Background;
            SelectForegroundColor.SelectedColor = Settings.Default.Foreground;

            FontSizeSlider.Value = Settings.Default.Fontsize;
            // The handler is attached only after the saved size is set, so that first assignment
            // does not trigger an extra save.
            FontSizeSlider.ValueChanged += FontSizeSlider_ValueChanged;

            UseColorsGeneratingControls.IsChecked = Settings.Default.UseColorsWhenGeneratingControls;

            ShowCurrentVersion();

            // These setups select the saved values; their selection handlers compare with Settings
            // first, so they change nothing at start-up.
            SetupCharacterPerPage();

            SetupDoubleClickAction();

            SetupHighlightSpecialChars();

            // With no remembered font nothing is shown until the user picks one, so loading ends
            // here.
            if (Settings.Default.LastFontUsed == null)
            {
                loading = false;
                return;
            }

            // The saved page is set before the font is selected; because loading is still true,
            // the typeface handler keeps this page and does not reset it to 1.
            currentPage = Settings.Default.LastPage;

            PageIndicator.Text = currentPage.ToString();

            SystemFonts.SelectedItem = Settings.Default.LastFontUsed;

            loading = false;
        }

        /// <summary>
        /// Setup the number of character per page option.
        /// </summary>
        private void SetupCharacterPerPage()
        {
            CharacterPerPage.Items.Add(50);
            CharacterPerPage.Items.Add(100);
            CharacterPerPage.Items.Add(200);
            CharacterPerPage.Items.Add(300);

            // If the saved value is not one of the four options, no item is selected.
            CharacterPerPage.SelectedItem = Settings.Default.CharacterPerPage;
        }

        /// <summary>
        /// Setup the double click action
        /// </summary>
        private void SetupDoubleClickAction()
        {
            DoubleClickAction.Items.Add("Nothing");
            DoubleClickAction.Items.Add("Copy character");
            DoubleClickAction.Items.Add("Copy Unicode");

            // Indices matter: 0 does nothing, 1 copies the character and 2 copies an HTML hex
            // entity; ShowFontFamily and lista_MouseDoubleClick switch on these numbers.
            DoubleClickAction.SelectedIndex = Settings.Default.DoubleClickAction;
        }

        /// <summary>
        /// Setup the highlight character option.
        /// </summary>
        private void SetupHighlightSpecialChars()
        {
            HighlightSpecialChars.Items.Add("Nothing");
            HighlightSpecialChars.Items.Add("Complementary color");
            HighlightSpecialChars.Items.Add("Gradient with Complementary");
            HighlightSpecialChars.Items.Add("Gradient inverted");
            HighlightSpecialChars.Items.Add("Texture - Grid");
            HighlightSpecialChars.Items.Add("Texture - Rain");

            // The selected index is what is stored in Settings.Default.HighlightChar.
            HighlightSpecialChars.SelectedIndex = Settings.Default.HighlightChar;
        }

        /// <summary>
        /// Show the current version of the application.
        /// </summary>
        private void ShowCurrentVersion()
        {
            Version v = Assembly.GetExecutingAssembly().GetName().Version;

            string vers = string.Format("CharMapMe {0}.{1}", v.Major, v.Minor);

            ApplicationVersion.Text = vers;
        }

        /// <summary>
        /// Load font and show the result.
        /// </summary>
        private void Load()
        {
            // The same check as ShowFonts_Click, so Load also guards itself when it is called
            // alone.
            if (string.IsNullOrEmpty(FontFilename.Text) || !File.Exists(FontFilename.Text))
            {
                MessageBox.Show("Font file not found!", "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Only the first family found in the file is used.
            FontFamily fontFamily = Fonts.GetFontFamilies(FontFilename.Text).FirstOrDefault();

            currentPage = 1;

            PageIndicator.Text = currentPage.ToString();

            CurrentFamily = fontFamily;

            // The typeface list is rebuilt and the first entry chosen, and currentTypeface is set
            // directly so the page can be drawn at once.
            Typefaces.ItemsSource = fontFamily.GetTypefaces().Select(typeface => new SelectableTypeface(typeface)).ToList();
            Typefaces.SelectedIndex = 0;
            currentTypeface = Typefaces.SelectedItem as SelectableTypeface;

            // The count reads characterMap, which still holds the previous typeface's map here, so
            // its result is dropped by the family check in CalculateTotalPagesAlgoritm unless
            // CurrentFamily is unchanged when it runs.
            CalculateTotalPages();

            ShowFontFamily();
        }

        /// <summary>
        /// Show the characters for the current style and page.
        /// </summary>
        private void ShowFontFamily()
        {
            // A new collection, not a cleared one, so the list and tag data of the old page are
            // not changed in place.
            currentCharElements = new ObservableCollection<CharElement>();

            // A typeface without glyph data leaves glyph null and the old page stays as it was.
            currentTypeface.TryGetGlyphTypeface(out glyph);

            if (glyph == null)
            {
                return;
            }

            characterMap = glyph.CharacterToGlyphMap;

            // Example: with 100 characters per page, page 3 covers key positions 200 to 299.
            int start = Settings.Default.CharacterPerPage * (currentPage - 1);
            int end = start + Settings.Default.CharacterPerPage;

            for (int i = start; i < end; i++)
            {
                try
                {
                    // ElementAt throws once i passes the last key, and the catch below ends the
                    // loop, so the last page can be shorter than a full page.
                    int current = characterMap.Keys.ElementAt(i);
                    currentCharElements.Add(new CharElement(current));
                }
                catch (Exception)
                {
                    break;
                }
            }

            // Tags saved for this font are attached to the new elements before they are bound.
            CharTagsManager.Load(CurrentFamily, currentCharElements);

            lista.FontFamily = CurrentFamily;
            lista.ItemsSource = currentCharElements;
            if (lista.Items.Count > 0)
            {
                lista.ScrollIntoView(lista.Items[0]);
            }
            lista.Visibility = Visibility.Visible;

            // The clipboard box uses the font being viewed when whole characters are copied, and a
            // fixed-width font when entity codes are copied; index 0 leaves its font alone.
            switch (Settings.Default.DoubleClickAction)
            {
                case 1:
                    ClipboardContent.FontFamily = CurrentFamily;
                    break;
                case 2:
                    ClipboardContent.FontFamily = new FontFamily("Courier New");
                    break;
            }
        }

        /// <summary>
        /// Calculate the total pages for the selected font.
        /// </summary>
        private void CalculateTotalPages()
        {
            // Nothing to count until ShowFontFamily has read a glyph map.
            if (characterMap == null)
            {
                return;
            }

            // Normally the count runs on a pool thread to keep the UI responsive; during Search it
            // must finish before GoToPageNumber checks the page bound.
            if (!isSearching)
            {
                ThreadPool.QueueUserWorkItem(
                    delegate
                    {
                        CalculateTotalPagesAlgoritm();
                    }
                 );
            }
            else
            {
                CalculateTotalPagesAlgoritm();
            }

        }

        /// <summary>
        /// Algoritm for calculating the total pages.
        /// </summary>
        private void CalculateTotalPagesAlgoritm()
        {
            // Map, family and page size are copied at the start so that a later font or page-size
            // change can be detected when the result comes back.
            IDictionary<int, ushort> map = characterMap;
            FontFamily family = CurrentFamily;
            int characterPerPage = Settings.Default.CharacterPerPage;
            int counter = 0;
            // Keys are counted in the map's enumeration order up to the first code point above
            // 65535, so characters past the Basic Multilingual Plane from that point on are not
            // counted as pages.
            while (counter < map.Keys.Count)
            {
                if (map.Keys.ElementAt(counter) > 65535)
                {
                    break;
                }

                counter++;
            }

            // Rounds up: 250 characters at 100 per page gives 2 pages plus 1 for the remainder of
            // 50, so 3.
            int pages = counter / characterPerPage;

            if ((counter % characterPerPage) != 0)
            {
                pages++;
            }

            // Results go to the UI thread; if the font or page size has changed since the count
            // started, they are dropped so an old count cannot overwrite a newer one.
            Dispatcher.Invoke(new Action(() =>
            {
                if (family != CurrentFamily || characterPerPage != Settings.Default.CharacterPerPage)
                {
                    return;
                }

                totalPages = pages;
                CurrentFontName.Text = "Current Font : " + CurrentFamily.FamilyNames.FirstOrDefault().Value + " (" + counter + " characters)";

                PageStatus.Text = string.Format("/ {0}", totalPages);
            }));
        }

        /// <summary>
        /// Browse for the font file.
        /// </summary>
        private void BrowseFont_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.AddExtension = true;
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            dialog.DefaultExt = "ttf";
            // Only .ttf files are offered.
            dialog.Filter = "Font files (*.ttf)|*.ttf";
            dialog.Multiselect = false;

            if (dialog.ShowDialog() == true)
            {
                FontFilename.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Show the font from file.
        /// </summary>
        private void ShowFonts_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(FontFilename.Text) || !File.Exists(FontFilename.Text))
            {
                MessageBox.Show("Font file not found!", "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The list is hidden until ShowFontFamily has built the new page and shows it again.
            lista.Visibility = Visibility.Hidden;

            // The first family name of the file is shown as a loading message before Load does the
            // work.
            var fontName = Fonts.GetFontFamilies(FontFilename.Text).FirstOrDefault().FamilyNames.FirstOrDefault().Value;
            CurrentFontName.Text = $"Loading {fontName}";

            Load();
        }

        /// <summary>
        /// Change selected item in listview.
        /// </summary>
        private void lista_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var currentItem = lista.SelectedItem as CharElement;

            // A selection cleared to null leaves the last shown codes in place.
            if (currentItem != null)
            {
                HexCode.Text = "Hex Code : " + currentItem.HexCode;

                if (!string.IsNullOrEmpty(currentItem.Keystroke))
                {
                    // Keystroke holds only the digits typed after ALT.
                    Keystroke.Text = "Keystroke : ALT + " + currentItem.Keystroke;
                }
                else
                {
                    Keystroke.Text = "Keystroke : <none>";
                }
            }
        }

        /// <summary>
        /// Perform this action ondouble click.
        /// </summary>
        private void lista_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The exact type of the clicked element is compared, so subclasses of Border or
            // TextBlock do not count; a click on the list's empty space does nothing.
            if (new List<Type>() { typeof(Border), typeof(TextBlock) }.Contains(e.OriginalSource.GetType()))
            {
                // Only elements with a Tag are character cells; others, such as borders with no
                // Tag, are ignored.
                if ((e.OriginalSource as FrameworkElement).Tag == null)
                {
                    return;
                }

                var currentItem = lista.SelectedItem as CharElement;
                if (currentItem != null)
                {
                    switch (Settings.Default.DoubleClickAction)
                    {
                        case 1:
                            // Text is appended, so repeated double clicks build up a string until
                            // Clear_Click empties it.
                            ClipboardContent.Text += currentItem.Char;
                            break;
                        case 2:
                            // Example: HexCode "0x00E9" loses its prefix, becomes "00e9" and is
                            // appended as "&#x00e9;".
                            ClipboardContent.Text += "&#x" + currentItem.HexCode.Replace("0x", string.Empty).ToLower() + ";";
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Select new font for show.
        /// </summary>
        private void SystemFonts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lista.Visibility = Visibility.Hidden;
            // "/ **" marks the total as unknown until the count posts its result.
            PageStatus.Text = "/ **";

            var currentFont = SystemFonts.SelectedItem as FontFamily;

            if (currentFont != null)
            {
                CurrentFamily = currentFont;
                // Remembered so the constructor can reopen this font on the next start.
                Settings.Default.LastFontUsed = currentFont;
                Settings.Default.Save();

                List<SelectableTypeface> typefaces = new List<SelectableTypeface>();
                foreach (Typeface typeface in currentFont.GetTypefaces())
                {
                    typefaces.Add(new SelectableTypeface(typeface));
                }

                Typefaces.ItemsSource = typefaces;
                // Choosing the first typeface lets the typeface selection handler set
                // currentTypeface and draw the page, which also loads characterMap for this font
                // before the count below reads it.
                Typefaces.SelectedIndex = 0;
                currentTypeface = Typefaces.SelectedItem as SelectableTypeface;

                CalculateTotalPages();
            }
        }

        /// <summary>
        /// Copy the char into the clipboard.
        /// </summary>
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            // An empty box shows an error and leaves the clipboard unchanged.
            if (string.IsNullOrEmpty(ClipboardContent.Text))
            {
                MessageBox.Show("Nothing to copy!", "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            Clipboard.SetText(ClipboardContent.Text);
            MessageBox.Show("Characters copied into the clipboard!", "CharMapMe", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Select new background for the char in listview.
        /// </summary>
        private void SelectBackgroundColor_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            // A null colour becomes the default Color, whose channels are all zero.
            BackgroundColor.Background = new SolidColorBrush(SelectBackgroundColor.SelectedColor.GetValueOrDefault());
            Settings.Default.Background = SelectBackgroundColor.SelectedColor.GetValueOrDefault();
            Settings.Default.Save();
        }

        /// <summary>
        /// Select new foreground for the char in listview.
        /// </summary>
        private void SelectForegroundColor_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            ForegroundColor.Background = new SolidColorBrush(SelectForegroundColor.SelectedColor.GetValueOrDefault());
            Settings.Default.Foreground = SelectForegroundColor.SelectedColor.GetValueOrDefault();
            Settings.Default.Save();
        }

        /// <summary>
        /// Changed font size for the chars in listview.
        /// </summary>
        private void FontSizeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Settings.Default.Fontsize = FontSizeSlider.Value;
            Settings.Default.Save();
        }

        /// <summary>
        /// Go to next page.
        /// </summary>
        private void NextPage_Click(object sender, RoutedEventArgs e)
        {
            // Stops at the last known page; Window_PreviewKeyDown calls this with null arguments,
            // which the method does not use.
            if (currentPage >= totalPages)
            {
                return;
            }

            currentPage++;
            PageIndicator.Text = currentPage.ToString();
            Settings.Default.LastPage = currentPage;
            Settings.Default.Save();

            ShowFontFamily();
        }

        /// <summary>
        /// Go to previous page.
        /// </summary>
        private void PreviousPage_Click(object sender, RoutedEventArgs e)
        {
            // Page 1 is the lower bound, so Ctrl+Left on the first page does nothing.
            if (currentPage == 1)
            {
                return;
            }

            currentPage--;
            PageIndicator.Text = currentPage.ToString();
            Settings.Default.LastPage = currentPage;
            Settings.Default.Save();

            ShowFontFamily();
        }

        /// <summary>
        /// Go to first page.
        /// </summary>
        private void FirstPage_Click(object sender, RoutedEventArgs e)
        {
            currentPage = 1;
            PageIndicator.Text = currentPage.ToString();
            Settings.Default.LastPage = currentPage;
            Settings.Default.Save();

            ShowFontFamily();
        }

        /// <summary>
        /// Go to last page.
        /// </summary>
        private void LastPage_Click(object sender, RoutedEventArgs e)
        {
            // Uses the total known right now; while a count is pending this is the previous total.
            currentPage = totalPages;
            PageIndicator.Text = currentPage.ToString();
            Settings.Default.LastPage = currentPage;
            Settings.Default.Save();

            ShowFontFamily();
        }

        private void Typefaces_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Typefaces.SelectedItem == null)
            {
                return;
            }

            // The selection is stored first so that ShowFontFamily draws with this typeface.
            currentTypeface = Typefaces.SelectedItem as SelectableTypeface;

            // While the constructor restores the last font, the saved page is kept; after that,
            // any typeface change starts at page 1.
            if (!loading)
            {
                currentPage = 1;
                PageIndicator.Text = currentPage.ToString();
                Settings.Default.LastPage = 1;
                Settings.Default.Save();
            }

            // FontFamily.ToString gives the family's source name for the status text; the count
            // later replaces this text.
            CurrentFontName.Text = $"Loading {CurrentFamily}";

            ShowFontFamily();
        }

        private void UseColorsGeneratingControls_Checked(object sender, RoutedEventArgs e)
        {
            Settings.Default.UseColorsWhenGeneratingControls = true;
            Settings.Default.Save();
        }

        private void UseColorsGeneratingControls_Unchecked(object sender, RoutedEventArgs e)
        {
            Settings.Default.UseColorsWhenGeneratingControls = false;
            Settings.Default.Save();
        }

        /// <summary>
        /// Reached from menu items added by Discovery; the Tag names a class in the
        /// CharMapMe.ControlsGenerator namespace and DataContext is the clicked character.
        /// </summary>
        private void CreateControl_Click(object sender, RoutedEventArgs e)
        {
            MenuItem currentMenuItem = sender as MenuItem;
            CharElement currentItem = currentMenuItem.DataContext as CharElement;

            // A name that is not assembly-qualified is looked up in the calling assembly and the
            // core library, and null comes back if it is not found.
            Type type = Type.GetType("CharMapMe.ControlsGenerator." + currentMenuItem.Tag.ToString());
            if (type != null)
            {
                var generator = Activator.CreateInstance(type) as IControlGenerator;
                if (generator != null)
                {
                    string fontToUse = CurrentFamily.ToString();
                    string fontSize = ((int)FontSizeSlider.Value).ToString();
                    string background = SelectBackgroundColor.SelectedColor.ToString();
                    string foreground = SelectForegroundColor.SelectedColor.ToString();

                    string code = string.Empty;
                    // The saved option chooses between the overload that takes the two colour
                    // strings and the one without them.
                    if (Settings.Default.UseColorsWhenGeneratingControls)
                    {
                        code = generator.Create(currentItem, fontToUse, fontSize, background, foreground);
                    }
                    else
                    {
                        code = generator.Create(currentItem, fontToUse, fontSize);
                    }

                    // The code window shows the result in the current colours and is modal, so
                    // this handler returns only when it closes.
                    ShowCode(SelectBackgroundColor.SelectedColor, SelectForegroundColor.SelectedColor, code);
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

        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            ClipboardContent.Text = string.Empty;
        }

        /// <summary>
        /// Null colours become the all-zero default Color before they reach the code window.
        /// </summary>
        private void ShowCode(Color? background, Color? foreground, string code)
        {
            var window = new CodeWindow(background.GetValueOrDefault(), foreground.GetValueOrDefault(), code);
            window.ShowDialog();
        }

        private void PageIndicator_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                GoToPageNumber();
            }
        }

        private void GoToPage_Click(object sender, RoutedEventArgs e)
        {
            GoToPageNumber();
        }

        /// <summary>
        /// Shared by the Enter key in the page box and the Go button; the page box text is the
        /// input, so unlike the other navigation methods it is not rewritten here.
        /// </summary>
        private void GoToPageNumber()
        {
            int currentNumber = -1;
            // Empty or non-numeric text is ignored with no message.
            if (string.IsNullOrEmpty(PageIndicator.Text) || !int.TryParse(PageIndicator.Text, out currentNumber))
            {
                return;
            }

            // Accepted range is 1 to totalPages; during Search the total was counted synchronously
            // just before, so it fits the font just chosen.
            if (currentNumber < 1 || currentNumber > totalPages)
            {
                MessageBox.Show($"Page number not valid!\r\nValid page number 1-{totalPages}", "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            currentPage = currentNumber;
            Settings.Default.LastPage = currentPage;
            Settings.Default.Save();

            ShowFontFamily();
        }

        private void CharacterPerPage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The items are boxed ints added by SetupCharacterPerPage, so the cast matches them.
            int newValue = (int)CharacterPerPage.SelectedItem;
            // Equal values, as when the saved size is selected at start-up, change nothing.
            if (newValue != Settings.Default.CharacterPerPage)
            {
                PageStatus.Text = "/ **";

                currentPage = 1;
                PageIndicator.Text = currentPage.ToString();
                Settings.Default.LastPage = currentPage;
                Settings.Default.CharacterPerPage = newValue;
                Settings.Default.Save();

                // Page size is saved before the count so the count divides by the new size.
                CalculateTotalPages();

                // Null until any font has been chosen, so there is nothing to redraw yet.
                if (currentTypeface != null)
                {
                    ShowFontFamily();
                }
            }
        }

        private bool checkLicense()
        {
            bool ok = false;

            string currentPath = Environment.CurrentDirectory;

            string filename = currentPath + "\\License.ini";

            if (File.Exists(filename))
            {
                ok = LicenseManager.CheckMachineId(File.ReadAllText(filename));
            }

            if (!ok)
            {
                LicenseWindow window = new LicenseWindow();
                ok = window.ShowDialog().GetValueOrDefault();
            }

            return ok;
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The subject is appended as a query to the link's URI before the shell opens it.
            string subject = "?subject=CharMapMe request support";

            var sInfo = new ProcessStartInfo(e.Uri.AbsoluteUri + subject);

            Process.Start(sInfo);
            // Marks the navigation as handled so the link is not followed a second time.
            e.Handled = true;
        }

        private void DoubleClickAction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 to 2, as set up in SetupDoubleClickAction; the new font for the clipboard
            // box takes effect at the next ShowFontFamily.
            int newValue = DoubleClickAction.SelectedIndex;
            if (newValue != Settings.Default.DoubleClickAction)
            {
                Settings.Default.DoubleClickAction = newValue;
                Settings.Default.Save();
            }
        }

        private void HighlightSpecialChars_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int newValue = HighlightSpecialChars.SelectedIndex;
            if (newValue != Settings.Default.HighlightChar)
            {
                Settings.Default.HighlightChar = newValue;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// The menu item's Tag names a class in the CharMapMe.CharImageExport namespace; the sender
        /// itself is passed on to the exporter.
        /// </summary>
        private void ExportAsImage_Click(object sender, RoutedEventArgs e)
        {
            MenuItem currentMenuItem = sender as MenuItem;

            ICharImageExport currentExporter = Activator.CreateInstance(Type.GetType("CharMapMe.CharImageExport." + currentMenuItem.Tag.ToString())) as ICharImageExport;
            // The exporter gets the first family name of the font being viewed.
            currentExporter.FontName = CurrentFamily.FamilyNames.FirstOrDefault().Value;

            currentExporter.Export(sender);
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Control alone counts; Ctrl+Shift+Left, for example, does not change page.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                if (e.Key == Key.Left)
                {
                    PreviousPage_Click(null, null);
                    e.Handled = true;
                }

                if (e.Key == Key.Right)
                {
                    NextPage_Click(null, null);
                    e.Handled = true;
                }
            }

            // Escape closes the main window, and F3 opens or reuses the search window.
            if (e.Key == Key.Escape)
            {
                Close();
                e.Handled = true;
            }

            if (e.Key == Key.F3)
            {
                e.Handled = true;
                OpenSearchPage();
            }
        }

        /// <summary>
        /// The dialog gets the page number, the character and the current colours; tags are saved
        /// only when it returns true.
        /// </summary>
        private void EditCharTagContextMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem currentItem = sender as MenuItem;

            CharElement currentElement = currentItem.DataContext as CharElement;

            CharTagWindow window = new CharTagWindow(currentPage, currentElement);
            window.SettingsBackground = new SolidColorBrush(SelectBackgroundColor.SelectedColor.GetValueOrDefault());
            window.SettingsForeground = new SolidColorBrush(SelectForegroundColor.SelectedColor.GetValueOrDefault());
            if (window.ShowDialog().GetValueOrDefault())
            {
                // The whole page collection is saved for the current font, and an open search
                // window reloads its list to show the change.
                CharTagsManager.Save(CurrentFamily, currentCharElements);

                if (SearchWindow != null)
                {
                    SearchWindow.LoadChartags();
                }
            }
        }

        private void RemoveCharTagContextMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem currentItem = sender as MenuItem;

            var currentElement = currentItem.DataContext as CharElement;

            // Clearing sets Tags to an empty string, not null, so the Split in
            // SetFavorites_ContextMenuOpening keeps working.
            currentElement.Tags = string.Empty;

            CharTagsManager.Save(CurrentFamily, currentCharElements);
        }

        /// <summary>
        /// Called by the search window with a saved tag entry; it may change the font, then the
        /// page, then the selection, in that order.
        /// </summary>
        public void Search(ChartagSaveElement element)
        {
            // While this is true, the font change below counts pages synchronously, so totalPages
            // fits the new font before GoToPageNumber checks it.
            isSearching = true;

            // The element's family is compared with the current family's source name, and the list
            // is searched by first family name; an index of -1 clears the font selection.
            if (element.FontFamily != CurrentFamily.ToString())
            {
                var index = (SystemFonts.ItemsSource as IEnumerable<FontFamily>).ToList().FindIndex(f => (f.FamilyNames.FirstOrDefault().Value == element.FontFamily));

                SystemFonts.SelectedIndex = index;
            }

            // The page is found from the glyph map of the font now shown and written into the page
            // box, which GoToPageNumber then reads.
            PageIndicator.Text = FindPageNumber(element.HexCode).ToString();

            GoToPageNumber();

            // After GoToPageNumber the list holds the target page, so the character is searched
            // there by its hex code and selected.
            var currentElement = (lista.ItemsSource as ObservableCollection<CharElement>).FirstOrDefault(i => i.HexCode == element.HexCode);
            lista.SelectedItem = currentElement;
            lista.ScrollIntoView(lista.SelectedItem);

            isSearching = false;
        }

        /// <summary>
        /// Gives the one-based page that holds a hex code, formatted as "0x" plus at least four
        /// upper-case hex digits; 1 is returned if no key matches.
        /// </summary>
        private int FindPageNumber(string hexCode)
        {
            int result = 1;

            IDictionary<int, ushort> characterMap = glyph.CharacterToGlyphMap;
            var count = characterMap.Values.Count;

            for (int i = 0; i < count; i++)
            {
                try
                {
                    var currentHexCode = "0x" + string.Format("{0:X04}", characterMap.Keys.ElementAt(i));

                    if (currentHexCode == hexCode)
                    {
                        // Example: a match at position 250 with 100 per page gives 250 / 100 + 1,
                        // page 3.
                        result = (i / Settings.Default.CharacterPerPage) + 1;
                        break;
                    }
                }
                catch (Exception)
                {
                    break;
                }
            }

            return result;
        }

        private void GoToSearchPage_Click(object sender, RoutedEventArgs e)
        {
            OpenSearchPage();
        }

        /// <summary>
        /// Only one search window exists at a time; it gets the colours and font size in use when
        /// it is created.
        /// </summary>
        private void OpenSearchPage()
        {
            if (SearchWindow == null)
            {
                SearchWindow = new SearchChartagWindow();
                SearchWindow.SettingsBackground = new SolidColorBrush(SelectBackgroundColor.SelectedColor.GetValueOrDefault());
                SearchWindow.SettingsForeground = new SolidColorBrush(SelectForegroundColor.SelectedColor.GetValueOrDefault());
                SearchWindow.SettingsFontSize = Settings.Default.Fontsize;
                SearchWindow.MainWindow = this;
                // With this window as owner, the search window stays above it; the MainWindow link
                // lets it call Search.
                SearchWindow.Owner = this;
                SearchWindow.Show();
            }
        }

        private void SetFavoritesContextMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem currentItem = sender as MenuItem;
            var currentElement = currentItem.DataContext as CharElement;

            // ManageChartag works on the "Favorites" tag of the clicked character; the page is
            // then saved and an open search window reloaded.
            currentElement.ManageChartag("Favorites");

            CharTagsManager.Save(CurrentFamily, currentCharElements);

            if (SearchWindow != null)
            {
                SearchWindow.LoadChartags();
            }
        }

        private void SetFavorites_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            Border currentElement = sender as Border;
            // The favourites entry is found by position: item 5 of the cell's context menu.
            MenuItem currentMenuItem = currentElement.ContextMenu.Items.GetItemAt(5) as MenuItem;
            CharElement currentCharElement = currentElement.DataContext as CharElement;
            // Tags are split on commas and must match "Favorites" exactly, so the check mark shows
            // whether the character is already a favourite.
            currentMenuItem.IsChecked = currentCharElement.Tags.Split(',').Contains("Favorites");
        }
    }
}
