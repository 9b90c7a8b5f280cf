/*
 * Event data carrying an integer array of mats.
 */
using System;

namespace telmeren.SensorMat.Gui.Controls
{
	public class MatsTouchedEventArgs: EventArgs
	{
		public int[] Mats { get; set; }

		public MatsTouchedEventArgs(int[] mats)
		{
			Mats = mats;
		}
	}
}
