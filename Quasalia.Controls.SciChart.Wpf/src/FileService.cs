/*
 * A ToolboxDictionary of ContextStack entries that can also be passed wherever a StubQueue is
 * expected.
 */
using Quasalia.Controls.SciChart.Services;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class FileService : ToolboxDictionary<ContextStack>,StubQueue
    {
        public FileService()
        {
        }
    }
}
