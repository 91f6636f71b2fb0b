/*
 * Assigns two inherited static error codes once, in a static constructor.
 */
using Quasalia.Controls.SciChart.Services;

namespace RendererErrors;

internal class ErrorCodeTable : ErrorCodeBase
{
    public ErrorCodeTable()
    {
    }

    /// <summary>
    /// Reading eq or er through the base type alone doesn't run this.
    /// </summary>
    static ErrorCodeTable()
    {
        eq = new RendererErrorCode(r.ep(659));
        er = new RendererErrorCode(r.ep(728));
    }
}
