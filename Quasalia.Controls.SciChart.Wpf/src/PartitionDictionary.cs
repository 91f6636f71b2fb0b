/*
 * Event data carrying a pane list, an error, and a start and end time. Code in the assembly fills
 * the internal fields, and handlers can read only the panes and the error, through read-only
 * getters.
 */
using System;
using System.Windows;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class PartitionDictionary : EventArgs
    {
        internal Exception error;
        internal DockingPaneList panes;

        internal DateTime startTime;
        internal DateTime endTime;

        // Methods
        internal PartitionDictionary()
        {
        }

        // Properties
        public DockingPaneList Panes
        {
            get
            {
                return this.panes;
            }
        }

        public System.Exception Error
        {
            get
            {
                return this.error;
            }
        }
    }
}
