/*
 * Activates the app by looking up an email in a remote license table through the Supabase client,
 * binding that license to this machine's hardware ID, and recording the result in config.json
 * under the user's application data folder. The constructor reads the hardware ID and the saved
 * language before the window is shown. The activate handler then queries the license, rejects
 * cancelled licenses or ones bound to another ID, writes the current ID back, saves locally and
 * closes with a true dialog result.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls; // Necessário para o combo box
using Supabase;
using ZplMasterApp.Models;

namespace ZplMasterApp
{
    public partial class LicenseWindow : Window
    {
        /// <summary>
        /// Full hardware ID. The UI shows it masked, but it is stored and compared in full.
        /// </summary>
        private string _fullHWID;
        private const string SB_URL = "https://YOUR_PROJECT_REF.supabase.co";
        private const string SB_KEY = "YOUR_SUPABASE_ANON_KEY";

        public LicenseWindow()
        {
            InitializeComponent();
            _fullHWID = Services.HardwareInfo.GetHardwareId();
            // IDs of 12 or more characters show only their first and last four, so a 16-character
            // ID becomes its first four, then -****-****-, then its last four. Shorter IDs are
            // shown whole.
            if (_fullHWID.Length >= 12)
            {
                lblHWIDMask.Text = _fullHWID.Substring(0, 4) + "-****-****-" + _fullHWID.Substring(_fullHWID.Length - 4);
            }
            else
            {
                lblHWIDMask.Text = _fullHWID;
            }

            // Carrega o idioma salvo para aplicar na janela de ativação
            InicializarIdiomaNaJanela();
        }

        private void InicializarIdiomaNaJanela()
        {
            string configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZplMasterApp", "config.json");
            // Used when the file is missing, unreadable or has an empty Idioma. It must equal a
            // ComboBox item's text for the loop below to select it.
            string idiomaSalvo = "Português (Brasil)";
            
            if (File.Exists(configPath))
            {
                try 
                {
                    var configJson = File.ReadAllText(configPath);
                    var config = JsonSerializer.Deserialize<AppConfig>(configJson);
                    if (config != null && !string.IsNullOrEmpty(config.Idioma)) idiomaSalvo = config.Idioma;
                } catch {}
            }

            // Seleciona o item correto no ComboBox visual
            foreach (ComboBoxItem item in cbIdiomas.Items)
            {
                // Exact text match. If nothing matches, no item is selected, but the texts are
                // still applied with the saved name.
                if (item.Content.ToString() == idiomaSalvo)
                {
                    item.IsSelected = true;
                    break;
                }
            }

            // Aplica os textos da janela
            Tradutor.Aplicar(this, idiomaSalvo);
        }

        // Evento que roda quando o usuário troca o idioma no ComboBox
        private void cbIdiomas_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Trava de segurança: só roda se a janela já estiver pronta
            if (!this.IsLoaded) return; 

            // Selecting an item in the constructor raises this event before the window has loaded.
            // The IsLoaded check leaves that case to the constructor's own Aplicar call.
            if (cbIdiomas.SelectedItem is ComboBoxItem selectedItem)
            {
                string idiomaEscolhido = selectedItem.Content.ToString();
                Tradutor.Aplicar(this, idiomaEscolhido!);
            }
        }

        private async void BtnAtivar_Click(object sender, RoutedEventArgs e)
        {
            // Trimmed and lowercased before the lookup, so EmailUsuario must match that form
            // exactly. The only format check is the presence of @.
            string emailCliente = txtPurchaseID.Text.Trim().ToLower();
            if (string.IsNullOrEmpty(emailCliente) || !emailCliente.Contains("@"))
            {
                MessageBox.Show("Por favor, insira um e-mail válido.");
                return;
            }

            // Pega o idioma selecionado no momento do clique (ou usa o padrão)
            string? idiomaAtual = (cbIdiomas.SelectedItem as ComboBoxItem)?.Content.ToString() ?? "Português";
            // Any language not containing English or Español falls through to Portuguese. Several
            // messages below have no Spanish variant, so Spanish users see Portuguese there.
            bool isEn = idiomaAtual.Contains("English");
            bool isEs = idiomaAtual.Contains("Español");

            // Stays disabled for the whole request. The finally block re-enables it on every path.
            btnAtivar.IsEnabled = false;
            lblStatus.Text = isEn ? "Verifying email..." : (isEs ? "Verificando correo..." : "Verificando e-mail...");

            var options = new Supabase.SupabaseOptions { AutoConnectRealtime = false };
            
            try
            {
                // A new client is built and initialised on each click. Realtime is off because
                // only one query and one update are made.
                var supabase = new Supabase.Client(SB_URL, SB_KEY, options);
                await supabase.InitializeAsync();

                var response = await supabase.From<LicenseModel>().Where(x => x.EmailUsuario == emailCliente).Get();
                // Only the first row is used if several share the email.
                var licenca = response.Models.FirstOrDefault();

                if (licenca == null)
                {
                    lblStatus.Text = isEn ? "Email not found." : "E-mail não encontrado.";
                    MessageBox.Show(this, lblStatus.Text, "Erro", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else if (licenca.IsActive == false)
                {
                    lblStatus.Text = isEn ? "License Canceled." : "Licença Cancelada.";
                    string msg = isEn ? "This account has no active license." : "Este e-mail não possui uma licença ativa.";
                    MessageBox.Show(this, msg, "Status", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // An empty bound ID means no machine has claimed the license yet. A matching
                    // ID lets the same machine activate again.
                    bool jaUsouComputador = !string.IsNullOrEmpty(licenca.HwidVinculado);
                    if (jaUsouComputador && licenca.HwidVinculado != _fullHWID)
                    {
                        lblStatus.Text = isEn ? "Linked to another device." : "Vinculado a outro dispositivo.";
                        string msg = isEn ? "This email is already linked to another computer." : "Este e-mail já está vinculado a outro computador.";
                        MessageBox.Show(this, msg, "Hardware Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        // The remote update is awaited before the local save. If it throws, the
                        // catch runs, and nothing is saved locally and the window stays open.
                        licenca.HwidVinculado = _fullHWID;
                        await supabase.From<LicenseModel>().Update(licenca);

                        SalvarLicencaLocal(emailCliente, licenca.NomeUsuario);

                        string msgSucesso = isEn ? "Activated successfully!" : "Ativado com sucesso!";
                        MessageBox.Show(this, msgSucesso, "Sucesso", MessageBoxButton.OK, MessageBoxImage.Information);

                        // On a window shown with ShowDialog, this also closes it, and the caller
                        // receives true.
                        this.DialogResult = true;
                        this.Close();
                    }
                }
            }
            catch (Exception ex) 
            { 
                // Exceptions from initialisation, the query or the update all end here.
                MessageBox.Show(this, "Erro: " + ex.Message, "Network Error", MessageBoxButton.OK, MessageBoxImage.Error); 
            }
            finally 
            { 
                btnAtivar.IsEnabled = true; 
            }
        }

        private void SalvarLicencaLocal(string email, string nome)
        {
            string appDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZplMasterApp");
            string configPath = Path.Combine(appDataFolder, "config.json");
            try {
                if (!Directory.Exists(appDataFolder)) Directory.CreateDirectory(appDataFolder);
                // The existing config is loaded and updated, so its other settings persist. A null
                // deserialisation result becomes a fresh AppConfig.
                var config = File.Exists(configPath) ? (JsonSerializer.Deserialize<AppConfig>(File.ReadAllText(configPath)) ?? new AppConfig()) : new AppConfig();
                
                config.LicenseId = email;
                config.NomeCliente = nome;
                config.CachedHwid = _fullHWID;
                
                // Salva o idioma escolhido na ativação junto com a licença
                config.Idioma = (cbIdiomas.SelectedItem as ComboBoxItem)?.Content.ToString() ?? "Português (Brasil)";
                
                // Any failure in this method is swallowed by the empty catch, and the caller still
                // shows success.
                File.WriteAllText(configPath, JsonSerializer.Serialize(config, new JsonSerializerOptions { WriteIndented = true }));
            } catch {}
        }

        private void BtnComprar_Click(object sender, RoutedEventArgs e) { 
            // UseShellExecute lets Process.Start open the URL in the default browser on .NET Core
            // and later.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://pay.hotmart.com/K104947010G") { UseShellExecute = true }); 
        }
        private void BtnAjudaID_Click(object sender, RoutedEventArgs e) { 
            // Opens the help contact page the same way.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://support.example/contato") { UseShellExecute = true }); 
        }
    }
}
