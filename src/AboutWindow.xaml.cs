/*
 * Shows the translated About dialog, closes it from its button and opens any clicked hyperlink in
 * the system's default handler.
 */
using System.Windows;
using System.Windows.Navigation;

namespace ZplMasterApp
{
    public partial class AboutWindow : Window
    {
        public AboutWindow(string idioma)
        {
            InitializeComponent();
            Tradutor.Aplicar(this, idioma); // Chama o tradutor ao abrir a janela
        }

        private void BtnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Shell execution hands the link's address to whatever the system opens links with;
            // marking the event handled ends its routing there.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }
    }
}
