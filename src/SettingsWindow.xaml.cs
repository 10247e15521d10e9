using System;
using System.IO;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Drawing.Printing;
using ZplMasterApp.Models;

namespace ZplMasterApp
{
    public partial class SettingsWindow : Window
    {
        private string _configPath;
        private AppConfig _config;
        private string _idiomaAtual;
        private int _previousTamanhoIndex;
        private bool _isLoadingTamanho;

        public SettingsWindow(string idioma)
        {
            InitializeComponent();
            this._idiomaAtual = idioma;
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string configFolder = Path.Combine(appData, "ZplMasterApp");
            _configPath = Path.Combine(configFolder, "config.json");

            // 1. Primeiro carrega os dados pra caixinha não ficar em branco
            CarregarConfiguracoes();
            
            // 2. Traduz a interface usando o motor padronizado
            Tradutor.Aplicar(this, _idiomaAtual);
            
            // 3. Traduz também os itens do ComboBox de DPI
            TraduzirItensDPI(_idiomaAtual);
            
            // 4. Lista impressoras
            ListarImpressoras();
        }

        private void TraduzirItensDPI(string idioma)
        {
            cbDpi.Items.Clear();
            // The language is detected by substring, so anything that is neither English nor
            // Español falls through to Portuguese text.
            bool isEn = idioma.Contains("English");
            bool isEs = idioma.Contains("Español");

            string d203 = isEn ? "203 DPI (Thermal Standard)" : (isEs ? "203 DPI (Estándar Térmico)" : "203 DPI (Padrão Térmico)");
            string d300 = isEn ? "300 DPI (High Resolution)" : (isEs ? "300 DPI (Alta Resolución)" : "300 DPI (Alta Resolução)");
            string d600 = isEn ? "600 DPI (Ultra Precision)" : (isEs ? "600 DPI (Ultra Precisión)" : "600 DPI (Ultra Precisão)");

            cbDpi.Items.Add(d203);
            cbDpi.Items.Add(d300);
            cbDpi.Items.Add(d600);

            // Seleciona o DPI baseado no que tá salvo (ex: "203")
            string dpiAlvo = _config.Dpi ?? "203";
            foreach (string item in cbDpi.Items)
            {
                // Matching uses the first three characters of the saved value, so a stored "300
                // DPI (High Resolution)" from another language still selects the 300 entry. A
                // saved value shorter than three characters makes Substring throw.
                if (item.StartsWith(dpiAlvo.Substring(0, 3)))
                {
                    cbDpi.SelectedItem = item;
                    break;
                }
            }
            if (cbDpi.SelectedIndex == -1) cbDpi.SelectedIndex = 0;
        }

        private void ListarImpressoras()
        {
            cbImpressoras.Items.Clear();
            try
            {
                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    cbImpressoras.Items.Add(printer);
                }

                if (_config != null && !string.IsNullOrEmpty(_config.Impressora))
                {
                    // Setting Text on a non-editable ComboBox selects the matching item. If the
                    // saved printer is no longer installed, nothing is selected.
                    cbImpressoras.Text = _config.Impressora;
                }
                else
                {
                    // A new PrinterSettings reports the system default printer.
                    var settings = new PrinterSettings();
                    cbImpressoras.Text = settings.PrinterName;
                }
            }
            catch { }
        }

        private void CarregarConfiguracoes()
        {
            if (File.Exists(_configPath))
            {
                try
                {
                    string jsonContent = File.ReadAllText(_configPath);
                    _config = JsonSerializer.Deserialize<AppConfig>(jsonContent);
                }
                catch { _config = new AppConfig(); }
            }
            // Deserialize returns null for a JSON "null", so defaults are applied here as well.
            if (_config == null) _config = new AppConfig();

            // 1. Idioma
            cbIdiomas.Text = _config.Idioma ?? "Português (Brasil)";

            // 2. Tamanho da etiqueta — com flag para não disparar popup na carga
            _isLoadingTamanho = true;
            CarregarTamanhoEtiquetaDoConfig();
            _isLoadingTamanho = false;
        }

        private void CbTamanhoEtiquetaConfig_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // XAML wiring can fire this handler before the constructor has loaded _config.
            if (_config == null) return;
            // Ignora chamadas automáticas durante a carga inicial com flag dedicada
            if (_isLoadingTamanho) return;

