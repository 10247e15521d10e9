using PdfiumViewer;
using System;
using System.Collections.Generic;
using System.Drawing; // Com Drawing apontando corretamente para a DLL
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using BrushesWpf = System.Windows.Media.Brushes;
using DashStyleWpf = System.Windows.Media.DashStyle;
using FileWpf = System.IO.File;
using ImageWpf = System.Windows.Controls.Image;
using LineWpf = System.Windows.Shapes.Line;
using PointWpf = System.Windows.Point;
using RectangleWpf = System.Windows.Shapes.Rectangle;
using VisibilityWpf = System.Windows.Visibility;

namespace ZplMasterApp
{
    public partial class CropWindow : Window
    {
        private string _pdfPath;
        private string _idioma;

        private PointWpf _lastMousePos;
        private PointWpf _startPoint;
        private RectangleWpf _selectedRect;
        private bool _isResizing = false;
        private bool _isDraggingRect = false;
        private bool _isPanning = false;

        public List<System.Windows.Rect> ListaRecortes { get; private set; } = new List<System.Windows.Rect>();
        private List<RectangleWpf> _rectVisuals = new List<RectangleWpf>();

        public double EscalaX { get; private set; }
        public double EscalaY { get; private set; }
        public string FormatoEscolhido { get; private set; }

        public CropWindow(string pdfPath, string idioma)
        {
            InitializeComponent();
            _pdfPath = pdfPath;
            _idioma = idioma;
            Tradutor.Aplicar(this, _idioma);

            // If loading fails, the window reports the error and closes with a false result.
            try { CarregarPdfOriginal(); }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao carregar o PDF para recorte:\n\n" + ex.Message, "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
                this.DialogResult = false;
                this.Close();
            }
        }

        private void CarregarPdfOriginal()
        {
            using (var doc = PdfDocument.Load(_pdfPath))
            {
                // Only the first page is rendered, at 96 DPI so one bitmap pixel matches one WPF
                // unit at zoom 1.
                var img = doc.Render(0, 96, 96, false);
                using (var ms = new MemoryStream())
                {
                    img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    ms.Position = 0;
                    var bi = new BitmapImage();
                    bi.BeginInit();
                    bi.StreamSource = ms;
                    // OnLoad reads the whole stream during EndInit, so the image stays valid after
                    // the MemoryStream is disposed.
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    bi.EndInit();

                    imgPdf.Source = bi;
                    canvasRecorte.Width = bi.PixelWidth;
                    canvasRecorte.Height = bi.PixelHeight;

                    var size = doc.PageSizes[0];
                    // Page size is in PDF points, so these factors turn bitmap pixels at 96 DPI
                    // into page units, e.g. 612 pt over 816 px gives 0.75.
                    EscalaX = size.Width / bi.PixelWidth;
                    EscalaY = size.Height / bi.PixelHeight;
                }
            }
        }

        private void Canvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _lastMousePos = e.GetPosition(scrollEditor);
            _startPoint = e.GetPosition(canvasRecorte);

            if (btnMoveMode.IsChecked == true || Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                _isPanning = true;
                canvasRecorte.Cursor = Cursors.SizeAll;
                return;
            }

