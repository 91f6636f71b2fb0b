/*
 * Tracks two facts about a series column as it changes: whether its values are sorted ascending
 * (pm) and whether consecutive values are evenly spaced (pn). Callers report each append, range
 * append, single-value change and range insert. Each check looks only at values near the change
 * and can only clear flags, so a flag stays false until GenerateAssembly resets both. Differences
 * come from a shared arithmetic helper, whose GenerateAssembly(a, b) the code treats as the
 * difference a minus b. DialogSerializer specialises the tracker for double.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System.Collections.Generic;

    using Quasalia.Controls.SciChart.Model.DataSeries;

    internal class TemplateQueue<T> : DirectorySerializer<T>
        where T : System.IComparable
    {
        #region Static

        /// <summary>
        /// This field is static per closed T, so all trackers for one element type share the same
        /// arithmetic helper.
        /// </summary>
        private static readonly ActivityStack<T> arithmetic = RegistrySet.ViewReference<T>();

        #endregion

        /// <summary>
        /// Sorted-ascending flag. Every path that clears it also clears pn, so pn true always
        /// implies pm true.
        /// </summary>
        protected bool pm;
        protected bool pn;
        /// <summary>
        /// Set from the first difference that is measured; later differences are only compared with
        /// it.
        /// </summary>
        private T spacing;
        private bool hasSpacing;

        public TemplateQueue() {
            this.pm = true;
            this.pn = true;
        }

        #region DirectorySerializer<T>

        public bool ViewReference
        {
            get { return this.pm; }
        }

        public bool SelectClient
        {
            get { return this.pn; }
        }

        /// <summary>
        /// Clears only the spacing flag and leaves the sort flag as it is.
        /// </summary>
        public void EnableStream() {
            this.pn = false;
        }

        /// <summary>
        /// Checks just the newest element against its predecessor, so it must run after the value
        /// is in the list. For 0, 2, 4 the first pair fixes spacing at 2 and pn is kept; appending
        /// 7 gives a difference of 3, not 2, and clears pn.
        /// </summary>
        private void SearchOptions(IList<T> values, T value, int lastIndex)
        {
            if (this.pm && lastIndex > 0)
            {
                if (values[lastIndex].CompareTo(values[lastIndex - 1]) < 0) {
                    this.pm = false;
                    this.pn = false;
                }
            }

            // Spacing needs at least three elements, so it is not checked until lastIndex reaches
            // 2.
            if (this.pn && lastIndex > 1) {
                if (!this.hasSpacing) {
                    this.spacing = TemplateQueue<T>.arithmetic.GenerateAssembly(values[1], values[0]);
                    this.hasSpacing = true;
                }
                T difference = TemplateQueue<T>.arithmetic.GenerateAssembly(values[lastIndex], values[lastIndex - 1]);
                // Equals is an exact comparison, so for floating-point types a rounding difference
                // also clears pn.
                if (!difference.Equals(this.spacing)) {
                    this.pn = false;
                }
            }
        }

        public virtual void SearchOptions(ISeriesColumn<T> values, T value)
        {
            // The implicit conversion shows that ISeriesColumn<T> is an IList<T>, and the last
            // index is taken after the append.
            IList<T> list = values;
            int lastIndex = list.Count - 1;
            this.SearchOptions(values, value, lastIndex);
        }

        /// <summary>
        /// Checks a run of appended values that starts at startIndex, pairing the first new value
        /// with the existing element before it. With existing values 1, 2 and new values 3, 5 the
        /// gaps are 1 and then 2, so pn is cleared while pm stays true.
        /// </summary>
        public virtual void HideDialog(
            ISeriesColumn<T> values,
            int startIndex,
            IEnumerable<T> newValues)
        {
            IList<T> list = values;

            T previous = default(T);
            bool hasPrevious = false;

            if (startIndex != 0) {
                previous = list[startIndex - 1];
                hasPrevious = true;
            }
            T current;
            using (System.Collections.Generic.IEnumerator<T> enumerator = newValues.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    current = enumerator.Current;

                    // At the very start of the series the first value has nothing to compare with,
                    // so it only becomes the previous value.
                    if (!hasPrevious) {
                        previous = current;
                        hasPrevious = true;
                        continue;
                    }

                    if (this.pm && current.CompareTo(previous) < 0) {
                        this.pm = false;
                        this.pn = false;
                        // Once the values are unsorted both flags are false and nothing further
                        // can change, so the loop stops.
                        break;
                    }
                    if (this.pn) {
                        T difference = TemplateQueue<T>.arithmetic.GenerateAssembly(current, previous);
                        if (!this.hasSpacing) {
                            this.spacing = difference;
                            this.hasSpacing = true;
                        } else if (!this.spacing.Equals(difference)) {
                            this.pn = false;
                        }
                    }
                    previous = current;
                }
            }
        }

        /// <summary>
        /// Handles one value at index. Position 0 is checked against the elements after it, the
        /// last index is treated as an append, and any middle position clears pn and
        /// checks only the neighbours for order. Nothing is done when both flags are already false.
        /// </summary>
        public virtual void DeployToolbar(ISeriesColumn<T> values, int index, T value)
        {
            if (this.pm || this.pn) {
                IList<T> list = values;
                int count = list.Count;

                if (index == 0) {
                    if (count > 1) {
                        T next = list[1];
                        T difference = TemplateQueue<T>.arithmetic.GenerateAssembly(next, value);
                        if (difference.CompareTo(TemplateQueue<T>.arithmetic.SearchOptions) < 0) {
                            this.pm = false;
                            this.pn = false;
                            return;
                        }
                        // At index 0 in 1, 3, 5 the differences are 2 and 2, so pn survives. A
                        // third element is needed for this comparison.
                        if (this.pn && count > 2 && !difference.Equals(TemplateQueue<T>.arithmetic.GenerateAssembly(list[2], next))) {
                            this.pn = false;
                            return;
                        }
                    }
                } else if (index >= count - 1) {
                    this.SearchOptions(values, value);
                    return;
                } else {
                    // A middle value changes two gaps at once, so the spacing is not rechecked and
                    // pn is simply cleared.
                    this.pn = false;
                    if (this.pm) {
                        if (index > 0) {
                            T previous = list[index - 1];
                            if (previous.CompareTo(value) > 0) {
                                this.pm = false;
                            }
                        }
                        if (index < count - 1) {
                            if (list[index + 1].CompareTo(value) < 0) {
                                this.pm = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the inserted block from the list, so the values must already be in it and Count
        /// includes them.
        /// </summary>
        public virtual void HideStore(ISeriesColumn<T> values, int index, int insertedCount, IEnumerable<T> newValues)
        {
            IList<T> list = values;
            int count = list.Count;

            // A block that ends at the last element is checked as an append starting at count -
            // insertedCount. This return also keeps index + insertedCount below count for the loop
            // further down.
            if (index + insertedCount == count) {
                this.HideDialog(values, count - insertedCount, newValues);
                return;
            }

            // With fewer than two elements nothing is checked at the front. Otherwise spacing
            // restarts from list[1] - list[0], and the loop compares pairs up to index
            // insertedCount + 1, where it exists.
            if (index == 0) {
                if (count > 1) {
                    T previous = list[1];
                    T difference = TemplateQueue<T>.arithmetic.GenerateAssembly(previous, list[0]);
                    if (difference.CompareTo(TemplateQueue<T>.arithmetic.SearchOptions) < 0) {
                        this.pm = false;
                        this.pn = false;
                        return;
                    }

                    this.spacing = difference;
                    this.hasSpacing = true;

                    for (int i = 2; i <= insertedCount + 1 && i < count; i++) {
                        T current = list[i];
                        T currentDifference = TemplateQueue<T>.arithmetic.GenerateAssembly(current, previous);
                        previous = current;

                        if (currentDifference.CompareTo(TemplateQueue<T>.arithmetic.SearchOptions) < 0) {
                            this.pm = false;
                            this.pn = false;
                            return;
                        }
                        if (this.pn) {
                            if (!currentDifference.Equals(difference)) {
                                this.pn = false;
                                return;
                            }
                            difference = currentDifference;
                        }
                    }
                    return;
                }
            } else {
                this.pn = false;
                if (this.pm) {
                    T previous = list[index - 1];

                    // Walks from the element before the block through the first element after it,
                    // so index 3 with insertedCount 2 compares list[2] through list[5].
                    for (int end = index + insertedCount + 1, i = index; i < end; i++)
                    {
                        T current = list[i];

                        if (current.CompareTo(previous) < 0) {
                            this.pm = false;
                            return;
                        }

                        previous = current;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the series as sorted and evenly spaced again.
        /// </summary>
        public void GenerateAssembly() {
            this.pm = true;
            this.pn = true;
            this.hasSpacing = false;
        }

        #endregion
    }

    internal partial class DialogSerializer : TemplateQueue<double>
    {
        private const double uriInstance = 0.000125;

        private double windowCache;
        private double lastKeywords;
        private bool pp;
        private double categoryDisposed;

        public DialogSerializer() {
        }

        public override void SearchOptions(ISeriesColumn<double> values, double value)
        {
            // Uses the same last index as the base method, with Count read through
            // ICollection<double>.
            this.SearchOptions(values, value, ((ICollection<double>)values).Count - 1);
        }
    }
}
