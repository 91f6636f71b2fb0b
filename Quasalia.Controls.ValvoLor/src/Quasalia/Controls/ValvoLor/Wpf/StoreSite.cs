namespace Quasalia.Controls.ValvoLor.Wpf
{
    using Quasalia.Controls.SciChart.Services;
    using Quasalia.Controls.SciChart.Wpf;

    /// <summary>
    /// Holds the renderer error codes of the 3D renderer.
    /// </summary>
    internal class StoreSite : GroupSettings
    {
        /// <summary>
        /// Both codes take their text from the embedded string table at fixed offsets, read once
        /// when the class is first used.
        /// </summary>
        internal static readonly RendererErrorCode uriInstance = new 
                                    RendererErrorCode(QueueLoader.ViewReference(578));
        internal static readonly RendererErrorCode windowCache = new 
                                    RendererErrorCode(QueueLoader.ViewReference(647));
    }
}
