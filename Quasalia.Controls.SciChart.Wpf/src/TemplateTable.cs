/*
 * Tracks two facts about a column of values as it is edited: ny says no value is smaller than the
 * one before it, and nz says in addition that every gap equals the first gap. Each edit method is
 * told what changed and rechecks only the affected values, so a cleared flag stays false until
 * ResolveImage() sets both again and forgets the cached first gap. Every place that clears ny also
 * clears nz, so nz true implies ny true. Gaps come from math.ResolveImage(later, earlier), and a
 * gap below math.BuildMenuItem counts as descending; CopyBuilder and JoinControl report the flags.
 */
using Quasalia.Controls.SciChart.Model.DataSeries;
using System.Collections;
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class TemplateTable<TX> : TreeNodeQueue<TX> where TX : System.IComparable
    {
        /// <summary>
        /// Ascending flag: equal neighbours keep it true, only a smaller value clears it.
        /// </summary>
        protected bool ny;
        /// <summary>
        /// Even-spacing flag: true while every checked gap matches firstDiff.
        /// </summary>
        protected bool nz;
        private TX firstDiff;
        /// <summary>
        /// Kept separately because default(TX) could itself be a genuine gap value.
        /// </summary>
        private bool hasFirstDiff;

        /// <summary>
        /// One math helper per closed TX type, shared by every instance of that type.
        /// </summary>
        private static readonly ComponentEventArgs<TX> math = MethodList.CopyBuilder<TX>();

        public TemplateTable()
        {
            ny = true;
            nz = true;
        }

        public bool CopyBuilder
        {
            get { return ny; }
        }

        public bool JoinControl
        {
            get { return nz; }
        }

        /// <summary>
        /// Clears only nz and leaves ny untouched; only ResolveImage() sets nz back.
        /// </summary>
        public void PublishStub()
        {
            nz = false;
        }

        /// <summary>
        /// Checks the value already stored at index against index - 1; newValue itself is never
        /// read. Example: with 1, 2, 3 stored and 2 appended at index 3, 2 &lt; 3 clears both
        /// flags.
        /// </summary>
        private void CheckValueAt(IList<TX> values, TX newValue, int index)
        {
            TX diff;
            if (ny && index > 0)
            {
                TX current = values[index];
                TX previous = values[index - 1];
                if (current.CompareTo(previous) < 0)
                {
                    // descending or not monotonic
                    ny = false;
                    nz = false;
                }
            }
            // Spacing needs two gaps, so indexes 0 and 1 are skipped; the gap from values[0] to
            // values[1] is cached on first use as the reference.
            if (nz && index > 1)
            {
                if (!hasFirstDiff)
                {
                    firstDiff = math.ResolveImage(values[1], values[0]);
                    hasFirstDiff = true;
                }

                diff = math.ResolveImage(values[index], values[index - 1]);
                if (!diff.Equals(firstDiff))
                {
                    nz = false;
                }
            }
        }

        /// <summary>
        /// assume added to end of list
        /// </summary>
        public virtual void BuildMenuItem(ISeriesColumn<TX> values, TX newValue)
        {
            // The last index is taken as the new value's position, so it must be appended before
            // this call.
            IList<TX> list = values;
            int lastIndex = list.Count - 1;
            CheckValueAt(values, newValue, lastIndex);
        }

        /// <summary>
        /// assume rest added to end
        /// </summary>
        public virtual void ShowOptions(ISeriesColumn<TX> values, int startIndex, IEnumerable<TX> newValues)
        {
            // Scans newValues pairwise, starting from the stored value before startIndex when
            // there is one; with startIndex 0 the first new value only seeds previous.
            IList<TX> list = values;
            TX previous = default(TX);
            bool hasPrevious = false;
            if (startIndex != 0)
            {
                previous = list[startIndex - 1];
                hasPrevious = true;
            }
            foreach (TX current in newValues)
            {
                if (!hasPrevious)
                {
                    previous = current;
                    hasPrevious = true;
                    continue;
                }
                if (ny && current.CompareTo(previous) < 0)
                {
                    // descending or not monotonic
                    ny = false;
                    nz = false;
                    // Both flags are now false, so the remaining values need no check.
                    break;
                }
                if (nz)
                {
                    TX diff = math.ResolveImage(current, previous);
                    // With no cached gap yet, the first gap seen here, which may lie between
                    // list[startIndex - 1] and the first new value, becomes the reference.
                    if (!hasFirstDiff)
                    {
                        firstDiff = diff;
                        hasFirstDiff = true;
                    }
                    else if (!firstDiff.Equals(diff))
                    {
                        nz = false;
                    }
                }

                previous = current;
            }
        }

        /// <summary>
        /// supports insert or append
        /// </summary>
        public virtual void ResolveGroup(ISeriesColumn<TX> values, int index, TX newValue)
        {
            // Nothing more can change once both flags are false.
            if (ny || nz)
            {
                IList<TX> list = values;
                int count = list.Count;
                // Front insert: the gap from newValue to list[1] must not be negative, and under
                // nz it must equal the gap from list[1] to list[2]; firstDiff is not updated, and
                // with fewer than two values nothing is checked.
                if (index == 0)
                {
                    if (count > 1)
                    {
                        TX second = list[1];
                        TX diff = math.ResolveImage(second, newValue);
                        TX zero = math.BuildMenuItem;
                        if (diff.CompareTo(zero) < 0)
                        {
                            // descending or not monotonic
                            ny = false;
                            nz = false;
                            return;
                        }
                        if (nz && count > 2 && !diff.Equals(math.ResolveImage(list[2], second)))
                        {
                            nz = false;
                            return;
                        }
                    }
                }
                else if (index >= count - 1)
                {
                    // Appending at or past the last index goes through the virtual BuildMenuItem,
                    // so a subclass override applies.
                    BuildMenuItem(values, newValue);
                    return;
                }
                else
                {
                    // A middle insert clears nz without computing gaps; only ordering against the
                    // neighbours at index - 1 and index + 1 is checked.
                    nz = false;
                    if (ny)
                    {
                        if (index > 0)
                        {
                            TX previous = list[index - 1];
                            if (previous.CompareTo(newValue) > 0)
                            {
                                ny = false;
                            }
                        }
                        // Example: 1, 4, 3, 5 with 4 at index 1 passes 1 <= 4, but list[2] = 3 < 4
                        // clears ny.
                        if (index < count - 1)
                        {
                            if (list[index + 1].CompareTo(newValue) < 0)
                            {
                                ny = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// supports replace
        /// </summary>
        public virtual void TestSelection(ISeriesColumn<TX> values, int startIndex, int count, IEnumerable<TX> newValues)
        {
            IList<TX> list = values;
            int listCount = list.Count;

            // A range that ends at the last element is rechecked like an append, from listCount -
            // count, which equals startIndex.
            if (startIndex + count == listCount)
            {
                ShowOptions(values, listCount - count, newValues);
                return;
            }

            // Replacing from the front re-derives firstDiff from list[0] and list[1] before
            // checking later gaps; with fewer than two values nothing is checked.
            if (startIndex == 0)
            {
                // replace first item
                if (listCount > 1)
                {
                    TX previous = list[1];
                    TX diff = math.ResolveImage(previous, list[0]);
                    firstDiff = diff;
                    hasFirstDiff = true;
                    if (diff.CompareTo(math.BuildMenuItem) < 0)
                    {
                        ny = false;
                        nz = false;
                        return;
                    }
                    // Gaps are rechecked through the replaced range and up to two following
                    // values, where they exist.
                    for (int i = 2; i <= count + 1 && i < listCount; i++)
                    {
                        // Example: count 2 in a list of 10 runs i = 2 and 3, checking list[1] to
                        // list[2] and list[2] to list[3].
                        TX current = list[i];
                        TX nextDiff = math.ResolveImage(current, previous);
                        previous = current;
                        if (nextDiff.CompareTo(math.BuildMenuItem) < 0)
                        {
                            ny = false;
                            nz = false;
                            return;
                        }
                        if (nz)
                        {
                            if (!nextDiff.Equals(diff))
                            {
                                nz = false;
                                return;
                            }
                            diff = nextDiff;
                        }
                    }
                    return;
                }
            }
            else
            {
                // Replacing a middle range clears nz without checking gaps; ordering is checked
                // through list[startIndex + count], the first value after the range.
                nz = false;
                if (ny)
                {
                    TX previous = list[startIndex - 1];
                    // Example: startIndex 3 and count 2 compare list[3], list[4] and list[5] each
                    // with its predecessor, starting from list[2].
                    for (int end = startIndex + count + 1, i = startIndex; i < end; i++)
                    {
                        TX current = list[i];
                        if (current.CompareTo(previous) < 0)
                        {
                            ny = false;
                            return;
                        }
                        previous = current;
                    }
                }
            }
        }

        /// <summary>
        /// Restores the state of a new tracker, both flags true and no cached gap, so later checks
        /// start over.
        /// </summary>
        public void ResolveImage()
        {
            ny = true;
            nz = true;
            hasFirstDiff = false;
        }
    }
}
