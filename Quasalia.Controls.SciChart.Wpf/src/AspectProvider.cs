/*
 * Contract over ConfigTable items: parameterless methods, one taking a ConfigTable, and an int
 * indexer.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface AspectProvider
	{
		void EnableStream();
		int DeployToolbar();
		void HideDialog(ConfigTable uriInstance);
		/// <summary>
		/// Compiled property name is HideStore instead of Item.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("HideStore")]
		ConfigTable this[int uriInstance]
		{
			get;
		}
	}
}
