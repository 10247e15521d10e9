using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using iText.Kernel.Pdf;
using iText.Kernel.Geom;

namespace ZplMasterApp.Services
{
    /// <summary>
    /// Cuts selections out of every page of a PDF: one page per selection per source page, in
    /// source order.
    /// </summary>
    public class RecortadorPdf
    {
        // Selections are in PDF points from the top-left corner of the page. The format is width x
        // height in mm ("100x150"); where it names no size, each page takes its selection's size.
        public byte[] Recortar(string caminhoPdf, IReadOnlyList<(double X, double Y, double Largura, double Altura)> selecoes, string? formato)
        {
            var tamanhoSaida = LerTamanho(formato);

            using (var pdfStream = new MemoryStream())
            using (var pdfDoc = new PdfDocument(new PdfWriter(pdfStream)))
            using (var origin = new PdfDocument(new PdfReader(new MemoryStream(File.ReadAllBytes(caminhoPdf)))))
            {
                for (int i = 1; i <= origin.GetNumberOfPages(); i++)
                {
                    var sourcePage = origin.GetPage(i);
                    float alturaOrigem = sourcePage.GetPageSize().GetHeight();
                    var formXObject = sourcePage.CopyAsFormXObject(pdfDoc);

                    foreach (var selecao in selecoes)
                    {
                        var (largura, altura) = tamanhoSaida ?? (selecao.Largura, selecao.Altura);
                        // Scaled to fit the page with its proportions kept, and centred on it.
                        double escala = Math.Min(largura / selecao.Largura, altura / selecao.Altura);
                        double x = (largura - selecao.Largura * escala) / 2;
                        double y = (altura - selecao.Altura * escala) / 2;

                        var page = pdfDoc.AddNewPage(new PageSize((float)largura, (float)altura));
                        var canvas = new iText.Kernel.Pdf.Canvas.PdfCanvas(page);
                        // Nothing outside the selection shows.
                        canvas.Rectangle(x, y, selecao.Largura * escala, selecao.Altura * escala).Clip().EndPath();
                        // The selection's bottom-left corner on the source page lands on (x, y).
                        double baseSelecao = alturaOrigem - selecao.Y - selecao.Altura;
                        canvas.AddXObjectWithTransformationMatrix(formXObject, (float)escala, 0, 0, (float)escala,
                            (float)(x - selecao.X * escala), (float)(y - baseSelecao * escala));
                    }
                }

                pdfDoc.Close();
                return pdfStream.ToArray();
            }
        }

        // "100x150" gives 100 × 150 mm in points; any other text gives null.
        private static (double, double)? LerTamanho(string? formato)
        {
            string[] partes = (formato ?? "").Split('x');
            if (partes.Length == 2
                && double.TryParse(partes[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double larguraMm)
                && double.TryParse(partes[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double alturaMm))
            {
                return (larguraMm / 25.4 * 72, alturaMm / 25.4 * 72);
            }
            return null;
        }
    }
}
