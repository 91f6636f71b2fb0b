/*
 * A vertex source that ignores every call and returns uriInstance on each read, leaving x and y
 * unchanged.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal struct AssistantEventArgs : StubSite
    {
        public void ViewReference() { }

        public void SelectClient(double x, double y, ReferenceOptions.ControlTable command) { }

        public void SearchOptions() { }

        public void SearchOptions(int pathId) { }

        public ReferenceOptions.ControlTable SearchOptions(ref double x, ref double y) => ReferenceOptions.ControlTable.uriInstance;
    }
}
