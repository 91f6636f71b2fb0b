/*
 * Sets how an AnnotationCollection reacts to changes, based on the license. For FullPremium or
 * Trial, the collection's own CopyBuilder handler is hooked to CollectionChanged. For
 * FullStandard, the guard's handler is hooked instead, and it throws LicenseException on any
 * change. For other types nothing is hooked.
 */
using System.Collections.Specialized;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class EditorQueue : ToolboxQueue, AssemblyConverter
    {
        public EditorQueue()
        {
        }

        public void CopyBuilder(object target)
        {
            var guard = new CollectionGuard();
            // Targets that are not an AnnotationCollection end the call before any handler is
            // attached.
            guard.Annotations = target as Quasalia.Controls.SciChart.Visuals.Annotations.AnnotationCollection;
            if (guard.Annotations == null) return;

            bool full = this.JoinControl == Quasalia.Licensing.Core.LicenseType.FullPremium || this.JoinControl == Quasalia.Licensing.Core.LicenseType.Trial;
            if (full)
            {
                guard.Annotations.CollectionChanged += guard.Annotations.CopyBuilder;
                return;
            }
            if (!full && this.JoinControl == Quasalia.Licensing.Core.LicenseType.FullStandard)
            {
                guard.Annotations.CollectionChanged += guard.OnCollectionChanged;
                return;
            }
        }

        /// <summary>
        /// Holds the collection so the throwing handler can name it as the licensed instance. The
        /// subscription keeps the guard alive as long as the collection keeps the handler.
        /// </summary>
        private sealed class CollectionGuard
        {
            public Quasalia.Controls.SciChart.Visuals.Annotations.AnnotationCollection Annotations;
            public CollectionGuard()
            {
            }

            public void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                throw new System.ComponentModel.LicenseException(typeof(Quasalia.Controls.SciChart.Wpf.SciChartGroup), this.Annotations, PageScope.CopyBuilder(607886));
            }
        }
    }
}
