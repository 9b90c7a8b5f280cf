/*
 * Turns a grid of values into a 24-bit bitmap, one pixel per cell, colored through the ColorScale
 * property.
 */
using telmeren.Drawing;
using System.Drawing;
using System.Drawing.Imaging;

namespace telmeren.SensorMat.IdoShape
{
	class IdoShapeDataPainter
	{
		#region Properties
		internal ColorScale ColorScale { get; set; }
		#endregion

		#region Methods
		internal Bitmap GetImage(IdoShapeData data)
		{
			// Width is Cols and height is Rows, while Values is indexed [row, col]: a grid of 2
			// rows by 3 cols gives a 3×2 image.
			Bitmap bmp = new Bitmap(data.Cols, data.Rows, PixelFormat.Format24bppRgb);

			for (int row = 0; row < bmp.Height; row++)
			{
				for (int col = 0; col < bmp.Width; col++)
				{
					// Draw new picture
					bmp.SetPixel(col, row, ColorScale.GetColor(data.Values[row, col]));
				}
			}
			return bmp;
		}
		#endregion

		#region Constructors
		internal IdoShapeDataPainter() : base()
		{
			ColorScale = ColorScale.Ido;
		}
		#endregion
	}
}
