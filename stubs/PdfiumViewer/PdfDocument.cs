// Stand-in for PdfiumViewer (not served by NuGet here): the members this project calls. Pages are
// rendered by PDFtoImage, which runs PDFium as PdfiumViewer does, and handed back as
// System.Drawing images, so it runs on Windows only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using PDFtoImage;
using SkiaSharp;

namespace PdfiumViewer
{
    public class PdfDocument : IDisposable
    {
        private readonly byte[] _pdf;

        // Page sizes in PDF points.
        public IList<SizeF> PageSizes { get; }

        public int PageCount => PageSizes.Count;

        private PdfDocument(byte[] pdf)
        {
            _pdf = pdf;
            PageSizes = Conversion.GetPageSizes(pdf);
        }

        public static PdfDocument Load(string path) => new PdfDocument(File.ReadAllBytes(path));

        public static PdfDocument Load(Stream stream)
        {
            var copia = new MemoryStream();
            stream.CopyTo(copia);
            return new PdfDocument(copia.ToArray());
        }

        // page is 0-based; forPrinting changes nothing here.
        public Image Render(int page, float dpiX, float dpiY, bool forPrinting)
        {
            var tamanho = PageSizes[page];
            var opcoes = new RenderOptions(Width: (int)Math.Round(tamanho.Width / 72 * dpiX), Height: (int)Math.Round(tamanho.Height / 72 * dpiY), WithAspectRatio: false);
            using var bitmap = Conversion.ToImage(_pdf, page, options: opcoes);
            using var png = bitmap.Encode(SKEncodedImageFormat.Png, 100);
            // The stream stays open: a System.Drawing image reads from it for as long as it lives.
            return Image.FromStream(new MemoryStream(png.ToArray()));
        }

        // Prints every page at its own size, one page of paper each.
        public PrintDocument CreatePrintDocument()
        {
            var impressao = new PrintDocument();
            int pagina = 0;
            impressao.BeginPrint += (s, e) => pagina = 0;
            impressao.PrintPage += (s, e) =>
            {
                var tamanho = PageSizes[pagina];
                using (var imagem = Render(pagina, 300, 300, true))
                {
                    // The printer's units are hundredths of an inch.
                    e.Graphics!.DrawImage(imagem, 0, 0, tamanho.Width / 72 * 100, tamanho.Height / 72 * 100);
                }
                e.HasMorePages = ++pagina < PageCount;
            };
            return impressao;
        }

        public void Dispose() { }
    }
}
