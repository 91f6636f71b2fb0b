/*
 * Mutable value type of three public int fields, all zero by default.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal struct DriveSite
	{
		public int uriInstance;
		public int windowCache;
		public int lastKeywords;
	}
}
