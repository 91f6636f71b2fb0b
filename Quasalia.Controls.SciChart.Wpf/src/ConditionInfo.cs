/*
 * Counts nested update suspensions per ISuspendable in a static dictionary that every instance
 * shares, guarded by one lock. Each constructor call adds or increments the target's count. Each
 * Dispose calls the target's DecrementSuspend and lowers the count; at zero it removes the entry
 * and calls ResumeUpdates with the disposing instance. For example, two instances on one target
 * raise the count to 2: disposing the first leaves 1, and disposing the second removes the entry
 * and resumes the target.
 */
using System.Collections.Generic;

using Quasalia.Controls.SciChart.Visuals;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class ConditionInfo : IUpdateSuspender
    {
        private readonly object tag;
        private readonly ISuspendable target;
        private bool resumeTargetOnDispose;

        /// <summary>
        /// Runs the single-argument constructor first, so the count is raised before tag is stored.
        /// </summary>
        internal ConditionInfo(ISuspendable target, object tag) : this(target)
        {
            this.tag = tag;
        }

        internal ConditionInfo(ISuspendable target)
        {
            ResumeTargetOnDispose = true;

            this.target = target;

            lock (syncRoot)
            {
                if (!suspendCounts.ContainsKey(this.target))
                {
                    suspendCounts.Add(this.target, 0);
                }

                IncrementSuspendCount(this.target);
            }
        }

        /// <summary>
        /// An entry exists only while at least one instance for that key is undisposed, because it
        /// is removed as soon as its count returns to zero.
        /// </summary>
        private static readonly IDictionary<ISuspendable, int> suspendCounts = new Dictionary<ISuspendable, int>();
        private static readonly object syncRoot = new object();

        public bool IsSuspended
        {
            get { return CopyBuilder(target); }
        }

        public bool ResumeTargetOnDispose
        {
            get { return resumeTargetOnDispose; }
            set { resumeTargetOnDispose = value; }
        }

        public void Dispose()
        {
            lock (syncRoot)
            {
                target.DecrementSuspend();

                // Zero means this was the last outstanding instance for the target, so only that
                // instance triggers ResumeUpdates.
                if (DecrementSuspendCount(target) == 0)
                {
                    suspendCounts.Remove(target);

                    target.ResumeUpdates(this);
                }
            }
        }

        /// <summary>
        /// Returns the shared dictionary itself, not a copy, and reading it does not take syncRoot.
        /// </summary>
        internal static IDictionary<ISuspendable, int> be_
        {
            get { return suspendCounts; }
        }

        public object Tag
        {
            get { return tag; }
        }

        internal static bool CopyBuilder(ISuspendable suspendable)
        {
            bool isSuspended;

            lock (syncRoot)
            {
                isSuspended = suspendCounts.ContainsKey(suspendable) && suspendCounts[suspendable] != 0;
            }

            return isSuspended;
        }

        private static void IncrementSuspendCount(ISuspendable suspendable)
        {
            var dictionary = suspendCounts;
            var key = suspendable;

            dictionary[key] = dictionary[key] + 1;
        }
        private static int DecrementSuspendCount(ISuspendable suspendable)
        {
            int count = suspendCounts[suspendable];
            --count;
            suspendCounts[suspendable] = count;
            return count;
        }
    }
}
