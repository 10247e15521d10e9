/*
 * Tests the label-to-PDF path from end to end. Each test writes a ZPL, text or zip file to a temp
 * folder with Pdfs, runs ProcessadorComTamanho or ZplService on it, and checks the page count and
 * page sizes of the PDF that comes back. Sizes are compared in millimetres with a 2% tolerance,
 * and a null result stands for "no labels found". The last test checks that the hardware
 * identifier is stable and well formed.
 */
using System.Text;
using Xunit;
using ZplMasterApp.Services;
using static ZplMasterApp.Tests.Pdfs;

namespace ZplMasterApp.Tests
{
    public class EtiquetasTests
    {
        // Within 2%: the drawing rounds the dots per mm, e.g. 300 dpi to 12.
        private static void TamanhoMm(float larguraMm, float alturaMm, (float Largura, float Altura) pagina)
        {
            // For a 4 x 6 inch label, 101.6 mm must fall between about 99.6 and 103.6 mm.
            Assert.InRange(Mm(pagina.Largura), larguraMm * 0.98f, larguraMm * 1.02f);
            Assert.InRange(Mm(pagina.Altura), alturaMm * 0.98f, alturaMm * 1.02f);
        }

        [Fact]
        public void DuasEtiquetasDaoDuasPaginasDe100x150mm()
        {
            string arquivo = Texto("etiquetas.zpl", Etiqueta + "\n" + Etiqueta);

            var paginas = Paginas(new ProcessadorComTamanho().Processar(arquivo, TamanhoEtiqueta.Etiqueta100x150, 203));

            Assert.Equal(2, paginas.Count);
            Assert.All(paginas, p => TamanhoMm(100, 150, p));
        }

        [Fact]
        public void TamanhoPersonalizadoDaPaginasDesseTamanho()
        {
            string arquivo = Texto("etiqueta.txt", Etiqueta);

            var paginas = Paginas(new ProcessadorComTamanho().Processar(arquivo, 80, 60, 300));

            TamanhoMm(80, 60, Assert.Single(paginas));
        }

        [Fact]
        public void ZipDaUmaPaginaPorEtiquetaDosZplETxtSemOsPdfs()
        {
            // Only the .zpl and .txt entries count: two labels from a.zpl and one from b.txt give
            // three pages. The PDF adds nothing, and neither does the .md entry, although it holds
            // a label.
            string zip = Zip(
                ("a.zpl", Encoding.UTF8.GetBytes(Etiqueta + Etiqueta)),
                ("b.txt", Encoding.UTF8.GetBytes(Etiqueta)),
                ("declaracao.pdf", Criar((595, 842))),
                ("leiame.md", Encoding.UTF8.GetBytes(Etiqueta)));

            var paginas = Paginas(new ProcessadorComTamanho().Processar(zip, TamanhoEtiqueta.Etiqueta100x150, 203));

            Assert.Equal(3, paginas.Count);
            Assert.All(paginas, p => TamanhoMm(100, 150, p));
        }

        [Fact]
        public void SemEtiquetaNaoHaPdf()
        {
            // A whitespace-only file and a zip holding just a PDF both give null, with either size
            // overload.
            Assert.Null(new ProcessadorComTamanho().Processar(Texto("vazio.zpl", "  \n "), TamanhoEtiqueta.Etiqueta100x150, 203));
            Assert.Null(new ProcessadorComTamanho().Processar(Zip(("declaracao.pdf", Criar((595, 842)))), 80, 60, 203));

            // Labels that draw no page leave the document empty, and it is dropped without an error.
            string soIdr = Texto("idr.zpl", "^XA^IDR:LOGO.GRF^FS^FO50,50^A0N,50,50^FDApagar^FS^XZ");
            Assert.Null(new ProcessadorComTamanho().Processar(soIdr, TamanhoEtiqueta.Etiqueta100x150, 203));
            Assert.Null(new ZplService().ProcessarArquivo(soIdr, true, 203));
        }

        [Fact]
        public void EtiquetaComIdrNaoDaPagina()
        {
            // Only the label with ^IDR is dropped; the ordinary label before it still gives its
            // page.
            string arquivo = Texto("etiquetas.zpl", Etiqueta + "^XA^IDR:LOGO.GRF^FS^FO50,50^A0N,50,50^FDApagar^FS^XZ");

            Assert.Single(Paginas(new ProcessadorComTamanho().Processar(arquivo, TamanhoEtiqueta.Etiqueta100x150, 203)));
        }

        [Fact]
        public void MesclarPoeAsPaginasDosPdfsAntesDasEtiquetas()
        {
            string zip = Zip(
                ("a.zpl", Encoding.UTF8.GetBytes(Etiqueta + Etiqueta)),
                ("declaracao.pdf", Criar((595, 842), (842, 595))));

            var mescladas = Paginas(new ZplService().ProcessarArquivo(zip, true, 203));
            var semPdfs = Paginas(new ZplService().ProcessarArquivo(zip, false, 203));

            // Merging puts the PDF's pages first, portrait then landscape, each kept at its own
            // size in points. The two labels follow at 4 x 6 inches; without merging only the two
            // label pages remain.
            Assert.Equal(4, mescladas.Count);
            Assert.Equal((595f, 842f), mescladas[0]);
            Assert.Equal((842f, 595f), mescladas[1]);
            TamanhoMm(101.6f, 152.4f, mescladas[2]);
            TamanhoMm(101.6f, 152.4f, mescladas[3]);
            Assert.Equal(2, semPdfs.Count);
        }

        [Fact]
        public void MesclarDaEtiquetas4x6PolegadasEmQualquerDpi()
        {
            var paginas = Paginas(new ZplService().ProcessarArquivo(Texto("etiqueta.zpl", Etiqueta), true, 300));

            TamanhoMm(101.6f, 152.4f, Assert.Single(paginas));
        }

        [Fact]
        public void IdentificadorDoComputadorEEstavel()
        {
            string id = HardwareInfo.GetHardwareId();

            Assert.Equal(id, HardwareInfo.GetHardwareId());
            // The same value comes back on a second call, and it is exactly 64 uppercase
            // hexadecimal digits.
            Assert.Matches("^[0-9A-F]{64}$", id);
        }
    }
}
