/*
 * Shows the help window, applying Tradutor.Aplicar with the chosen language, and closes on its
 * button.
 */
using System.Windows;

namespace ZplMasterApp
{
    public partial class HelpWindow : Window
    {
        public HelpWindow(string idioma)
        {
            InitializeComponent();
            Tradutor.Aplicar(this, idioma); 
        }

        private void BtnFechar_Click(object sender, RoutedEventArgs e) => this.Close();
    }
}
