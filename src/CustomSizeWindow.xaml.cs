/*
 * Asks for a size as width and height in millimetres and hands them back through LarguraMm and
 * AlturaMm. Key presses are filtered to digits and separators. OK parses both fields and keeps the
 * dialog open with a warning at the first invalid one. A true DialogResult tells the caller the
 * values are set.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace ZplMasterApp
{
    public partial class CustomSizeWindow : Window
    {
        // Variáveis que vão guardar os números que você digitou para mandar para a tela principal
        public double LarguraMm { get; private set; }
        public double AlturaMm { get; private set; }

        public CustomSizeWindow(string idioma)
        {
            InitializeComponent();
            Tradutor.Aplicar(this, idioma); // Manda o tradutor traduzir os textos dessa janela
        }

        /// <summary>
        /// Chaining to the one-argument constructor loads and translates the window before the
        /// boxes are filled.
        /// </summary>
        public CustomSizeWindow(string idioma, double larguraAtual, double alturaAtual) : this(idioma)
        {
            // Já preenche as caixinhas para o usuário só editar o que quiser
            // "0.#" shows at most one decimal, so 50.25 is shown as 50.3 and read back that way.
            txtLargura.Text = larguraAtual.ToString("0.#"); 
            // ToString follows the current culture, so a comma-decimal culture fills in 12,5,
            // which BtnOk's comma replacement turns back into 12.5.
            txtAltura.Text = alturaAtual.ToString("0.#");   
        }

        // Trava o teclado de digitar letras, só aceita SEMPRE os números (0-9) e vírgula/ponto
        private void Numero_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Permite apenas números, pontos e vírgulas
            e.Handled = !Regex.IsMatch(e.Text, "^[0-9.,]$");
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Tenta converter o texto para número, trocando vírgula por ponto para não dar erro
            // A comma is accepted as a decimal separator by turning it into a dot before parsing
            // invariantly; text with more than one separator fails, and zero or negative values
            // are rejected.
            if (!double.TryParse(txtLargura.Text.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out double larg) || larg <= 0)
            {
                // Width is checked first, so when both fields are bad only the width warning shows
                // and focus goes to that box.
                MessageBox.Show("Informe uma largura válida.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Warning);
                txtLargura.Focus();
                return;
            }

            if (!double.TryParse(txtAltura.Text.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out double alt) || alt <= 0)
            {
                MessageBox.Show("Informe uma altura válida.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Warning);
                txtAltura.Focus();
                return;
            }

            // Values are stored only once both fields are valid, so a cancelled or rejected dialog
            // leaves them unchanged.
            LarguraMm = larg;
            AlturaMm = alt;
            this.DialogResult = true; // Avisa o MainWindow que os dados foram preenchidos
            this.Close();
        }

        private void BtnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false; // Diz que foi cancelado
            this.Close();
        }
    }
}
