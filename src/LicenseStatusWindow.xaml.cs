/*
 * Shows whether the account's license is active. The constructor translates the window and shows
 * the email in lower case, or "---" when there is none. ConfigurarVisual then sets the status
 * text, colours and renew button from isActive and the language. The renew button is visible only
 * when the license is inactive, and it opens a payment page in the default browser.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;

namespace ZplMasterApp
{
    public partial class LicenseStatusWindow : Window
    {
        public LicenseStatusWindow(string emailUsuario, bool isActive, string idioma)
        {
            InitializeComponent();
            Tradutor.Aplicar(this, idioma);

            // A null or empty email shows "---". ToLower uses the current culture.
            txtPID.Text = !string.IsNullOrEmpty(emailUsuario) ? emailUsuario.ToLower() : "---";

            ConfigurarVisual(isActive, idioma);
        }

        private void ConfigurarVisual(bool isActive, string idioma)
        {
            // The language is chosen by substring. When neither English nor Español matches, the
            // Portuguese strings are used.
            bool isEn = idioma.Contains("English");
            bool isEs = idioma.Contains("Español");

            if (isActive)
            {
                lblStatusGrande.Text = isEn ? "LIFETIME LICENSE" : (isEs ? "LICENCIA VITALICIA" : "LICENÇA VITALÍCIA");
                lblStatusGrande.Foreground = Brushes.DarkGreen;
                lblDias.Text = isEn ? "Linked to your email permanently." : (isEs ? "Vinculado a su correo permanentemente." : "Vinculado ao seu e-mail permanentemente.");
                // A pale green background for active and a pale red one for inactive pair with the
                // dark foreground colours set above.
                brdStatus.Background = new SolidColorBrush(Color.FromRgb(232, 245, 233));
                btnRenovar.Visibility = Visibility.Collapsed;
            }
            else
            {
                lblStatusGrande.Text = isEn ? "ACCESS REVOKED" : (isEs ? "ACCESO REVOCADO" : "ACESSO BLOQUEADO");
                lblStatusGrande.Foreground = Brushes.DarkRed;
                lblDias.Text = isEn ? "This account has no active license." : (isEs ? "Esta cuenta no tiene licencia activa." : "Esta conta não possui licença ativa.");
                brdStatus.Background = new SolidColorBrush(Color.FromRgb(255, 235, 238));
                btnRenovar.Visibility = Visibility.Visible;
            }
        }

        private void BtnRenovar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // UseShellExecute = true lets the shell open the address in the default browser.
                // Without it, .NET Core treats the string as an executable to run, and the call
                // fails.
                Process.Start(new ProcessStartInfo("https://pay.hotmart.com/PRODUCT_ID") { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBox.Show("Não foi possível abrir o navegador: " + ex.Message);
            }
        }

        private void BtnFechar_Click(object sender, RoutedEventArgs e) => this.Close();
    }
}
