/*
 * Test helpers: each input file goes into its own random temp folder, and zips are built in memory
 * before being written the same way. Blank PDFs of given point sizes are made with iText, and
 * Paginas reads back the width and height of every page so the tests can compare sizes.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;

namespace ZplMasterApp.Tests
{
    // Writes the tests' input into a temp folder and reads the page sizes of a PDF.
    internal static class Pdfs
    {
        /// <summary>
        /// A single ZPL label between ^XA and ^XZ: a text field, a barcode field and a drawn box.
        /// </summary>
        public const string Etiqueta = "^XA^FO50,50^A0N,50,50^FDPedido 123^FS^FO50,150^BCN,100,Y,N,N^FD123456789^FS^FO40,400^GB700,300,4^FS^XZ";

        public static string Arquivo(string nome, byte[] conteudo)
        {
            // A fresh folder for each call lets several tests use the same file name without
            // overwriting each other.
            string pasta = Path.Combine(Path.GetTempPath(), "ZplMasterApp.Tests", Path.GetRandomFileName());
            Directory.CreateDirectory(pasta);
            string caminho = Path.Combine(pasta, nome);
            File.WriteAllBytes(caminho, conteudo);
            return caminho;
        }

        public static string Texto(string nome, string conteudo) => Arquivo(nome, System.Text.Encoding.UTF8.GetBytes(conteudo));

        public static string Zip(params (string Nome, byte[] Conteudo)[] entradas)
        {
            var zip = new MemoryStream();
            // leaveOpen keeps the MemoryStream usable after the archive is disposed. Disposing the
            // archive is what writes the zip's directory, so ToArray must come after this block.
            using (var arquivo = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                foreach (var (nome, conteudo) in entradas)
                {
                    // Each entry stream is disposed before the next entry is created, since an
                    // archive in Create mode allows only one open entry at a time.
                    using var stream = arquivo.CreateEntry(nome).Open();
                    stream.Write(conteudo);
                }
            }
            return Arquivo("etiquetas.zip", zip.ToArray());
        }

        // Blank pages of the given sizes in points.
        public static byte[] Criar(params (float Largura, float Altura)[] paginas)
        {
            var pdf = new MemoryStream();
            using var documento = new PdfDocument(new PdfWriter(pdf));
            foreach (var (largura, altura) in paginas) documento.AddNewPage(new PageSize(largura, altura));
            documento.Close();
            return pdf.ToArray();
        }

        public static List<(float Largura, float Altura)> Paginas(byte[]? pdf)
        {
            using var documento = new PdfDocument(new PdfReader(new MemoryStream(pdf!)));
            return Enumerable.Range(1, documento.GetNumberOfPages())
                .Select(i => documento.GetPage(i).GetPageSize())
                .Select(r => (r.GetWidth(), r.GetHeight()))
                .ToList();
        }

        /// <summary>
        /// There are 72 points and 25.4 mm to an inch, so 283.5 pt gives about 100.0 mm.
        /// </summary>
        public static float Mm(float pontos) => pontos / 72f * 25.4f;
    }
}
