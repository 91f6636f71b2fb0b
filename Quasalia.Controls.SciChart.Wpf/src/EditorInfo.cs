namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Every member after the zero value is a distinct power of two, from 1 up to 0x40000000.
    /// </summary>
    internal enum EditorInfo
    {
        /// <summary>
        /// The zero value stands for no bits set. OR-ing members together builds combinations, and
        /// testing one member requires a bitwise AND.
        /// </summary>
        firstFont = 0,
        currentValues = 1,
        currentId = 2,
        containerInstance = 4,
        lineList = 8,
        parentQuery = 16, // 0x00000010
        lastNames = 32, // 0x00000020
        logCount = 64, // 0x00000040
        sessionToken = 128, // 0x00000080
        colorEnabled = 256, // 0x00000100
        nextNode = 512, // 0x00000200
        categoryCount = 1024, // 0x00000400
        captionLength = 2048, // 0x00000800
        categoryHandle = 4096, // 0x00001000
        nextCategory = 8192, // 0x00002000
        rootContainer = 16384, // 0x00004000
        wrapperSet = 32768, // 0x00008000
        reasonAvailable = 65536, // 0x00010000
        logPosition = 131072, // 0x00020000
        propStoreCount = 262144, // 0x00040000
        optionsToken = 524288, // 0x00080000
        addressPosition = 1048576, // 0x00100000
        generatorToken = 2097152, // 0x00200000
        timerAvailable = 4194304, // 0x00400000
        userDataPosition = 8388608, // 0x00800000
        managerPosition = 16777216, // 0x01000000
        idHeader = 33554432, // 0x02000000
        previousCategory = 67108864, // 0x04000000
        outputHeader = 134217728, // 0x08000000
        optionsHandle = 268435456, // 0x10000000
        fontCollection = 536870912, // 0x20000000
        /// <summary>
        /// The highest member is bit 30. The enum's underlying type is int, so bit 31 would make
        /// the value negative.
        /// </summary>
        nextCancel = 1073741824, // 0x40000000
    }
}
