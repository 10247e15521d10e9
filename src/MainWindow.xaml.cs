/*
 * Runs the main window: it opens a label file or a PDF to crop, turns it into a PDF through
 * ZplService, ProcessadorComTamanho or RecortadorPdf, and shows every page of the result as an
 * image. The last PDF shown is kept in _pdfAtual, and the save and print buttons write out or
 * print those bytes. Settings come from a JSON file in the user's roaming application data folder.
 * They are read again whenever the settings dialog is accepted, which also re-applies the
 * translated texts through Tradutor. Every dialog opened here is given the current language so it
 * can translate itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using PdfiumViewer;
using ZplMasterApp.Models;
using ZplMasterApp.Services;

namespace ZplMasterApp
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Replaced whole by each successful load; a missing or unreadable config file leaves the
        /// previous value, which on the first load is a default AppConfig.
        /// </summary>
        private AppConfig _config = new AppConfig();
        /// <summary>
        /// Null until MostrarPdf succeeds; MostrarPdf is the only code that sets it, and it enables
        /// the save and print buttons at the same moment, which is what the null-forgiving uses in
        /// their handlers rely on.
        /// </summary>
        private byte[]? _pdfAtual;

        private string Idioma => _config.Idioma ?? "Português (Brasil)";

        public MainWindow()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because Tradutor.Aplicar looks up the named
            // elements that the XAML has just created.
            CarregarConfiguracoes();
        }

        private void CarregarConfiguracoes()
        {
            string configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZplMasterApp", "config.json");
            // Any read or parse error is swallowed so the window still opens, and the texts are
            // then applied with whatever _config already holds.
            try
            {
                if (File.Exists(configPath)) _config = JsonSerializer.Deserialize<AppConfig>(File.ReadAllText(configPath)) ?? new AppConfig();
            }
            catch { }
            Tradutor.Aplicar(this, Idioma);
        }

        private void BtnAbrir_Click(object sender, RoutedEventArgs e)
        {
            var dialogo = new OpenFileDialog { Filter = "Etiquetas (*.zpl;*.txt;*.zip)|*.zpl;*.txt;*.zip" };
            if (dialogo.ShowDialog(this) != true) return;

            // The DPI parse sits inside this try, so any failure here is shown in the error box
            // instead of propagating: a null Dpi setting, or one that doesn't start with digits,
            // leaves an empty string, and int.Parse throws on it.
            try
            {
                // O DPI é o número no início do texto salvo, ex: "300 DPI (Alta Resolução)".
                int dpi = int.Parse(new string((_config.Dpi ?? "").TakeWhile(char.IsDigit).ToArray()));
                byte[]? pdf;
                // Merging takes precedence over the size settings. Otherwise only "Personalizado"
                // selects the custom millimetre size, and every other saved size gives 100 x 150
                // mm.
                if (chkMesclar.IsChecked == true)
                    pdf = new ZplService().ProcessarArquivo(dialogo.FileName, true, dpi);
                else if (_config.TamanhoEtiqueta == "Personalizado")
                    pdf = new ProcessadorComTamanho().Processar(dialogo.FileName, _config.CustomLarguraMm, _config.CustomAlturaMm, dpi);
                else
                    pdf = new ProcessadorComTamanho().Processar(dialogo.FileName, TamanhoEtiqueta.Etiqueta100x150, dpi);

                // Null means nothing printable was found, as with a blank file, a zip holding only
                // PDFs, or labels that draw no page.
                if (pdf == null)
                {
                    MessageBox.Show("Nenhuma etiqueta encontrada no arquivo.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                MostrarPdf(pdf, Path.GetFileName(dialogo.FileName));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao processar o arquivo:\n\n" + ex.Message, "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        // Mostra cada página do PDF na área de visualização e o torna o PDF atual.
        private void MostrarPdf(byte[] pdf, string nome)
        {
            // Exceptions are not caught here but by each caller; _pdfAtual and the buttons change
            // only after every page has rendered.
            painelPaginas.Children.Clear();
            using (var documento = PdfDocument.Load(new MemoryStream(pdf)))
            {
                for (int i = 0; i < documento.PageCount; i++)
                {
                    var png = new MemoryStream();
                    using (var imagem = documento.Render(i, 96, 96, false))
                        imagem.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                    // Save leaves the stream at its end, so it is rewound for the decoder; OnLoad
                    // decodes the whole PNG now rather than on demand.
                    png.Position = 0;
                    var pagina = BitmapFrame.Create(png, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                    painelPaginas.Children.Add(new Image { Source = pagina, Stretch = Stretch.None, Margin = new Thickness(10) });
                }
                lblStatus.Text = $"{nome}: {documento.PageCount} página(s)";
            }
            _pdfAtual = pdf;
            btnSalvar.IsEnabled = btnImprimir.IsEnabled = true;
        }

        private void BtnSalvar_Click(object sender, RoutedEventArgs e)
        {
            var dialogo = new SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", FileName = "etiquetas.pdf" };
            if (dialogo.ShowDialog(this) != true) return;
            try
            {
                File.WriteAllBytes(dialogo.FileName, _pdfAtual!);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao salvar o PDF:\n\n" + ex.Message, "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnImprimir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The PDF is loaded again from the stored bytes rather than taken from the
                // preview, and both the document and the print document are disposed when the
                // handler ends.
                using var documento = PdfDocument.Load(new MemoryStream(_pdfAtual!));
                using var impressao = documento.CreatePrintDocument();
                // Sem impressora salva, fica a padrão do sistema.
                if (!string.IsNullOrEmpty(_config.Impressora)) impressao.PrinterSettings.PrinterName = _config.Impressora;
                impressao.Print();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao imprimir:\n\n" + ex.Message, "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnRecortar_Click(object sender, RoutedEventArgs e)
        {
            var dialogo = new OpenFileDialog { Filter = "PDF (*.pdf)|*.pdf" };
            if (dialogo.ShowDialog(this) != true) return;

            try
            {
                var janela = new CropWindow(dialogo.FileName, Idioma) { Owner = this };
                if (janela.ShowDialog() != true) return;

                // As seleções estão em pixels de 96 DPI da página 1; vezes a escala, em pontos do PDF.
                var selecoes = janela.ListaRecortes
                    .Select(r => (r.X * janela.EscalaX, r.Y * janela.EscalaY, r.Width * janela.EscalaX, r.Height * janela.EscalaY))
                    .ToList();
                // The tuples keep the order X, Y, width, height, and the cropped result replaces
                // the current PDF in the preview.
                MostrarPdf(new RecortadorPdf().Recortar(dialogo.FileName, selecoes, janela.FormatoEscolhido), Path.GetFileName(dialogo.FileName));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao recortar o PDF:\n\n" + ex.Message, "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnConfiguracoes_Click(object sender, RoutedEventArgs e)
        {
            // Only an accepted dialog causes a reload, and the settings are re-read from the file
            // rather than taken from the dialog.
            if (new SettingsWindow(Idioma) { Owner = this }.ShowDialog() == true) CarregarConfiguracoes();
        }

        private void BtnAjuda_Click(object sender, RoutedEventArgs e) => new HelpWindow(Idioma) { Owner = this }.ShowDialog();

        private void BtnSobre_Click(object sender, RoutedEventArgs e) => new AboutWindow(Idioma) { Owner = this }.ShowDialog();

        private void BtnLegal_Click(object sender, RoutedEventArgs e) => new LegalWindow(Idioma) { Owner = this }.ShowDialog();

        private async void BtnLicenca_Click(object sender, RoutedEventArgs e)
        {
            string email = _config.LicenseId ?? "";
            // The saved e-mail, or an empty string when none is saved, is validated while the
            // window stays responsive; the status window opens only after the result arrives.
            bool ativa = await ((App)Application.Current).ValidarSilencioso(email);
            new LicenseStatusWindow(email, ativa, Idioma) { Owner = this }.ShowDialog();
        }
    }
}
