namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    ///   Runs an action for a range of indices on several threads.
    /// </summary>
    internal class IconStack 
    {
        /// <summary>
        ///   Invokes the action once for every index from the start (inclusive) to the end (exclusive), using one worker per processor.
        /// </summary>
        internal static void For(int fromInclusive, int toExclusive, System.Action<int> body)
        {
            var workerCount = System.Environment.ProcessorCount;
            // Starts one below the range because Increment returns the new value, so the first
            // index claimed is fromInclusive.
            var index = fromInclusive - 1;

            var worker = new System.Action(delegate
            {
                int current;
                // Each index goes to exactly one worker, in no fixed order. An empty range calls
                // body zero times.
                while ((current = System.Threading.Interlocked.Increment(ref index)) < toExclusive)
                {
                    body(current);
                }
            });

            var results = new System.IAsyncResult[workerCount];
            for (var i = 0; i < workerCount; ++i)
            {
                results[i] = worker.BeginInvoke(null, null);
            }
            for (var j = 0; j < workerCount; ++j)
            {
                // Blocks until this worker ends and rethrows any exception that body raised.
                worker.EndInvoke(results[j]);
            }
        }
    }
}
