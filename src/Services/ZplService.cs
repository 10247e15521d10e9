using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Collections.Generic;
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
    /// Builds one PDF from an archive's PDF pages followed by one page per label.
    /// </summary>
    public class ZplService
    {
        // Retorna os bytes do PDF final opcionalmente injetando a declaração
        // dpi: 203 (padrão), 300 ou 600
        public byte[]? ProcessarArquivo(string caminhoArquivo, bool mesclarDeclaracao, int dpi = 203)
        {
            string zplCompleto = "";
            List<byte[]> pdfsEncontrados = new List<byte[]>();

            // In an archive, .pdf entries are collected only when merging is requested, and .txt
            // or .zpl entries are joined as label text.
            if (caminhoArquivo.ToLower().EndsWith(".zip"))
            {
                using (var archive = ZipFile.OpenRead(caminhoArquivo))
                {
                    // Name order fixes the order of both the merged PDFs and the labels.
                    foreach (var entry in archive.Entries.OrderBy(e => e.FullName))
                    {
                        if (entry.FullName.ToLower().EndsWith(".pdf") && mesclarDeclaracao)
                        {
                            using (var pdfStream = new MemoryStream())
                            {
                                // Each PDF is copied into memory because the entry stream only
                                // lives while the archive is open.
                                using (var entrada = entry.Open()) entrada.CopyTo(pdfStream);
                                pdfsEncontrados.Add(pdfStream.ToArray());
                            }
                        }
                        else if (entry.FullName.ToLower().EndsWith(".txt") || entry.FullName.ToLower().EndsWith(".zpl"))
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

            // PDF final
            using (var pdfStream = new MemoryStream())
            using (var pdfDoc = new PdfDocument(new PdfWriter(pdfStream)))
            {
                bool paginaAdicionada = false;

                // Adiciona as declarações PDF mantendo retrato
                foreach (byte[] pdfBytes in pdfsEncontrados)
                {
                    using (var rStream = new MemoryStream(pdfBytes))
                    using (var origin = new PdfDocument(new PdfReader(rStream)))
                    {
                        for (int i = 1; i <= origin.GetNumberOfPages(); i++)
                        {
                            var sourcePage = origin.GetPage(i);
                            var mediaBox   = sourcePage.GetPageSize();

                            // mantém a orientação original da declaração fiscal
                            var pageSize = new PageSize(mediaBox);
                            var page = pdfDoc.AddNewPage(pageSize);
                            var canvas = new iText.Kernel.Pdf.Canvas.PdfCanvas(page);
                            var formXObject = sourcePage.CopyAsFormXObject(pdfDoc);

                            // An identity matrix places the copied page unscaled at the origin.
                            canvas.AddXObjectWithTransformationMatrix(formXObject, 1, 0, 0, 1, 0, 0);
                            paginaAdicionada = true;
                        }
                    }
                }

                // Processa o ZPL, uma página por etiqueta
                if (!string.IsNullOrWhiteSpace(zplCompleto))
                {
                    // Separa cada etiqueta para que ZPL em uma única linha não gere etiquetas fantasmas
                    string[] etiquetas = zplCompleto.Replace("^XA,", "^XA").Replace("^XZ,", "^XZ").Split(new[] { "^XZ" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string etq in etiquetas)
                    {
                        string etqCompleta = etq.Trim() + "^XZ";
                        if (!etqCompleta.Contains("^XA")) continue; // Pula sujeiras de bytes

                        var customProvider    = new PrinterStorage();
                        var drawerOptions     = new DrawerOptions();
                        var zplAnalyzer       = new ZplAnalyzer(customProvider);
                        var zplElementDrawer  = new ZplElementDrawer(customProvider, drawerOptions);

                        // Analisa apenas esta etiqueta isolada
                        var labels = zplAnalyzer.Analyze(etqCompleta);

                        foreach (var label in labels.LabelInfos)
                        {
                            if (label.ZplElements == null || label.ZplElements.Length == 0) continue;
                            if (etqCompleta.Contains("^IDR:")) continue;

                            // Renderiza a etiqueta 4x6
                            // na densidade do DPI escolhido, em pontos por mm, como o ProcessadorComTamanho
                            byte[] imgBytes = zplElementDrawer.Draw(label.ZplElements, 101.6, 152.4, (int)Math.Round(dpi / 25.4));

                            // Se a imagem desenhada for válida (maior que 1kb)
                            if (imgBytes != null && imgBytes.Length > 1000)
                            {
                                var imageData = ImageDataFactory.Create(imgBytes);

                                // Converte para pontos PDF (1pt = dpi/72 px)
                                float pageWidth  = imageData.GetWidth() / (float)dpi * 72f;
                                float pageHeight = imageData.GetHeight() / (float)dpi * 72f;

                                var pdfPage = new PageSize(pageWidth, pageHeight);
                                var page    = pdfDoc.AddNewPage(pdfPage);
                                var canvas  = new iText.Kernel.Pdf.Canvas.PdfCanvas(page);

                                // Encaixa na página (margem em pontos)
                                float marginPt = 0f;
                                var rect = new Rectangle(marginPt, marginPt, pdfPage.GetWidth() - marginPt * 2, pdfPage.GetHeight() - marginPt * 2);
                                canvas.AddImageFittedIntoRectangle(imageData, rect, true);

                                paginaAdicionada = true;
                            }
                        }
                    }
                }

                // Se nenhuma página foi colada no PDF final, significa que não tem um label válido
                // (o iText não fecha documento sem páginas, então o vazio ganha uma página em branco antes de ser descartado)
                if (!paginaAdicionada)
                {
                    pdfDoc.AddNewPage(new PageSize(1, 1));
                    return null;
                }

                // Close flushes the document into pdfStream; reading the bytes before this would
                // give a truncated PDF.
                pdfDoc.Close();

                var result = pdfStream.ToArray();
                // Força o Garbage Collector para liberar memória
                GC.Collect();
                return result;
            }
        }
    }
}
