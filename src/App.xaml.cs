/*
 * Starts the application by preloading the native PDF library and fixing the working directory,
 * then picks the first window from a saved license. A license id read from a JSON file under the
 * user's application data folder is checked against the remote licenses table and this machine's
 * hardware id. A missing id or a failed check opens the activation dialog, and a passing one opens
 * the main window. Declining activation shuts the application down.
 */
using System;
using System.Linq;
using System.Windows;
using System.IO;

namespace ZplMasterApp
{
    public partial class App : Application
    {
        protected override async void OnStartup(StartupEventArgs e)
        {
            // 1. INJEÇÃO DE DLL (Antes de qualquer coisa para evitar erro de 'Tipo Inicializador')
            try
            {
                // The library is loaded only when it sits beside the executable; any load failure
                // is swallowed and startup continues.
                string dllPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pdfium.dll");
                if (File.Exists(dllPath))
                    System.Runtime.InteropServices.NativeLibrary.Load(dllPath);
            }
            catch { }

            // Relative paths used later resolve against the executable's folder, not the folder
            // the process was launched from.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            base.OnStartup(e);

            // 2. TENTA USAR O CONFIG.JSON LOCAL
            string configPath = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "ZplMasterApp", "config.json");

            string savedEmail = "";

            // Lê a licença se o arquivo existir
            if (File.Exists(configPath))
            {
                try
                {
                    // A malformed file, or a LicenseId that is not a string, throws here and is
                    // swallowed, which leaves savedEmail empty so activation is shown; a JSON null
                    // gives null, which the empty check below also catches.
                    using var json = System.Text.Json.JsonDocument.Parse(File.ReadAllText(configPath));
                    if (json.RootElement.TryGetProperty("LicenseId", out var id))
                    {
                        savedEmail = id.GetString();
                    }
                }
                catch { }
            }

            // 3. LÓGICA DE ABERTURA
            if (string.IsNullOrEmpty(savedEmail))
            {
                AbrirTelaDeAtivacao();
            }
            else
            {
                // Valida no Supabase em segundo plano
                bool licencaValida = await ValidarSilencioso(savedEmail);

                if (licencaValida)
                {
                    AbrirAppPrincipal();
                }
                else
                {
                    AbrirTelaDeAtivacao();
                }
            }
        }

        internal async System.Threading.Tasks.Task<bool> ValidarSilencioso(string email)
        {
            const string SB_URL = "https://YOUR_PROJECT_REF.supabase.co";
            const string SB_KEY = "YOUR_SUPABASE_ANON_KEY";

            try
            {
                var client = new Supabase.Client(SB_URL, SB_KEY, new Supabase.SupabaseOptions { AutoConnectRealtime = false });
                await client.InitializeAsync();

                // The saved id is matched against the email primary key, so only the first
                // returned row is examined.
                var result = await client.From<LicenseModel>()
                    .Where(x => x.EmailUsuario == email)
                    .Get();

                var licenseData = result.Models.FirstOrDefault();

                // Confere licença ativa e vínculo com o hardware desta máquina
                if (licenseData != null && licenseData.IsActive && licenseData.HwidVinculado == ZplMasterApp.Services.HardwareInfo.GetHardwareId())
                {
                    return true;
                }
                return false;
            }
            catch
            {
                // Se a rede estiver instável e der erro de conexão, 
                // assumimos que a última validação era válida (modo offline)
                return true;
            }
        }

        private void AbrirTelaDeAtivacao()
        {
            var license = new LicenseWindow();
            // ShowDialog blocks until the activation window closes; only an explicit true result
            // goes on to the main window, and any other way of closing ends the application.
            if (license.ShowDialog() == true)
            {
                AbrirAppPrincipal();
            }
            else
            {
                this.Shutdown();
            }
        }

        private void AbrirAppPrincipal()
        {
            var main = new MainWindow();
            // Registering the window as MainWindow and switching the shutdown mode makes the
            // process exit when this window closes.
            MainWindow = main;
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            main.Show();
        }
    }
}
