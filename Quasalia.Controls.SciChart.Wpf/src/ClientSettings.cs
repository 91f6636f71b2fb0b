/*
 * Event-handler delegate taking a sender and a PartitionDictionary argument.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal delegate void ClientSettings(object sender, PartitionDictionary e);
}
