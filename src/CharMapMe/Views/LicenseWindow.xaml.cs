/*
 * Shows the machine id and checks the activation code the user types. A valid code is written to
 * License.ini in the current directory, and the dialog ends with a true result. An invalid code is
 * selected again so the user can retry. The Close button shuts down the whole application.
 */
using System;
using System.IO;
using System.Windows;

namespace CharMapMe
{
    public partial class LicenseWindow : Window
    {
        public LicenseWindow()
        {
            InitializeComponent();

            MachineIdTextBox.Text = LicenseManager.GetLocalHashString();
            ActivationCodeTextBox.Focus();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void GetActivationCodeButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(ActivationCodeTextBox.Text))
                return;

            var valid = LicenseManager.CheckMachineId(ActivationCodeTextBox.Text);

            // This runs after the check, whether or not the code was valid.
            LicenseManager.GenerateLocalLicense(MachineIdTextBox.Text);

            if (valid)
            {
                File.WriteAllText(Environment.CurrentDirectory + "\\License.ini", ActivationCodeTextBox.Text);

                MessageBox.Show("Product successfully activated!", "Confirm!", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                DialogResult = true;
                return;
            }

            ActivationCodeTextBox.Focus();
            ActivationCodeTextBox.SelectAll();

            MessageBox.Show("Activation code is not valid!", "Error!", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
    }
}
