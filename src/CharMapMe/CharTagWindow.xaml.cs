/*
 * Dialog for editing one character's comma-separated tags. The text box starts with the element's
 * tags, and the tags already known in the global store are listed for picking. OK or Remove writes
 * back into the CharElement and closes with DialogResult true, so the caller can tell the dialog
 * was confirmed.
 */
using CharMapMe.Common;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace CharMapMe
{
    public partial class CharTagWindow : Window
    {
        /// <summary>
        /// Reads and writes HiddenBorder's Background rather than a field of its own;
        /// SettingsForeground does the same with Foreground.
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

        public CharElement CharElement { get; private set; }

        public CharTagWindow(int currentPage, CharElement charElement)
        {
            InitializeComponent();

            ChartagsList.ItemsSource = CharTagsManager.GetDistinctGlobalChartags();

            CharElement = charElement;
            Tags.Text = charElement.Tags;
            Tags.Focus();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // The text is committed only here; typing in the box alone leaves CharElement
            // unchanged until OK.
            this.CharElement.Tags = Tags.Text;
            this.DialogResult = true;
            this.Close();
        }

        private void RemoveTags_Click(object sender, RoutedEventArgs e)
        {
            this.CharElement.Tags = string.Empty;
            this.DialogResult = true;
            this.Close();
        }

        private void ChartagsList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var selected = ChartagsList.SelectedItem as ChartagGlobalInfo;
            if (selected is null)
            {
                return;
            }
            var tag = selected.Tag;
            // ManageChartag edits the element's tags directly. The box is then reloaded from them,
            // which replaces any unsaved text typed there.
            CharElement.ManageChartag(tag);
            Tags.Text = CharElement.Tags;
        }
    }
}
