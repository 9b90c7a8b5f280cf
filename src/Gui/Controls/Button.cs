/*
 * Button subclass whose only custom painting is its image, tinted by state and fitted into
 * centerRect; the reflex, selected, center and border overrides draw nothing, and highlight
 * drawing is left to the base class. The constructor sets the colors and scale that DrawImage
 * reads.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace telmeren.SensorMat.Gui.Controls;

public class Button: telmeren.Winforms.Controls.Button
{
	public Button()
	{
		// HighlightColor and SelectedColor become the per-channel tint factors in DrawImage's
		// color matrices.
		this.HighlightColor = Color.FromArgb(255, 128, 0);
		this.SelectedColor = Color.Green;
		this.Text = string.Empty;
		// Percent of centerRect the image may fill; see the size calculation in DrawImage.
		this.ImageScale = 80;
		this.BackColor = Color.FromArgb(229, 225, 219);
	}

	#region "painting stuff"
	protected override void DrawReflex(Graphics g)
	{
	}

	protected override void DrawHighLight(Graphics g)
	{
		base.DrawHighLight(g);
	}

	protected override void DrawSelected(Graphics g)
	{
	}

	protected override void DrawCenter(Graphics g)
	{
	}

	protected override void DrawBorder(Graphics g)
	{
	}

	protected override void DrawImage(Graphics g)
	{
		Image i = this.Image;

		ColorMatrix m;

		if(this.Selected)
		{
			// Selected wins over mouseOver. Each channel is scaled by component/255*4, so
			// Color.Green (0,128,0) gives factors 0, about 2.01 and 0, keeping only a brightened
			// green channel. Alpha is ImageAlpha as a percent, or 0.15 when disabled.
			m = new ColorMatrix(new float[][]
			{
				new float[] {SelectedColor.R / 255f*4, 0, 0, 0, 0},
				new float[] {0, SelectedColor.G/255f*4, 0, 0, 0},
				new float[] {0, 0, SelectedColor.B/255f*4, 0, 0},
				new float[] {0, 0, 0, (Enabled ? ImageAlpha : 15) / 100f, 0},
				new float[] {0, 0, 0, 0, 1}
			});
		}
		else if(mouseOver)
		{
			m = new ColorMatrix(new float[][]
			{
				new float[] {HighlightColor.R / 255f*4, 0, 0, 0, 0},
				new float[] {0, HighlightColor.G/255f*4, 0, 0, 0},
				new float[] {0, 0, HighlightColor.B/255f*4, 0, 0},
				new float[] {0, 0, 0, (Enabled ? ImageAlpha : 15) / 100f, 0},
				new float[] {0, 0, 0, 0, 1}
			});
		}
		else
		{
			// Identity on red, green and blue, so only the alpha row changes the image.
			m = new ColorMatrix(new float[][]
			{
				new float[] {1, 0, 0, 0, 0},
				new float[] {0, 1, 0, 0, 0},
				new float[] {0, 0, 1, 0, 0},
				new float[] {0, 0, 0, (Enabled ? ImageAlpha : 15) / 100f, 0},
				new float[] {0, 0, 0, 0, 1}
			});
		}

		using ImageAttributes att = new ImageAttributes();
		att.SetColorMatrix(m, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

		float w = this.centerRect.Width*this.ImageScale/100f;
		float h = this.centerRect.Height * this.ImageScale / 100f;

		float imageRatio = (float)(Image.Width) / Image.Height;
		// These two lines fit the scaled box to the image's aspect ratio: for a 100x50 centerRect
		// at scale 80 and a square image, w=min(80,40)=40 and h=min(40,40)=40.
		w = Math.Min(w, h * imageRatio);
		h = Math.Min(h, w / imageRatio);

		float x;
		float y;

		switch(this.ImageAlign)
		{
			// Centers like MiddleCenter; it also lets the compiler treat x and y as always
			// assigned.
			default:
			{
				x = centerRect.X + (this.centerRect.Width - w) / 2f;
				y = centerRect.Y+(this.centerRect.Height-h)/2f;
				break;
			}

			case ContentAlignment.BottomCenter:
			{
				x = centerRect.X+(this.centerRect.Width-w)/2f;
				y = centerRect.Y+this.centerRect.Height-h;
				break;
			}

			case ContentAlignment.BottomLeft:
			{
				x = centerRect.X;
				y = centerRect.Y+this.centerRect.Height-h;
				break;
			}

			case ContentAlignment.BottomRight:
			{
				x =centerRect.X+ this.centerRect.Width-w;
				y = centerRect.Y+this.centerRect.Height-h;
				break;
			}

			case ContentAlignment.MiddleCenter:
			{
				x = centerRect.X+(this.centerRect.Width-w)/2f;
				y = centerRect.Y+(this.centerRect.Height-h)/2f;
				break;
			}

			case ContentAlignment.MiddleLeft:
			{
				x = centerRect.X;
				y = centerRect.Y+(this.centerRect.Height-h)/2f;
				break;
			}

			case ContentAlignment.MiddleRight:
			{
				x = centerRect.X+this.centerRect.Width-w;
				y = centerRect.Y+(this.centerRect.Height-h)/2f;
				break;
			}

			case ContentAlignment.TopCenter:
			{
				y = centerRect.Y;
				x = centerRect.X+(this.centerRect.Width-w)/2f;
				break;
			}

			case ContentAlignment.TopLeft:
			{
				x = centerRect.X;
				y = centerRect.Y;
				break;
			}

			case ContentAlignment.TopRight:
			{
				x = centerRect.X+this.centerRect.Width-w;
				y = centerRect.Y;
				break;
			}
		}

		RectangleF rect = new RectangleF(x, y, w, h);
		// The target rectangle is rounded to whole pixels, and the full source image is drawn
		// through the color matrix.
		g.DrawImage(i, Rectangle.Round(rect), 0, 0, i.Width, i.Height, GraphicsUnit.Pixel, att);
	}
	#endregion
}
