/*
 * Shows generated code in a dialog drawn in the caller's background and foreground colors. The
 * user can copy it to the clipboard with the Copy button or Ctrl+C, or dismiss it with OK or
 * Escape.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace CharMapMe
{
    public partial class CodeWindow : Window
    {
        public CodeWindow(Color background, Color foreground, string code)
        {
            InitializeComponent();

            Code.Background = new SolidColorBrush(background);
            Code.Foreground = new SolidColorBrush(foreground);

            Code.Text = code;
            Code.Focus();
        }

        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(Code.Text);

            MessageBox.Show("Code copied into the clipboard!", "CharMapMe");
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Control exactly, so Ctrl+Shift+C does not count. The whole text
            // is copied, not just the selection, and the window closes. Marking the key handled in
            // the preview stage keeps the text box from running its own copy.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Control && e.Key == Key.C)
            {
                Clipboard.SetText(Code.Text);
                Close();
                e.Handled = true;
            }

            if (e.Key == Key.Escape)
            {
                Close();
                e.Handled = true;
            }
        }
    }
}
