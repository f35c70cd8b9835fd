using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Win32;
namespace ScreenCutter
{
    public partial class MainWindow : Window
    {
        private bool isMouseDown;
        private System.Windows.Point beginPoint = new System.Windows.Point(), endPoint = new System.Windows.Point();
        private bool isLocationInCanvas=false;
        private int screenWidth=0, screenHeight=0;

        public MainWindow()
		{
			InitializeComponent();
			this.WindowState = WindowState.Normal;
			this.WindowStyle = WindowStyle.None;
			this.ResizeMode = ResizeMode.NoResize;
			this.Topmost = true;
			this.ShowInTaskbar = false;
			this.Left = 0;
			this.Top = 0;
			//get the width and height of screen
			System.Windows.Forms.Screen[] screens = System.Windows.Forms.Screen.AllScreens;
			foreach (System.Windows.Forms.Screen screen in screens)
			{
				//add its all screen's width together to get total width of the monitors
				System.Drawing.Rectangle bounds = screen.Bounds;
				screenWidth += bounds.Width;
				//use the bigger height of monitor in the monitors
				if (bounds.Height > screenHeight)
				{
					screenHeight = bounds.Height;
				}
			}
			//the screens' bounds are in pixels, while the window's size is in device-independent units
			DpiScale dpi = VisualTreeHelper.GetDpi(this);
			this.Width = this.screenWidth / dpi.DpiScaleX;
			this.Height = this.screenHeight / dpi.DpiScaleY;
			ImageBrush brush = new ImageBrush();
			// The overlay's size in pixels is passed as the capture area, so the frozen picture starts
			// at screen (0,0) and spans the summed widths by the tallest height; monitors left of
			// or above the primary are not included.
			Bitmap bitmap = NativeMethods.CaptureScreen(0, 0, this.screenWidth, this.screenHeight);
			ImageSource imgSource = NativeMethods.BitmapToImageSource(bitmap);
			bitmap.Dispose();
			brush.ImageSource = imgSource;
			// Fill stretches the snapshot over the whole window, so each overlay pixel lines up
			// with the screen pixel it was captured from.
			brush.Stretch = Stretch.Fill;
			fakeCanvas.Background = brush;


		}
        //press down the leftbutton of mouse, it will begin to select path
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // A new press starts a new, empty selection, so a click without a drag selects nothing.
                beginPoint = endPoint = e.GetPosition(null);
                canvas.Width = canvas.Height = 0;
                isMouseDown = true;
            }
            else if (e.RightButton == MouseButtonState.Pressed)//press the rightbutton of mouse to cut the the screen and size in selected path area
            {
                // The mouse points are device-independent; PointToScreen turns them into the screen
                // pixels that CaptureScreen takes. Min and Abs let the drag go in any direction: from
                // pixel (300,200) to (100,50) this captures x=100, y=50, 200 by 150.
                System.Windows.Point begin = PointToScreen(beginPoint), end = PointToScreen(endPoint);
                Bitmap bitmap = NativeMethods.CaptureScreen(Convert.ToInt32(Math.Min(begin.X, end.X)),
                                                               Convert.ToInt32(Math.Min(begin.Y, end.Y)),
                                                               Convert.ToInt32(Math.Abs(begin.X - end.X)),
                                                               Convert.ToInt32(Math.Abs(begin.Y - end.Y)));
                // CaptureScreen returns null for a zero width or height, e.g. a right click with
                // no drag; the clipboard is then left unchanged and the overlay still closes.
                if (bitmap != null)
                {
                    System.Windows.Clipboard.SetData(DataFormats.Bitmap, bitmap);
                }
                Close();
            }




        }

        //press leftbutton of mouse and move to select a rectangle
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                endPoint = e.GetPosition(null);
                canvas.Width = Math.Abs(endPoint.X - beginPoint.X);
                canvas.Height = Math.Abs(endPoint.Y - beginPoint.Y);
                // The first row and column push the highlight canvas down and right to the
                // rectangle's top-left corner, and its width and height are the size of the drag.
                firstRow.Height = new GridLength(Math.Min(beginPoint.Y, endPoint.Y));
                firstColumn.Width = new GridLength(Math.Min(beginPoint.X, endPoint.X));

                // Letting go of the button is noticed on the next move event, so the rectangle
                // follows the pointer until then.
                if (e.LeftButton == MouseButtonState.Released)
                {
                    isMouseDown = false;
                }
            }
        }

        
        private void canvas_MouseEnter(object sender, MouseEventArgs e)
        {
            isLocationInCanvas = true;
        }

        private void canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            isLocationInCanvas = false;
        }

    }

    /// <summary>
    /// Helpers that copy screen pixels through GDI+ and convert them for WPF.
    /// </summary>
    class NativeMethods
    {

        [System.Runtime.InteropServices.DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);



        //capture the screenshot via the location and size(like start point and width)
        public static Bitmap CaptureScreen(int x, int y, int width, int height)
        {
            // Returning early avoids creating a Bitmap with a zero dimension, which GDI+ rejects.
            if (width == 0 || height == 0)
                return null;

            Bitmap screenshot = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            using (Graphics screenGraph = Graphics.FromImage(screenshot))
            {
                screenGraph.CopyFromScreen(x, y, 0, 0,new System.Drawing.Size(width,height),CopyPixelOperation.SourceCopy);
                return screenshot;
            }

        }

        //transform to Bitmap to Imagesource the get imagebrush(background)
        public static ImageSource BitmapToImageSource(Bitmap bitmap)
        {
            IntPtr hBitmap = bitmap.GetHbitmap();
            ImageSource imgSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero,
                                                                                                System.Windows.Int32Rect.Empty,
                                                                                                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            // GetHbitmap creates a GDI handle that the caller must free; the WPF source made from
            // it does not keep hold of the handle.
            if (!DeleteObject(hBitmap))
            {
                throw new Win32Exception();
            }
            return imgSource;
        }

    }



    
}
