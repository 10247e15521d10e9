namespace ZplMasterApp.Models
{
    /// <summary>
    /// Saved user settings. Dpi and TamanhoEtiqueta are kept as display text, not as numbers.
    /// </summary>
    public class AppConfig
    {
        public string? NomeCliente { get; set; }

        public string? Idioma { get; set; } = "Português (Brasil)";
        public string? Impressora { get; set; } = "";
        public string? Dpi { get; set; } = "203 DPI (Padrão Térmico)";
        public string? TamanhoEtiqueta { get; set; } = "100×150mm";  // Default tamanho
        /// <summary>
        /// Used only when the custom label size is chosen. The defaults are 80 × 25 mm.
        /// </summary>
        public double CustomLarguraMm { get; set; } = 80;  // Custom width in mm
        public double CustomAlturaMm { get; set; } = 25;  // Custom height in mm
        public string? LicenseId { get; set; } = "";  // License key
        public string? CachedHwid { get; set; } = "";  // Cached HWID to speed up startup
    }
}
