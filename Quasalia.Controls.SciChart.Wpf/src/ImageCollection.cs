/*
 * Adapts a DriveEditor of one concrete tick-label type to the untyped PaneOptions surface by
 * hiding the base methods with versions typed as DefaultTickLabel. Each one casts to or from T, so
 * passing a label of another subtype fails with an InvalidCastException.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    using Quasalia.Controls.SciChart.Visuals.Axes;

    /// <summary>
    /// Exposes a collection of tick labels of type T through the untyped <see cref="DefaultTickLabel"/>
    /// </summary>
    internal class ImageCollection<T> : DriveEditor<T>, PaneOptions where T : DefaultTickLabel, new()
    {
        public ImageCollection()
        {
             
        }

        public new DefaultTickLabel ShowOptions()
        {
            return (DefaultTickLabel)base.ShowOptions();
        }

        public new DefaultTickLabel ShowOptions(Func<DefaultTickLabel, DefaultTickLabel> mapFunction)
        {
            // The caller's function sees and returns DefaultTickLabel, and its result is cast back
            // to T before the base stores it.
            return (DefaultTickLabel)base.ShowOptions(value => (T) mapFunction(value));
        }

        public void ResolveGroup(DefaultTickLabel item)
        {
            base.ResolveGroup((T) item);
        }
    }
}
