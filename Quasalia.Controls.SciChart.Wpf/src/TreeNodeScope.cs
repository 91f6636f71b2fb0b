/*
 * Values 0, 1 and 2 are followed by single bits from 4 up to 0x40000000, so every nonzero member
 * is one bit. The type lacks the Flags attribute, so ToString prints any unnamed combination as a
 * plain number.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal enum TreeNodeScope
	{
		uriInstance,
		windowCache,
		lastKeywords,
		categoryDisposed = 4,
		fontSet = 8,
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
		syncObjectHeader = 0x4000000,
		parentValues = 0x8000000,
		outputAvailable = 0x10000000,
		firstMessage = 0x20000000,
		categoryHandle = 0x40000000
	}
}
