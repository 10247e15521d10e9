/*
 * Swaps the title and the named elements' texts of a window for the Portuguese, English or Spanish
 * version kept in one table. Aplicar takes the window's runtime class name and sets the title from
 * the entry with exactly that name. It then goes through every entry prefixed with that name and a
 * dot, and writes the text into the element found under the rest of the key. ObterTexto returns
 * single texts for code that builds its own strings. Both pick the column through Indice, so a
 * missing or unknown language reads as Portuguese.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ZplMasterApp
{
    /// <summary>
    /// Puts the windows' texts in the chosen language: Portuguese (the XAML's), English or Spanish.
    /// </summary>
    public static class Tradutor
    {
        // Keyed by "Window.element" ("Window" alone is its title), or by a plain key for ObterTexto.
        // Each entry holds the Portuguese, English and Spanish texts, in that order.
        private static readonly Dictionary<string, string[]> Textos = new Dictionary<string, string[]>
        {
            ["Selecoes"] = new[] { "Seleções", "Selections", "Selecciones" },
            ["TamanhoPersonalizado"] = new[] { "Tamanho personalizado", "Custom size", "Tamaño personalizado" },

            ["MainWindow.btnAbrir"] = new[] { "Abrir arquivo", "Open file", "Abrir archivo" },
            ["MainWindow.btnSalvar"] = new[] { "Salvar PDF", "Save PDF", "Guardar PDF" },
            ["MainWindow.btnImprimir"] = new[] { "Imprimir", "Print", "Imprimir" },
            ["MainWindow.btnRecortar"] = new[] { "Recortar PDF", "Crop PDF", "Recortar PDF" },
            ["MainWindow.chkMesclar"] = new[] { "Mesclar declaração", "Merge declaration", "Combinar declaración" },
            ["MainWindow.btnConfiguracoes"] = new[] { "Configurações", "Settings", "Configuración" },
            ["MainWindow.btnAjuda"] = new[] { "Ajuda", "Help", "Ayuda" },
            ["MainWindow.btnSobre"] = new[] { "Sobre", "About", "Acerca de" },
            ["MainWindow.btnLegal"] = new[] { "Informações Legais", "Legal Information", "Información Legal" },
            ["MainWindow.btnLicenca"] = new[] { "Licença", "License", "Licencia" },

            ["AboutWindow"] = new[] { "Sobre", "About", "Acerca de" },
            ["AboutWindow.txtTituloSuporte"] = new[] { "Suporte", "Support", "Soporte" },
            ["AboutWindow.runSite"] = new[] { "Site: ", "Website: ", "Sitio web: " },
            ["AboutWindow.runWhats"] = new[] { "WhatsApp: ", "WhatsApp: ", "WhatsApp: " },
            ["AboutWindow.runContato"] = new[] { "Contato: ", "Contact: ", "Contacto: " },
            ["AboutWindow.txtDireitos"] = new[] { "Todos os direitos reservados.", "All rights reserved.", "Todos los derechos reservados." },
            ["AboutWindow.btnFechar"] = new[] { "Fechar", "Close", "Cerrar" },

            ["HelpWindow"] = new[] { "Manual", "Manual", "Manual" },
            ["HelpWindow.txtTituloManual"] = new[] { "Manual do Usuário", "User Manual", "Manual del Usuario" },
            ["HelpWindow.txtHeader1"] = new[] { "1. Abrir arquivos", "1. Open files", "1. Abrir archivos" },
            ["HelpWindow.txtCorpo1"] = new[] { "Abra um arquivo de etiquetas para visualizar o conteúdo.", "Open a label file to view its content.", "Abra un archivo de etiquetas para ver su contenido." },
            ["HelpWindow.txtHeader2"] = new[] { "2. Visualizar", "2. View", "2. Visualizar" },
            ["HelpWindow.txtCorpo2"] = new[] { "As etiquetas são exibidas na área de visualização.", "The labels are shown in the preview area.", "Las etiquetas se muestran en el área de vista previa." },
            ["HelpWindow.txtHeader3"] = new[] { "3. Exportar", "3. Export", "3. Exportar" },
            ["HelpWindow.txtCorpo3"] = new[] { "Exporte as etiquetas para o formato desejado.", "Export the labels to the desired format.", "Exporte las etiquetas al formato deseado." },
            ["HelpWindow.txtHeader4"] = new[] { "4. Imprimir", "4. Print", "4. Imprimir" },
            ["HelpWindow.txtCorpo4"] = new[] { "Envie as etiquetas para a impressora selecionada.", "Send the labels to the selected printer.", "Envíe las etiquetas a la impresora seleccionada." },
            ["HelpWindow.btnFechar"] = new[] { "Fechar", "Close", "Cerrar" },

            ["LegalWindow"] = new[] { "Informações Legais", "Legal Information", "Información Legal" },
            ["LegalWindow.txtTituloLegal"] = new[] { "Informações Legais", "Legal Information", "Información Legal" },
            ["LegalWindow.txtSubTituloLegal"] = new[] { "Termos, privacidade e contrato de licença", "Terms, privacy and license agreement", "Términos, privacidad y contrato de licencia" },
            ["LegalWindow.tabTermos"] = new[] { "Termos de Uso", "Terms of Use", "Términos de Uso" },
            ["LegalWindow.tabPrivacidade"] = new[] { "Privacidade", "Privacy", "Privacidad" },
            ["LegalWindow.tabContrato"] = new[] { "Contrato", "Agreement", "Contrato" },
            ["LegalWindow.btnFechar"] = new[] { "Fechar", "Close", "Cerrar" },

            ["LicenseWindow.txtTituloAtivacao"] = new[] { "Ativação do Produto", "Product Activation", "Activación del Producto" },
            ["LicenseWindow.lblIdioma"] = new[] { "Idioma:", "Language:", "Idioma:" },
            ["LicenseWindow.lblIDLabel"] = new[] { "ID do Computador:", "Computer ID:", "ID del Equipo:" },
            ["LicenseWindow.lblChaveLabel"] = new[] { "E-mail da compra:", "Purchase email:", "Correo de la compra:" },
            ["LicenseWindow.btnAtivar"] = new[] { "Ativar", "Activate", "Activar" },
            ["LicenseWindow.btnComprar"] = new[] { "Comprar Licença", "Buy License", "Comprar Licencia" },
            ["LicenseWindow.btnAjudaID"] = new[] { "Ajuda", "Help", "Ayuda" },

            ["LicenseStatusWindow"] = new[] { "Licença", "License", "Licencia" },
            ["LicenseStatusWindow.lblTituloLicenca"] = new[] { "Status da Licença", "License Status", "Estado de la Licencia" },
            ["LicenseStatusWindow.lblIdLicenca"] = new[] { "Conta vinculada:", "Linked account:", "Cuenta vinculada:" },
            ["LicenseStatusWindow.btnRenovar"] = new[] { "Adquirir Licença", "Get License", "Adquirir Licencia" },
            ["LicenseStatusWindow.btnFecharLicenca"] = new[] { "Fechar", "Close", "Cerrar" },

            ["SettingsWindow"] = new[] { "Configurações", "Settings", "Configuración" },
            ["SettingsWindow.txtTitulo"] = new[] { "Configurações", "Settings", "Configuración" },
            ["SettingsWindow.lblIdioma"] = new[] { "Idioma", "Language", "Idioma" },
            ["SettingsWindow.lblImpressora"] = new[] { "Impressora", "Printer", "Impresora" },
            ["SettingsWindow.lblTamanhoEtiqueta"] = new[] { "Tamanho da etiqueta", "Label size", "Tamaño de la etiqueta" },
            ["SettingsWindow.btnSalvar"] = new[] { "Salvar", "Save", "Guardar" },
            ["SettingsWindow.btnCancelar"] = new[] { "Cancelar", "Cancel", "Cancelar" },

            ["CustomSizeWindow"] = new[] { "Tamanho personalizado", "Custom size", "Tamaño personalizado" },
            ["CustomSizeWindow.txtTitulo"] = new[] { "Tamanho personalizado (mm)", "Custom size (mm)", "Tamaño personalizado (mm)" },
            ["CustomSizeWindow.lblLargura"] = new[] { "Largura:", "Width:", "Ancho:" },
            ["CustomSizeWindow.lblAltura"] = new[] { "Altura:", "Height:", "Alto:" },
            ["CustomSizeWindow.btnCancelar"] = new[] { "Cancelar", "Cancel", "Cancelar" },

            ["CropWindow"] = new[] { "Recortar PDF", "Crop PDF", "Recortar PDF" },
            ["CropWindow.btnMoveMode"] = new[] { "Mover", "Move", "Mover" },
            ["CropWindow.btnCropMode"] = new[] { "Recortar", "Crop", "Recortar" },
            ["CropWindow.btnUndo"] = new[] { "Desfazer", "Undo", "Deshacer" },
            ["CropWindow.btnClear"] = new[] { "Limpar", "Clear", "Limpiar" },
            ["CropWindow.lblContagem"] = new[] { "Seleções: 0/4", "Selections: 0/4", "Selecciones: 0/4" },
            ["CropWindow.lblAtalhoZoom"] = new[] { "Ctrl + Roda do mouse para zoom", "Ctrl + Mouse wheel to zoom", "Ctrl + Rueda del ratón para zoom" },
            ["CropWindow.lblLabelSaida"] = new[] { "Tamanho de saída:", "Output size:", "Tamaño de salida:" },
            ["CropWindow.btnCancelar"] = new[] { "Cancelar", "Cancel", "Cancelar" },
            ["CropWindow.btnConfirmar"] = new[] { "Confirmar", "Confirm", "Confirmar" },
        };

        // Told as the rest of the code tells it: "English", "Español", else Portuguese (null too).
        private static int Indice(string? idioma) =>
            idioma == null ? 0 : idioma.Contains("English") ? 1 : idioma.Contains("Español") ? 2 : 0;

        /// <summary>
        /// Unlike Aplicar, which skips keys it cannot use, this indexer throws KeyNotFoundException
        /// for an unknown key. The bare keys such as "TamanhoPersonalizado" serve only this method.
        /// Example: ObterTexto("Selecoes", "English") takes column 1 and returns "Selections".
        /// </summary>
        public static string ObterTexto(string chave, string? idioma) => Textos[chave][Indice(idioma)];

        /// <summary>
        /// Can be called again on the same window to switch language, since every matching element
        /// is overwritten each time; entries of other windows are never touched.
        /// </summary>
        public static void Aplicar(Window janela, string? idioma)
        {
            // Computed once per call; its value is 0, 1 or 2, which is always in range for the
            // three-element arrays.
            int indice = Indice(idioma);
            // GetType gives the runtime class, so a window is matched by its own class name, for
            // example "CropWindow".
            string nomeJanela = janela.GetType().Name;
            // Only windows with a bare-name entry get a new title; MainWindow and LicenseWindow
            // have none in the table and keep their existing title.
            if (Textos.TryGetValue(nomeJanela, out var titulo)) janela.Title = titulo[indice];

            // The trailing dot stops a window whose name is the start of another window's name
            // from picking up that window's keys.
            foreach (var (chave, textos) in Textos.Where(t => t.Key.StartsWith(nomeJanela + ".")))
            {
                string texto = textos[indice];
                // Removing the window name and the dot leaves the element name, so
                // "CropWindow.btnUndo" becomes "btnUndo". FindName returns null when no element
                // has that name, and null matches no case, so that entry is skipped without an
                // error. Elements of any other type are skipped the same way.
                switch (janela.FindName(chave.Substring(nomeJanela.Length + 1)))
                {
                    // A Run changes only its own text, not the other inlines of the TextBlock it
                    // sits in, so a prefix such as "Site: " can be translated on its own.
                    case TextBlock bloco: bloco.Text = texto; break;
                    case Run run: run.Text = texto; break;
                    // Must come before the ContentControl case, because HeaderedContentControl
                    // derives from it. Here only the Header is replaced and the Content is kept.
                    case HeaderedContentControl aba: aba.Header = texto; break;
                    // Buttons, labels, check boxes and other content controls land here, and
                    // whatever content they held is replaced by the plain string.
                    case ContentControl controle: controle.Content = texto; break;
                }
            }
        }
    }
}