            var hit = VisualTreeHelper.HitTest(canvasRecorte, _startPoint);
            // The dashed preview is also a Rectangle, so it must be excluded or a new drag would
            // try to move it.
            if (hit != null && hit.VisualHit is RectangleWpf r && r != rectPreview)
            {
                _selectedRect = r;
                double left = Canvas.GetLeft(r) + r.Width;
                double bottom = Canvas.GetTop(r) + r.Height;
                // The hit counts as a resize only within 25 pixels of the bottom-right corner;
                // despite its name, "left" holds the right edge.
                if (Math.Abs(_startPoint.X - left) < 25 && Math.Abs(_startPoint.Y - bottom) < 25)
                    _isResizing = true;
                else
                    _isDraggingRect = true;
            }
            else if (btnCropMode.IsChecked == true)
            {
                // At most four selections; a fresh drag is ignored once four exist.
                if (_rectVisuals.Count >= 4) return;
                _selectedRect = null;
                rectPreview.Visibility = VisibilityWpf.Visible;
                Canvas.SetLeft(rectPreview, _startPoint.X);
                Canvas.SetTop(rectPreview, _startPoint.Y);
                rectPreview.Width = 0; rectPreview.Height = 0;
            }
        }

        private void Canvas_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            PointWpf pos = e.GetPosition(scrollEditor);
            PointWpf current = e.GetPosition(canvasRecorte);

            if (_isPanning)
            {
                // Offsets are measured against the scroll viewer, not the canvas, because the
                // canvas itself moves while scrolling.
                scrollEditor.ScrollToHorizontalOffset(scrollEditor.HorizontalOffset - (pos.X - _lastMousePos.X));
                scrollEditor.ScrollToVerticalOffset(scrollEditor.VerticalOffset - (pos.Y - _lastMousePos.Y));
                _lastMousePos = pos;
            }
            else if (_isResizing && _selectedRect != null)
            {
                // Width and height never drop below 15, the same threshold a new selection must
                // exceed.
                _selectedRect.Width = Math.Max(15, current.X - Canvas.GetLeft(_selectedRect));
                _selectedRect.Height = Math.Max(15, current.Y - Canvas.GetTop(_selectedRect));
            }
            else if (_isDraggingRect && _selectedRect != null)
            {
                Canvas.SetLeft(_selectedRect, Canvas.GetLeft(_selectedRect) + (current.X - _startPoint.X));
                Canvas.SetTop(_selectedRect, Canvas.GetTop(_selectedRect) + (current.Y - _startPoint.Y));
                // Moving the start point each step keeps the offset incremental, so the rectangle
                // follows the cursor without drifting.
                _startPoint = current;
            }
            else if (e.LeftButton == MouseButtonState.Pressed && rectPreview.Visibility == VisibilityWpf.Visible)
            {
                double x = Math.Min(_startPoint.X, current.X), y = Math.Min(_startPoint.Y, current.Y);
                Canvas.SetLeft(rectPreview, x); Canvas.SetTop(rectPreview, y);
                rectPreview.Width = Math.Abs(_startPoint.X - current.X);
                rectPreview.Height = Math.Abs(_startPoint.Y - current.Y);
            }
        }

        private void Canvas_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _isPanning = _isResizing = _isDraggingRect = false;
            canvasRecorte.Cursor = Cursors.Arrow;
            if (rectPreview.Visibility == VisibilityWpf.Visible)
            {
                // Drags of 15 pixels or less in either direction are treated as clicks and
                // discarded.
                if (rectPreview.Width > 15 && rectPreview.Height > 15)
                    AdicionarRetanguloVisual(Canvas.GetLeft(rectPreview), Canvas.GetTop(rectPreview), rectPreview.Width, rectPreview.Height);
                rectPreview.Visibility = VisibilityWpf.Collapsed;
            }
            // Runs after every mouse release so moves and resizes also reach ListaRecortes.
            AtualizarListaFinal();
        }

        private void Canvas_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control) { AplicarZoom(e.Delta > 0 ? 0.1 : -0.1); e.Handled = true; }
        }

        private void BtnZoomIn_Click(object sender, RoutedEventArgs e) => AplicarZoom(0.1);
        private void BtnZoomOut_Click(object sender, RoutedEventArgs e) => AplicarZoom(-0.1);

        private void AplicarZoom(double delta)
        {
            double nz = stZoom.ScaleX + delta;
            // Zoom stays between 10% and 400%; a step that would leave that range is ignored
            // rather than clamped.
            if (nz >= 0.1 && nz <= 4.0) { stZoom.ScaleX = nz; stZoom.ScaleY = nz; lblZoomPercent.Text = $"{Math.Round(nz * 100)}%"; AtualizarListaFinal(); }
        }

        private void AdicionarRetanguloVisual(double x, double y, double w, double h)
        {
            var r = new RectangleWpf { Stroke = BrushesWpf.Red, StrokeThickness = 3, Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(50, 255, 0, 0)), Width = w, Height = h, Cursor = Cursors.Hand };
            Canvas.SetLeft(r, x); Canvas.SetTop(r, y); canvasRecorte.Children.Add(r); _rectVisuals.Add(r);
            lblContagem.Text = Tradutor.ObterTexto("Selecoes", _idioma) + $": {_rectVisuals.Count}/4";
        }

        private void AtualizarListaFinal()
        {
            // Canvas coordinates are in zoomed pixels; dividing by the zoom gives unzoomed bitmap
            // pixels, e.g. left 300 at zoom 1.5 becomes 200.
            ListaRecortes.Clear(); double z = stZoom.ScaleX;
            foreach (var r in _rectVisuals)
                ListaRecortes.Add(new System.Windows.Rect(Canvas.GetLeft(r) / z, Canvas.GetTop(r) / z, r.Width / z, r.Height / z));
        }

        private void BtnUndo_Click(object sender, RoutedEventArgs e) { if (_rectVisuals.Count > 0) { canvasRecorte.Children.Remove(_rectVisuals.Last()); _rectVisuals.RemoveAt(_rectVisuals.Count - 1); AtualizarListaFinal(); lblContagem.Text = Tradutor.ObterTexto("Selecoes", _idioma) + $": {_rectVisuals.Count}/4"; } }
        private void BtnClear_Click(object sender, RoutedEventArgs e) { foreach (var r in _rectVisuals) canvasRecorte.Children.Remove(r); _rectVisuals.Clear(); AtualizarListaFinal(); lblContagem.Text = Tradutor.ObterTexto("Selecoes", _idioma) + ": 0/4"; }

        private void BtnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            // Confirming with no selections does nothing and leaves the window open.
            if (_rectVisuals.Count == 0) return;

            string nomeTamanho;

            // With no item chosen, the translated "custom size" text is used as the format name.
            if (cbTamanhoSaida.SelectedIndex == -1)
            {
                nomeTamanho = Tradutor.ObterTexto("TamanhoPersonalizado", _idioma);
            }
            else
            {
                var selecionado = cbTamanhoSaida.SelectedItem as ComboBoxItem;
                // The format comes from the item's Tag, not its displayed text, and is null when
                // the Tag is missing.
                nomeTamanho = selecionado?.Tag?.ToString()?.Trim();
            }

            FormatoEscolhido = nomeTamanho;
            // Setting DialogResult on a modal window also closes it.
            this.DialogResult = true;
        }
        private void BtnCancelar_Click(object sender, RoutedEventArgs e) => this.Close();
    }
}
