/*
 * Tests RecortadorPdf.Recortar on PDFs built with iText. One test checks page counts and sizes for
 * a fixed output format. The others render pages at 72 dpi with PDFtoImage, so one pixel equals
 * one point, and check which part of the source page each cropped page shows.
 */
using iText.IO.Image;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using PDFtoImage;
using SkiaSharp;
using System.IO;
using Xunit;
using ZplMasterApp.Services;
using static ZplMasterApp.Tests.Pdfs;

namespace ZplMasterApp.Tests
{
    public class RecortadorPdfTests
    {
        [Fact]
        public void CadaSelecaoDeCadaPaginaViraUmaPaginaDoTamanhoEscolhido()
        {
            // Two selections on each of two pages give four pages, all 283.5 x 425.2 pt, which is
            // 100 x 150 mm.
            string pdf = Arquivo("origem.pdf", Criar((595, 842), (595, 842)));
            var selecoes = new[] { (10.0, 20.0, 200.0, 300.0), (300.0, 400.0, 250.0, 100.0) };

            var paginas = Paginas(new RecortadorPdf().Recortar(pdf, selecoes, "100x150"));

            Assert.Equal(4, paginas.Count);
            Assert.All(paginas, p =>
            {
                Assert.Equal(283.5f, p.Largura, 0.1f);
                Assert.Equal(425.2f, p.Altura, 0.1f);
            });
        }

        // The source page is black in its top-left quarter only.
        private static string PaginaComCantoPreto()
        {
            using var preto = new SKBitmap(10, 10);
            preto.Erase(SKColors.Black);
            var pdf = new MemoryStream();
            using (var documento = new PdfDocument(new PdfWriter(pdf)))
            {
                var pagina = documento.AddNewPage(new PageSize(200, 400));
                // iText puts the origin at the bottom left, so the rectangle from y 200 to 400 and
                // x 0 to 100 is the top-left quarter of the 200 x 400 page.
                new iText.Kernel.Pdf.Canvas.PdfCanvas(pagina).AddImageFittedIntoRectangle(
                    ImageDataFactory.Create(preto.Encode(SKEncodedImageFormat.Png, 100).ToArray()), new Rectangle(0, 200, 100, 200), true);
                documento.Close();
            }
            return Arquivo("origem.pdf", pdf.ToArray());
        }

        [Fact]
        public void SemTamanhoCadaPaginaTemOTamanhoDaSelecaoEMostraSoEla()
        {
            string pdf = PaginaComCantoPreto();
            // Top-left origin: the black quarter, then a strip crossing from black into white.
            var selecoes = new[] { (0.0, 0.0, 100.0, 200.0), (50.0, 150.0, 100.0, 40.0) };

            // "Tamanho personalizado" is the Portuguese text of Tradutor's TamanhoPersonalizado
            // entry; here it gives each page the size of its selection. The second strip spans x
            // 50 to 150, so its pixel 20 lies at source x 70, in the black, and its pixel 80 at x
            // 130, in the white.
            byte[] recortado = new RecortadorPdf().Recortar(pdf, selecoes, "Tamanho personalizado");

            Assert.Equal(new[] { (100f, 200f), (100f, 40f) }, Paginas(recortado));
            using var primeira = Conversion.ToImage(recortado, 0, options: new RenderOptions(Dpi: 72));
            using var segunda = Conversion.ToImage(recortado, 1, options: new RenderOptions(Dpi: 72));
            Assert.Equal(SKColors.Black, primeira.GetPixel(90, 190));
            Assert.Equal(SKColors.Black, segunda.GetPixel(20, 20));
            Assert.Equal(SKColors.White, segunda.GetPixel(80, 20));
        }

        [Fact]
        public void SelecaoEncaixadaMantemAProporcaoEEscondeORestoDaPagina()
        {
            string pdf = PaginaComCantoPreto();
            // A 100 x 100 pt black square on a 100 x 150 mm page: scaled to the width, centred
            // on the height, with white above and below it.
            byte[] recortado = new RecortadorPdf().Recortar(pdf, new[] { (0.0, 0.0, 100.0, 100.0) }, "100x150");

            // The square is scaled to 283.5 pt and sits (425.2 - 283.5) / 2, about 71 pt, below
            // the top, so it covers rows 71 to 354; rows 60 and 365 fall outside it.
            using var pagina = Conversion.ToImage(recortado, 0, options: new RenderOptions(Dpi: 72));
            Assert.Equal(SKColors.Black, pagina.GetPixel(141, 212));
            Assert.Equal(SKColors.Black, pagina.GetPixel(5, 80));
            Assert.Equal(SKColors.White, pagina.GetPixel(141, 60));
            Assert.Equal(SKColors.White, pagina.GetPixel(141, 365));
        }
    }
}
