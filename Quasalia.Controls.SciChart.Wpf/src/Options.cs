/*
 * Counts nested update suspensions for each ISuspendable target in one process-wide dictionary,
 * guarded by a single lock. Each Options instance adds one to its target's count when constructed
 * and removes one when disposed. Only the Dispose that brings the count to zero drops the entry
 * and calls ResumeUpdates on the target.
 */
using Quasalia.Controls.SciChart.Visuals;
using System;
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal class Options : IDisposable, IUpdateSuspender
	{
		private readonly object tag;
		private readonly ISuspendable target;
		private bool resumeTargetOnDispose;
		/// <summary>
		/// Shared by every instance; a target has an entry only while at least one of its guards is
		/// still undisposed.
		/// </summary>
		private static readonly IDictionary<ISuspendable, int> suspendCounts = new Dictionary<ISuspendable, int>();
		private static readonly object syncRoot = new object();

		internal Options(ISuspendable target, object tag) : this(target)
		{
			this.tag = tag;
		}

		internal Options(ISuspendable target)
		{
			ResumeTargetOnDispose = true;
			this.target = target;
			lock (syncRoot)
			{
				if (!suspendCounts.ContainsKey(this.target))
				{
					suspendCounts.Add(this.target, 0);
				}
				IncrementCount(this.target);
			}
		}

		public bool IsSuspended
		{
			get
			{
				return ViewReference(target);
			}
		}

		public bool ResumeTargetOnDispose
		{
			get
			{
				return resumeTargetOnDispose;
			}
			set
			{
				resumeTargetOnDispose = value;
			}
		}

		public void Dispose()
		{
			lock (syncRoot)
			{
				// The target hears about every release, not only the last one, before the shared
				// count is checked.
				target.DecrementSuspend();
				if (DecrementCount(target) == 0)
				{
					suspendCounts.Remove(target);
					target.ResumeUpdates(this);
				}
			}
		}

		internal static IDictionary<ISuspendable, int> be_
		{
			get
			{
				return suspendCounts;
			}
		}

		public object Tag
		{
			get
			{
				return tag;
			}
		}

		internal static bool ViewReference(ISuspendable target)
		{
			lock (syncRoot)
			{
				// A target that was never suspended, or whose entry was removed, reports false
				// instead of throwing.
				return suspendCounts.ContainsKey(target) && suspendCounts[target] != 0;
			}
		}

		private static void IncrementCount(ISuspendable target)
		{
			suspendCounts[target] = suspendCounts[target] + 1;
		}

		private static int DecrementCount(ISuspendable target)
		{
			int count = suspendCounts[target] - 1;
			suspendCounts[target] = count;
			return count;
		}
	}
}
