/*
 * Lets the user mark up to four rectangular regions on the first page of a PDF and hands them back
 * with an output format name. The page is rendered once onto a zoomable canvas. Mouse handlers
 * share flags and anchor points that are set on press and cleared on release, and use them to pan,
 * move a region, resize it from its bottom-right corner, or draw a new one through a dashed
 * preview. The red rectangles in _rectVisuals are the working state, copied into ListaRecortes
 * after every release, zoom, undo or clear. A true DialogResult means ListaRecortes and
 * FormatoEscolhido are ready.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using PdfiumViewer;

namespace ZplMasterApp
{
    public partial class CropWindow : Window
    {
        private string _pdfPath;
        private string _idioma;
        /// <summary>
        /// Set only on confirm, from the chosen item's Tag or the translated custom-size label; it
        /// can be null.
        /// </summary>
        public string FormatoEscolhido { get; private set; }
        /// <summary>
        /// Page width per bitmap pixel, set while loading; it stays 0 when the PDF fails to load.
        /// </summary>
        public double EscalaX { get; private set; }
        public double EscalaY { get; private set; }
        /// <summary>
        /// Rebuilt from _rectVisuals by AtualizarListaFinal and never edited in place, so it
        /// reflects the rectangles as of the last release, zoom, undo or clear.
        /// </summary>
        public List<Rect> ListaRecortes { get; private set; } = new List<Rect>();
        /// <summary>
        /// The drawn rectangles in creation order; its count enforces the four-region limit, and
        /// Undo removes its last entry.
        /// </summary>
        private List<Rectangle> _rectVisuals = new List<Rectangle>();

        /// <summary>
        /// The rectangle under the last press; it is left set after release but only matters while
        /// a resize or drag flag is set.
        /// </summary>
        private Rectangle _selectedRect = null;
        /// <summary>
        /// A press sets at most one of these three flags, and Canvas_MouseUp clears them all.
        /// </summary>
        private bool _isResizing = false;
        private bool _isDraggingRect = false;
        private bool _isPanning = false;
        /// <summary>
        /// _lastMousePos is in scroll viewer coordinates for panning; _startPoint is in canvas
        /// coordinates and anchors a new selection or holds the last drag position.
        /// </summary>
        private Point _lastMousePos;
        private Point _startPoint;

        public CropWindow(string pdfPath, string idioma)
        {
            InitializeComponent();
            _pdfPath = pdfPath;
            _idioma = idioma;
            Tradutor.Aplicar(this, _idioma);

            // If loading fails, the window reports the error and closes with a false result.
            try
            {
                CarregarPdfOriginal();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao carregar o PDF para recorte:\n\n" + ex.Message, "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
                // DialogResult can only be set once the window is shown as a dialog, so it closes
                // as soon as it has loaded.
                Loaded += (s, e) =>
                {
                    this.DialogResult = false;
                    this.Close();
                };
            }
        }

        /// <summary>
        /// Fills imgPdf, sizes the canvas to the bitmap and sets the scale factors; any failure
        /// propagates to the constructor's handler.
        /// </summary>
        private void CarregarPdfOriginal()
        {
            // Abre o documento e renderiza APENAS a primeira página para o Editor Visual
            using (var document = PdfDocument.Load(_pdfPath))
            {
                // Only the first page is rendered, at 96 DPI so one bitmap pixel matches one WPF
                // unit at zoom 1.
                using var pageImage = document.Render(0, 96, 96, false);

                using (var stream = new MemoryStream())
                {
                    // The rendered page is a GDI+ bitmap, so it passes through PNG bytes to become
                    // a WPF image source.
                    pageImage.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    // Saving leaves the stream position at the end, where the decoder would find
                    // nothing to read, so it is rewound first.
                    stream.Position = 0;

                    var bmp = new System.Windows.Media.Imaging.BitmapImage();
                    bmp.BeginInit();
                    bmp.StreamSource = stream;
                    // OnLoad reads the whole stream during EndInit, so the image stays valid after
                    // the MemoryStream is disposed.
                    bmp.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                    bmp.EndInit();

                    imgPdf.Source = bmp;
                    // Sizing the canvas to the bitmap makes one canvas unit equal one page-image
                    // pixel and lets the scroll viewer cover the whole page.
                    canvasRecorte.Width = bmp.PixelWidth;
                    canvasRecorte.Height = bmp.PixelHeight;

                    // Lê o tamanho real da página para calcular a escala
                    var pageSize = document.PageSizes[0];
                    // Page size is in PDF points, so these factors turn bitmap pixels at 96 DPI
                    // into page units, e.g. 612 pt over 816 px gives 0.75.
                    EscalaX = pageSize.Width / bmp.PixelWidth;
                    EscalaY = pageSize.Height / bmp.PixelHeight;
                }
            }
        }

        // =========================================================
        // MOUSE & TOUCH (CANVAS)
        // =========================================================
        private void Canvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Both positions are captured first because every branch below needs one: panning uses
            // the viewer position, while hit testing and drawing use the canvas position.
            _lastMousePos = e.GetPosition(scrollEditor);
            _startPoint = e.GetPosition(canvasRecorte);

            // Move mode or a held Left Ctrl always pans, even when the press lands on a selection.
            if (btnMoveMode.IsChecked == true || Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                _isPanning = true;
                canvasRecorte.Cursor = Cursors.SizeAll;
                return;
            }

            // VisualHit is the topmost visual under the point, so a rectangle drawn over the page
            // image is found instead of the image.
            var hitTestResults = VisualTreeHelper.HitTest(canvasRecorte, _startPoint);
            // The dashed preview is also a Rectangle, so it must be excluded or a new drag would
            // try to move it.
            if (hitTestResults != null)
            {
                if (hitTestResults.VisualHit is Rectangle hitRect && hitRect != rectPreview)
                {
                    _selectedRect = hitRect;
                    double rectRight = Canvas.GetLeft(_selectedRect) + _selectedRect.Width;
                    double rectBottom = Canvas.GetTop(_selectedRect) + _selectedRect.Height;
                    // The hit counts as a resize only within 25 pixels of the bottom-right corner;
                    // rectRight and rectBottom are that corner.

                    if (Math.Abs(_startPoint.X - rectRight) < 25 && Math.Abs(_startPoint.Y - rectBottom) < 25)
                        _isResizing = true;
                    else
                        _isDraggingRect = true;
                    // Returning here keeps a press on an existing selection from also starting a
                    // new one.
                    return;
                }
            }

            // At most four selections; a fresh drag is ignored once four exist.
            if (btnCropMode.IsChecked == true && _rectVisuals.Count < 4)
            {
                // Clearing the selection makes the following moves fall through to the preview
                // branch; outside crop mode a press on empty page sets no state at all.
                _selectedRect = null;
                rectPreview.Visibility = Visibility.Visible;
                Canvas.SetLeft(rectPreview, _startPoint.X);
                Canvas.SetTop(rectPreview, _startPoint.Y);
                rectPreview.Width = 0;
                rectPreview.Height = 0;
            }
        }

        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            Point currentPoint = e.GetPosition(scrollEditor);
            Point canvasPoint = e.GetPosition(canvasRecorte);

            if (_isPanning)
            {
                // Offsets are measured against the scroll viewer, not the canvas, because the
                // canvas itself moves while scrolling.
                scrollEditor.ScrollToHorizontalOffset(scrollEditor.HorizontalOffset - (currentPoint.X - _lastMousePos.X));
                scrollEditor.ScrollToVerticalOffset(scrollEditor.VerticalOffset - (currentPoint.Y - _lastMousePos.Y));
                _lastMousePos = currentPoint;
                return;
            }

            // The branches are tried in order, so an active resize or move keeps the preview from
            // being drawn.
            if (_isResizing && _selectedRect != null)
            {
                // Width and height never drop below 15, the same threshold a new selection must
                // exceed.
                _selectedRect.Width = Math.Max(15, canvasPoint.X - Canvas.GetLeft(_selectedRect));
                _selectedRect.Height = Math.Max(15, canvasPoint.Y - Canvas.GetTop(_selectedRect));
            }
            else if (_isDraggingRect && _selectedRect != null)
            {
                double deltaX = canvasPoint.X - _startPoint.X;
                double deltaY = canvasPoint.Y - _startPoint.Y;
                Canvas.SetLeft(_selectedRect, Canvas.GetLeft(_selectedRect) + deltaX);
                Canvas.SetTop(_selectedRect, Canvas.GetTop(_selectedRect) + deltaY);
                // Moving the start point each step keeps the offset incremental, so the rectangle
                // follows the cursor without drifting.
                _startPoint = canvasPoint;
            }
            else if (e.LeftButton == MouseButtonState.Pressed && rectPreview.Visibility == Visibility.Visible)
            {
                // Min and Abs let the drag go in any direction: a start of (200,150) with the
                // cursor at (120,180) gives left 120, top 150, width 80, height 30.
                double x = Math.Min(_startPoint.X, canvasPoint.X);
                double y = Math.Min(_startPoint.Y, canvasPoint.Y);
                double w = Math.Abs(_startPoint.X - canvasPoint.X);
                double h = Math.Abs(_startPoint.Y - canvasPoint.Y);
                Canvas.SetLeft(rectPreview, x); Canvas.SetTop(rectPreview, y);
                rectPreview.Width = w; rectPreview.Height = h;
            }
        }

        private void Canvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Every gesture flag is cleared together, whatever the gesture was, so the next press
            // starts from a clean state.
            _isPanning = _isResizing = _isDraggingRect = false;
            canvasRecorte.Cursor = Cursors.Arrow;

            if (rectPreview.Visibility == Visibility.Visible)
            {
                // Drags of 15 pixels or less in either direction are treated as clicks and
                // discarded.
                if (rectPreview.Width > 15 && rectPreview.Height > 15)
                {
                    // The preview's box is copied into a new persistent rectangle, and the preview
                    // itself is reused for the next drag.
                    AdicionarRetanguloVisual(Canvas.GetLeft(rectPreview), Canvas.GetTop(rectPreview), rectPreview.Width, rectPreview.Height);
                }
                rectPreview.Visibility = Visibility.Collapsed;
            }
            // Runs after every mouse release so moves and resizes also reach ListaRecortes.
            AtualizarListaFinal();
        }

        private void Canvas_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                // Each wheel notch changes the zoom by ten points regardless of the delta's size,
                // and handling the event stops it from being processed further.
                AplicarZoom(e.Delta > 0 ? 0.1 : -0.1);
                e.Handled = true;
            }
        }

        // =========================================================
        // LÓGICA DO ZOOM DE VISUALIZAÇÃO
        // =========================================================
        private void BtnZoomIn_Click(object sender, RoutedEventArgs e) => AplicarZoom(0.1);
        private void BtnZoomOut_Click(object sender, RoutedEventArgs e) => AplicarZoom(-0.1);

        private void AplicarZoom(double delta)
        {
            // ScaleX stands for both axes because both are always set together; at 0.1 a zoom out
            // gives 0.0 and is ignored, and at 1.0 a zoom in gives 1.1, shown as 110%.
            double novoZoom = stZoom.ScaleX + delta;
            // Zoom stays between 10% and 400%; a step that would leave that range is ignored
            // rather than clamped.
            if (novoZoom >= 0.1 && novoZoom <= 4.0)
            {
                stZoom.ScaleX = novoZoom;
                stZoom.ScaleY = novoZoom;
                lblZoomPercent.Text = $"{Math.Round(novoZoom * 100)}%";
                // The list is rebuilt here because its values depend on the zoom.
                AtualizarListaFinal();
            }
        }

        private void AdicionarRetanguloVisual(double x, double y, double w, double h)
        {
            // Each selection is drawn in red with a translucent fill and a hand cursor, which sets
            // it apart from the dashed preview.
            var r = new Rectangle
            {
                Stroke = Brushes.Red,
                StrokeThickness = 3,
                Fill = new SolidColorBrush(Color.FromArgb(50, 255, 0, 0)),
                Width = w,
                Height = h,
                Cursor = System.Windows.Input.Cursors.Hand
            };
            Canvas.SetLeft(r, x); Canvas.SetTop(r, y);
            canvasRecorte.Children.Add(r);
            _rectVisuals.Add(r);
            // The counter is rebuilt in the current language each time and shown as the count out
            // of four.
            lblContagem.Text = $"{Tradutor.ObterTexto("Selecoes", _idioma)}: {_rectVisuals.Count}/4";
        }

        private void AtualizarListaFinal()
        {
            // Canvas coordinates are in zoomed pixels; dividing by the zoom gives unzoomed bitmap
            // pixels, e.g. left 300 at zoom 1.5 becomes 200.
            ListaRecortes.Clear();
            double zoom = stZoom.ScaleX;
            foreach (var r in _rectVisuals)
            {
                // Divide pelo zoom para manter coordenadas reais do PDF
                ListaRecortes.Add(new Rect(Canvas.GetLeft(r) / zoom, Canvas.GetTop(r) / zoom, r.Width / zoom, r.Height / zoom));
            }
        }

        private void BtnUndo_Click(object sender, RoutedEventArgs e)
        {
            if (_rectVisuals.Count > 0)
            {
                // Last() is the newest selection, so undo removes regions in reverse drawing
                // order; with none left, the click does nothing.
                canvasRecorte.Children.Remove(_rectVisuals.Last());
                _rectVisuals.RemoveAt(_rectVisuals.Count - 1);
                AtualizarListaFinal();
                lblContagem.Text = $"{Tradutor.ObterTexto("Selecoes", _idioma)}: {_rectVisuals.Count}/4";
            }
        }

        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            // Only the tracked selections are removed, so the preview and the page image stay on
            // the canvas.
            foreach (var r in _rectVisuals) canvasRecorte.Children.Remove(r);
            _rectVisuals.Clear();
            AtualizarListaFinal();
            lblContagem.Text = Tradutor.ObterTexto("Selecoes", _idioma) + ": 0/4";
        }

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

            // Only a confirmed dialog sets FormatoEscolhido, so after a cancel it stays null.
            FormatoEscolhido = nomeTamanho;
            // Setting DialogResult on a modal window also closes it.
            this.DialogResult = true;
        }

        private void BtnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false, so the caller
            // treats it as cancelled.
            this.Close();
        }
    }
}
