/*
 * Shows terms, privacy and contract texts from TextoLegal in one of three languages. The
 * constructor first runs Tradutor.Aplicar on the window, then CarregarTextosLegais fills the three
 * text boxes by matching the language string.
 */
using System.Windows;

namespace ZplMasterApp
{
    public partial class LegalWindow : Window
    {
        public LegalWindow(string idioma)
        {
            InitializeComponent();
            Tradutor.Aplicar(this, idioma); 
            CarregarTextosLegais(idioma);
        }

        private void CarregarTextosLegais(string idioma)
        {
            // Matching is by substring, checked English first and then Español. Any other value
            // falls to the Portuguese texts. A null idioma throws here.
            if (idioma.Contains("English"))
            {
                txtTermos.Text = TextoLegal.TermosEN;
                txtPrivacidade.Text = TextoLegal.PrivacidadeEN;
                txtContrato.Text = TextoLegal.ContratoEN;
            }
            else if (idioma.Contains("Español"))
            {
                txtTermos.Text = TextoLegal.TermosES;
                txtPrivacidade.Text = TextoLegal.PrivacidadeES;
                txtContrato.Text = TextoLegal.ContratoES;
            }
            else
            {
                txtTermos.Text = TextoLegal.TermosPT;
                txtPrivacidade.Text = TextoLegal.PrivacidadePT;
                txtContrato.Text = TextoLegal.ContratoPT;
            }
        }

        private void BtnFechar_Click(object sender, RoutedEventArgs e) => this.Close();
    }
}