            var item = cbTamanhoEtiquetaConfig.SelectedItem as ComboBoxItem;
            if (item != null && item.Content.ToString().StartsWith("Personalizado"))
            {
                // Guarda o item anterior para reverter a seleção depois do diálogo
                int previous = _previousTamanhoIndex;

                var dialog = new CustomSizeWindow(_config.Idioma, _config.CustomLarguraMm, _config.CustomAlturaMm)
                {
                    Owner = this
                };
                if (dialog.ShowDialog() == true)
                {
                    _config.CustomLarguraMm = dialog.LarguraMm;
                    _config.CustomAlturaMm = dialog.AlturaMm;
                    _config.TamanhoEtiqueta = "Personalizado";
                }
                // Reverte para o último item válido sem chamar o evento de novo
                _isLoadingTamanho = true;
                // Items.Count - 1 is the custom entry, so the bound excludes it and the combo
                // always lands back on a fixed size. The custom dimensions live only in _config,
                // not in the selection.
                cbTamanhoEtiquetaConfig.SelectedIndex = previous >= 0 && previous < cbTamanhoEtiquetaConfig.Items.Count - 1 ? previous : 0;
                _isLoadingTamanho = false;
            }
            else
            {
                _previousTamanhoIndex = cbTamanhoEtiquetaConfig.SelectedIndex;
                // A fixed size chosen by the user replaces a custom one held in _config.
                _config.TamanhoEtiqueta = item?.Content.ToString();
            }
        }

        private void CarregarTamanhoEtiquetaDoConfig()
        {
            string saved = _config.TamanhoEtiqueta ?? "100×150mm";

            if (saved.StartsWith("Personalizado"))
            {
                // Seleciona o último item ("Personalizado..." / "Custom..." / "Personalizada...")
                cbTamanhoEtiquetaConfig.SelectedIndex = cbTamanhoEtiquetaConfig.Items.Count - 1;
            }
            else
            {
                foreach (ComboBoxItem item in cbTamanhoEtiquetaConfig.Items)
                {
                    // Only the first two characters of the saved size are compared, e.g. "10" from
                    // "100×150mm". Two sizes sharing that prefix would select whichever item comes
                    // first, and a one-character saved value makes Substring throw.
                    if (item.Content.ToString().StartsWith(saved.Substring(0, 2)))
                    {
                        cbTamanhoEtiquetaConfig.SelectedItem = item;
                        _previousTamanhoIndex = cbTamanhoEtiquetaConfig.SelectedIndex;
                        return;
                    }
                }
                cbTamanhoEtiquetaConfig.SelectedIndex = 0;
                _previousTamanhoIndex = 0;
            }
        }

        private void BtnSalvar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _config.Idioma = cbIdiomas.Text;
                _config.Impressora = cbImpressoras.Text;

                // 1. Salva o DPI selecionado
                _config.Dpi = cbDpi.Text;

                // 2. Salva o Tamanho da Etiqueta selecionado
                string selectedEtiqueta = cbTamanhoEtiquetaConfig.Text;
                // Once a custom size was confirmed in this session or loaded from the file, the
                // stored "Personalizado" is kept even if the combo shows a fixed size, because the
                // combo is always reverted away from the custom entry.
                // Picking a fixed size afterwards clears it (see SelectionChanged).
                if (_config.TamanhoEtiqueta != "Personalizado")
                {
                    _config.TamanhoEtiqueta = selectedEtiqueta.StartsWith("Personalizado") ? "Personalizado" : selectedEtiqueta;
                }

                // Serializa o JSON de configuração
                string updatedJson = JsonSerializer.Serialize(_config, new JsonSerializerOptions { WriteIndented = true });
                // WriteAllText does not create the folder. If it is missing, the catch below
                // reports the error.
                File.WriteAllText(_configPath, updatedJson);

                // Idioma comes from cbIdiomas.Text, which is empty when no item is selected. It is
                // not null in that case, so Contains does not throw.
                bool isEn = _config.Idioma.Contains("English");
                bool isEs = _config.Idioma.Contains("Español");
                string msgSucesso = isEn ? "Settings saved successfully!" : (isEs ? "¡Preferencias guardadas!" : "Preferências salvas com sucesso!");
                string titSucesso = isEn ? "Success" : (isEs ? "Éxito" : "Sucesso");

                MessageBox.Show(msgSucesso, titSucesso, MessageBoxButton.OK, MessageBoxImage.Information);
                this.DialogResult = true;
                this.Close();
            }
            catch (Exception ex) { MessageBox.Show("Error: " + ex.Message); }
        }

        private void BtnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
