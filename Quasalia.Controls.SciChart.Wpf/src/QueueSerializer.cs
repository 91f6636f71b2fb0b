/*
 * A flags enumeration: most members are distinct single bits and zero is the empty set, so values
 * combine with bitwise OR and are tested with AND.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    [System.Flags]
    internal enum QueueSerializer
    {
        firstFont = 0,
        currentValues = 1,
        currentId = 2,
        containerInstance = 4,
        lineList = 8,
        parentQuery = 16,
        lastNames = 32,
        logCount = 64,
        sessionToken = 128,
        colorEnabled = 256,
        nextNode = 512,
        categoryCount = 1024,
        captionLength = 2048,
        categoryHandle = 4096,
        nextCategory = 8192,
        rootContainer = 16384,
        wrapperSet = 32768,
        reasonAvailable = 65536,
        logPosition = 131072,
        propStoreCount = 262144,
        optionsToken = 524288,
        addressPosition = 1048576,
        generatorToken = 2097152,
        timerAvailable = 4194304,
        userDataPosition = 8388608,
        managerPosition = 16777216,
        idHeader = 33554432,
        previousCategory = 67108861,
        /// <summary>
        /// 26496 is 128 + 256 + 512 + 1024 + 8192 + 16384, so it equals sessionToken, colorEnabled,
        /// nextNode, categoryCount, nextCategory and rootContainer OR'd together.
        /// </summary>
        outputHeader = 26496
    }
}
