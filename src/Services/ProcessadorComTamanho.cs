/*
 * Turns a ZPL file, or the .txt and .zpl entries of a zip archive, into a PDF with one page per
 * drawn label, sized in millimetres by a preset or by explicit width and height. Both Processar
 * overloads load the text through CarregarZpl, convert dpi to dots per millimetre and pass
 * everything to RenderizarParaPdf. That method splits the text at each ^XZ, analyses and draws
 * each label with BinaryKits.Zpl, and puts each image on its own iText page. ZplService follows
 * the same path at a fixed 101.6×152.4 mm and can place PDF pages from a zip ahead of the labels.
 * Null is returned whenever no page was produced.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using BinaryKits.Zpl.Label;
using BinaryKits.Zpl.Viewer;
using BinaryKits.Zpl.Viewer.Models;
using BinaryKits.Zpl.Viewer.ElementDrawers;
using iText.Kernel.Pdf;
using iText.Kernel.Geom;
using iText.IO.Image;

namespace ZplMasterApp.Services
{
    /// <summary>
    /// Preset sizes that ObterDimensoes maps to millimetres; EtiquetaPersonalizada has no case
    /// there.
    /// </summary>
    public enum TamanhoEtiqueta
    {
        Etiqueta40x25,
        Etiqueta80x100, // 80×100mm
        Etiqueta100x150, // 100×150mm
        EtiquetaPersonalizada // Custom measurements
    }

    public class ProcessadorComTamanho
    {
        // Main entry point with size support
        public byte[]? Processar(string caminhoArquivo, TamanhoEtiqueta tamanho, int dpi = 203)
        {
            // Null here means no non-whitespace ZPL was found, so no PDF is started at all.
            string? zplCompleto = CarregarZpl(caminhoArquivo);
            if (zplCompleto == null) return null;

            var (larguraMm, alturaMm) = ObterDimensoes(tamanho);
            // Dots per millimetre: 203 dpi gives about 7.99, which Draw later receives rounded to
            // 8; 300 dpi gives about 11.81, rounded to 12.
            double dpmm = dpi / 25.4;

            return RenderizarParaPdf(zplCompleto, larguraMm, alturaMm, dpmm, dpi);
        }

        // Overload for custom measurements
        public byte[]? Processar(string caminhoArquivo, double larguraMm, double alturaMm, int dpi = 203)
        {
            // Custom sizes bypass ObterDimensoes and reach the drawer unchanged, with no range
            // check.
            string? zplCompleto = CarregarZpl(caminhoArquivo);
            if (zplCompleto == null) return null;

            double dpmm = dpi / 25.4;

            return RenderizarParaPdf(zplCompleto, larguraMm, alturaMm, dpmm, dpi);
        }

        // Loads ZPL content from a file or a zip archive
        private static string? CarregarZpl(string caminhoArquivo)
        {
            string zplCompleto = "";

            if (caminhoArquivo.ToLower().EndsWith(".zip"))
            {
                using (var archive = ZipFile.OpenRead(caminhoArquivo))
                {
                    // Sorting by FullName fixes label order by entry path, and the appended
                    // newline keeps one entry's last command apart from the next entry's first.
                    foreach (var entry in archive.Entries.OrderBy(e => e.FullName))
                    {
                        // The extension test is case-insensitive; entries of any other type are
                        // ignored.
                        if (entry.FullName.ToLower().EndsWith(".txt") || entry.FullName.ToLower().EndsWith(".zpl"))
                        {
                            using (var reader = new StreamReader(entry.Open()))
                            {
                                zplCompleto += reader.ReadToEnd() + "\n";
                            }
                        }
                    }
                }
            }
            else
            {
                zplCompleto = File.ReadAllText(caminhoArquivo);
            }

            // A zip with no matching entries leaves the string empty, so it also returns null.
            if (string.IsNullOrWhiteSpace(zplCompleto)) return null;

            return zplCompleto;
        }

        // Helper to map size enum to dimensions
        private static (double largura, double altura) ObterDimensoes(TamanhoEtiqueta tamanho)
        {
            switch (tamanho)
            {
                case TamanhoEtiqueta.Etiqueta40x25:
                    return (80.0, 25.0);
                case TamanhoEtiqueta.Etiqueta80x100:
                    return (80.0, 100.0);
                case TamanhoEtiqueta.Etiqueta100x150:
                    return (100.0, 150.0);
                // EtiquetaPersonalizada and any unnamed enum value fall through to 100×150 mm.
                default:
                    return (100.0, 150.0);
            }
        }

        // Rendering logic
        private static byte[]? RenderizarParaPdf(string zpl, double larguraMm, double alturaMm, double dpmm, int dpi)
        {
            using (MemoryStream pdfStream = new MemoryStream())
            {
                using (var pdfDoc = new PdfDocument(new PdfWriter(pdfStream)))
                {
                    bool paginaAdicionada = false;
                    // Example: "^XA^FOa^XZ^XA^FOb^XZ\n" splits into "^XA^FOa", "^XA^FOb" and "\n";
                    // each piece gets ^XZ back, and the last one is then skipped for lacking ^XA.
                    string[] etiquetas = zpl.Replace("^XA,", "^XA").Replace("^XZ,", "^XZ").Split(new[] { "^XZ" }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string etq in etiquetas)
                    {
                        string etqCompleta = etq.Trim() + "^XZ";
                        if (!etqCompleta.Contains("^XA")) continue;

                        // A new storage, analyzer and drawer per piece means nothing stored by one
                        // label is seen by the next.
                        var customProvider = new PrinterStorage();
                        var drawerOptions = new DrawerOptions();
                        var zplAnalyzer = new ZplAnalyzer(customProvider);
                        var zplElementDrawer = new ZplElementDrawer(customProvider, drawerOptions);

                        var labels = zplAnalyzer.Analyze(etqCompleta);

                        foreach (var label in labels.LabelInfos)
                        {
                            if (label.ZplElements == null || label.ZplElements.Length == 0) continue;
                            // Any label whose text contains ^IDR: gets no page, whatever else it
                            // draws.
                            if (etqCompleta.Contains("^IDR:")) continue;

                            // Width and height stay in millimetres; only the density is rounded to
                            // a whole number.
                            byte[] imgBytes = zplElementDrawer.Draw(label.ZplElements, larguraMm, alturaMm, (int)Math.Round(dpmm));

                            // Images of 1000 bytes or less are treated as blank and get no page.
                            if (imgBytes != null && imgBytes.Length > 1000)
                            {
                                var imageData = ImageDataFactory.Create(imgBytes);

                                // Convert pixel dimensions back to points (1 pt = dpi/72 px)
                                float pageWidthPt = imageData.GetWidth() / (float)dpi * 72f;
                                // An 800-pixel-wide image at 203 dpi becomes 800 / 203 × 72 ≈
                                // 283.7 pt.
                                float pageHeightPt = imageData.GetHeight() / (float)dpi * 72f;

                                var pdfPage = new PageSize(pageWidthPt, pageHeightPt);
                                var page = pdfDoc.AddNewPage(pdfPage);
                                var canvas = new iText.Kernel.Pdf.Canvas.PdfCanvas(page);

                                // Fit into the page (margin in points)
                                float marginPt = 0f;
                                var rect = new Rectangle(marginPt, marginPt, pdfPage.GetWidth() - marginPt * 2, pdfPage.GetHeight() - marginPt * 2);
                                // The page was sized from this image, so it fills the page edge to
                                // edge with its aspect ratio kept.
                                canvas.AddImageFittedIntoRectangle(imageData, rect, true);

                                paginaAdicionada = true;
                            }
                        }
                    }

                    // iText cannot close a document with no pages, so the empty one gets a blank
                    // page before it is dropped.
                    if (!paginaAdicionada)
                    {
                        pdfDoc.AddNewPage(new PageSize(1, 1));
                        return null;
                    }

                    // Closing writes the rest of the PDF into pdfStream, so ToArray must follow
                    // it.
                    pdfDoc.Close();
                    var result = pdfStream.ToArray();
                    GC.Collect();
                    return result;
                }
            }
        }
    }
}
