using System;
using System.Windows.Media;
using Quasalia.Controls.SciChart.Utility;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Postpone the execution of an action until the next render cycle is started.
    /// </summary>
    internal class NextRenderInvoker
    {
        private readonly Action action;

        /// <summary>
        /// Initializes a new instance of the <see cref="NextRenderInvoker"/> class.
        /// </summary>
        /// <param name="action">The action to be executed in the next cycle, when the render cycle is started.</param>
        public NextRenderInvoker(Action action)
        {
            // The check runs before the subscription, so a null action never gets attached to the
            // static event.
            BuilderInfo.CopyBuilder(action, PageScope.CopyBuilder(10965));

            this.action = action;
            // CompositionTarget.Rendering is static and keeps this instance alive until the
            // handler removes itself.
            CompositionTarget.Rendering += this.OnRendering;
        }
        
        /// <summary>
        /// Executes <see cref="action"/> and removes the current handler from <see cref="CompositionTarget.Rendering"/> event of a <see cref="CompositionTarget"/>.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnRendering(object sender, EventArgs e)
        {
            // The handler is removed before the action runs, so the action fires only once, even
            // if it throws or causes another frame.
            CompositionTarget.Rendering -= this.OnRendering;
            this.action();
        }
    }
}
