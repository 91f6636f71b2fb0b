/*
 * Defines a bit-flag set in which each named member from windowCache to reason holds its own power
 * of two, from 0x1 to 0x2000000. Values combine with bitwise OR and are tested with AND.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    [Flags]
    internal enum VectorProvider
    {
        /// <summary>
        /// Because this member is zero it has no bits set, so HasFlag(uriInstance) returns true for
        /// every value.
        /// </summary>
        uriInstance = 0x0,
        windowCache = 0x1,
        lastKeywords = 0x2,
        categoryDisposed = 0x4,
        fontSet = 0x8,
        addressHandle = 0x10,
        filterCache = 0x20,
        timerPosition = 0x40,
        childPath = 0x80,
        keywordsMap = 0x100,
        variableCollection = 0x200,
        lineCount = 0x400,
        cancelID = 0x800,
        nameLength = 0x1000,
        versionMap = 0x2000,
        activeId = 0x4000,
        versionList = 0x8000,
        currentUserData = 0x10000,
        wrapperPosition = 0x20000,
        generatorAvailable = 0x40000,
        cancelToken = 0x80000,
        categoryAvailable = 0x100000,
        addressCollection = 0x200000,
        parentWindow = 0x400000,
        parentMessage = 0x800000,
        windowList = 0x1000000,
        reason = 0x2000000,
        /// <summary>
        /// Unlike the members above, these two are not single powers of two. A test against either
        /// one needs all of its bits to be set.
        /// </summary>
        syncObjectHeader = 67108861,
        parentValues = 26496
    }
}
