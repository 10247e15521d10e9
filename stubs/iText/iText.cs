// Stand-in for the parts of iText 7 that this project calls (iText is not served by NuGet here).
// It hands the work on to PDFsharp. As in iText, sizes and positions are PDF points with the
// origin at the bottom-left of the page; they are turned to PDFsharp's top-left origin on drawing.
using System;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;
using iText.IO.Image;
using iText.Kernel.Geom;
using iText.Kernel.Pdf.Xobject;

namespace iText.Kernel.Geom
{
    public class Rectangle
    {
        private readonly float _x, _y, _largura, _altura;

        public Rectangle(float x, float y, float width, float height)
        {
            _x = x; _y = y; _largura = width; _altura = height;
        }

        public float GetX() => _x;
        public float GetY() => _y;
        public float GetWidth() => _largura;
        public float GetHeight() => _altura;
    }

    public class PageSize : Rectangle
    {
        public PageSize(float width, float height) : base(0, 0, width, height) { }
        public PageSize(Rectangle rect) : base(rect.GetX(), rect.GetY(), rect.GetWidth(), rect.GetHeight()) { }
    }
}

namespace iText.IO.Image
{
    public class ImageData
    {
        internal XImage Imagem { get; }

        internal ImageData(byte[] bytes) => Imagem = XImage.FromStream(new MemoryStream(bytes));

        // Pixels, as iText gives them.
        public float GetWidth() => Imagem.PixelWidth;
        public float GetHeight() => Imagem.PixelHeight;
    }

    public static class ImageDataFactory
    {
        public static ImageData Create(byte[] bytes) => new ImageData(bytes);
    }
}

namespace iText.Kernel.Pdf.Xobject
{
    // One page of a source PDF, to be drawn into another document.
    public class PdfFormXObject
    {
        internal XPdfForm Formulario { get; }

        internal PdfFormXObject(XPdfForm formulario) => Formulario = formulario;
    }
}

namespace iText.Kernel.Pdf
{
    public class PdfWriter
    {
        internal Stream Destino { get; }

        public PdfWriter(Stream stream) => Destino = stream;
    }

    public class PdfReader
    {
        internal byte[] Conteudo { get; }

        public PdfReader(Stream stream)
        {
            var copia = new MemoryStream();
            stream.CopyTo(copia);
            Conteudo = copia.ToArray();
        }
    }

    public class PdfDocument : IDisposable
    {
        internal PdfSharp.Pdf.PdfDocument Documento { get; }
        internal byte[]? Origem { get; }
        private readonly PdfWriter? _writer;
        private bool _fechado;

        public PdfDocument(PdfWriter writer)
        {
            _writer = writer;
            Documento = new PdfSharp.Pdf.PdfDocument();
        }

        public PdfDocument(PdfReader reader)
        {
            Origem = reader.Conteudo;
            Documento = PdfSharp.Pdf.IO.PdfReader.Open(new MemoryStream(Origem), PdfDocumentOpenMode.Import);
        }

        public PdfPage AddNewPage(PageSize pageSize)
        {
            var pagina = Documento.AddPage();
            pagina.Width = XUnit.FromPoint(pageSize.GetWidth());
            pagina.Height = XUnit.FromPoint(pageSize.GetHeight());
            return new PdfPage(this, pagina, Documento.PageCount);
        }

        public int GetNumberOfPages() => Documento.PageCount;

        // 1-based, as in iText.
        public PdfPage GetPage(int pageNum) => new PdfPage(this, Documento.Pages[pageNum - 1], pageNum);

        // Writes the whole PDF into the writer's stream, which stays open for ToArray.
        public void Close()
        {
            Documento.Save(_writer!.Destino, false);
            _fechado = true;
        }

        // As in iText, disposing a document being written closes it first; with no pages that throws.
        public void Dispose()
        {
            if (_writer != null && !_fechado) Close();
            Documento.Dispose();
        }
    }

    public class PdfPage
    {
        private readonly PdfDocument _documento;
        private readonly int _numero;
        internal PdfSharp.Pdf.PdfPage Pagina { get; }

        internal PdfPage(PdfDocument documento, PdfSharp.Pdf.PdfPage pagina, int numero)
        {
            _documento = documento;
            Pagina = pagina;
            _numero = numero;
        }

        public Rectangle GetPageSize() => new Rectangle(0, 0, (float)Pagina.Width.Point, (float)Pagina.Height.Point);

        public PdfFormXObject CopyAsFormXObject(PdfDocument toDocument)
        {
            var formulario = XPdfForm.FromStream(new MemoryStream(_documento.Origem!));
            formulario.PageNumber = _numero;
            return new PdfFormXObject(formulario);
        }
    }
}

namespace iText.Kernel.Pdf.Canvas
{
    public class PdfCanvas
    {
        private readonly XGraphics _graficos;
        private readonly double _alturaPagina;
        private XRect _caminho;

        public PdfCanvas(PdfPage page)
        {
            _graficos = XGraphics.FromPdfPage(page.Pagina);
            _alturaPagina = page.Pagina.Height.Point;
        }

        // A box given from its bottom-left corner, as PDFsharp's box from its top-left corner.
        private XRect Caixa(double x, double y, double largura, double altura) =>
            new XRect(x, _alturaPagina - y - altura, largura, altura);

        // The image is stretched to fill the rectangle.
        public void AddImageFittedIntoRectangle(ImageData image, Rectangle rect, bool asInline) =>
            _graficos.DrawImage(image.Imagem, Caixa(rect.GetX(), rect.GetY(), rect.GetWidth(), rect.GetHeight()));

        // Draws the form scaled by a and d with its bottom-left corner at (e, f); b and c (rotation
        // and shear) are not applied, as the callers pass 0.
        public void AddXObjectWithTransformationMatrix(PdfFormXObject form, float a, float b, float c, float d, float e, float f)
        {
            var formulario = form.Formulario;
            _graficos.DrawImage(formulario, Caixa(e, f, a * formulario.PointWidth, d * formulario.PointHeight));
        }

        public PdfCanvas Rectangle(double x, double y, double width, double height)
        {
            _caminho = Caixa(x, y, width, height);
            return this;
        }

        // Nothing drawn after this shows outside the last rectangle.
        public PdfCanvas Clip()
        {
            _graficos.IntersectClip(_caminho);
            return this;
        }

        public PdfCanvas EndPath() => this;
    }
}
