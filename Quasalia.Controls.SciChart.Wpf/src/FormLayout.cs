/*
 * Flags backed by uint so that sessionDisposed, bit 31 at 2147483648, fits. Most members are
 * single bits, and the last five are named combinations of them.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    [Flags]
    internal enum FormLayout : uint
    {
        firstFont = 0,
        currentValues = 1,
        currentId = 2,
        containerInstance = 4,
        /// <summary>
        /// 6 is currentId plus containerInstance, so a test for lineList needs both bits set.
        /// </summary>
        lineList = 6,
        parentQuery = 8, // 0x00000008
        lastNames = 16, // 0x00000010
        logCount = 32, // 0x00000020
        sessionToken = 64, // 0x00000040
        colorEnabled = 128, // 0x00000080
        nextNode = 256, // 0x00000100
        categoryCount = 512, // 0x00000200
        captionLength = 1024, // 0x00000400
        categoryHandle = 2048, // 0x00000800
        nextCategory = 4096, // 0x00001000
        rootContainer = 8192, // 0x00002000
        wrapperSet = 16384, // 0x00004000
        reasonAvailable = 32768, // 0x00008000
        logPosition = 65536, // 0x00010000
        propStoreCount = 131072, // 0x00020000
        optionsToken = 262144, // 0x00040000
        addressPosition = 524288, // 0x00080000
        generatorToken = 1048576, // 0x00100000
        timerAvailable = 2097152, // 0x00200000
        userDataPosition = 4194304, // 0x00400000
        managerPosition = 8388608, // 0x00800000
        idHeader = 16777216, // 0x01000000
        previousCategory = 33554432, // 0x02000000
        outputHeader = 67108864, // 0x04000000
        optionsHandle = 134217728, // 0x08000000
        fontCollection = 268435456, // 0x10000000
        nextCancel = 536870912, // 0x20000000
        propStoreList = 1073741824, // 0x40000000
        sessionDisposed = 2147483648, // 0x80000000
        /// <summary>
        /// 36352 is reasonAvailable, categoryHandle, captionLength and categoryCount (32768 + 2048
        /// + 1024 + 512). messageDisposed adds optionsToken to that set, and optionsList is
        /// previousCategory, propStoreCount and nextNode.
        /// </summary>
        addressSet = 36352,
        messageDisposed = 298496,
        filterHeader = 302182720,
        childHandler = 641728512,
        optionsList = 33685760,
    }
}
