/*
 * Holds a gamma value and two 256-entry byte lookup tables, one built with the gamma exponent and
 * one with its reciprocal. CopyBuilder(double) rebuilds both tables, and the two index lookups
 * read them.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	using System;

	internal class Database
	{
		private double gamma;



		private enum Limits : int
		{
			Bits = 8,
			Levels = 256,
			MaxValue = 255,
		}


		byte[] forwardTable;

		byte[] inverseTable;

		public Database()
		{
			this.gamma = 1.0;

			this.forwardTable = new byte[256];

			this.inverseTable = new byte[256];

			this.CopyBuilder(this.gamma);
		}

		public Database(double gamma)
		{
			this.gamma = gamma;

			this.forwardTable = new byte[256];

			this.inverseTable = new byte[256];

			this.CopyBuilder(this.gamma);
		}

		public void CopyBuilder(double gamma)
		{
			this.gamma = gamma;

			for (uint index = 0; index < 256; index++)
			{
				// With gamma 2, index 128 gives (128/255)^2 * 255 ≈ 64.25 before
				// TextFileEventArgs.bos and the byte cast. Lookups outside 0 to 255 throw
				// IndexOutOfRangeException.
				this.forwardTable[index] = (byte)TextFileEventArgs.bos(Math.Pow(index / 255.0, this.gamma) * 255.0);
			}

			double inverseGamma = 1.0 / gamma;

			for (uint index = 0; index < 256; index++)
			{
				this.inverseTable[index] = (byte)TextFileEventArgs.bos(Math.Pow(index / 255.0, inverseGamma) * 255.0);
			}
		}

		public double CopyBuilder()
		{
			return this.gamma;
		}

		public byte CopyBuilder(int index)
		{
			return this.forwardTable[index];
		}

		public byte JoinControl(int index)
		{
			return this.inverseTable[index];
		}
	}
}
