/*
 * Bit-flag set over uint, so the top bit 0x80000000 fits. Zero is the empty set, most members are
 * single bits, and a few are unions of them for testing several bits at once.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
	[Flags]
	internal enum DeploymentHelper : uint
	{
		uriInstance = 0u,
		windowCache = 1u,
		lastKeywords = 2u,
		categoryDisposed = 4u,
		/// <summary>
		/// Equals lastKeywords | categoryDisposed (2 | 4), not a bit of its own.
		/// </summary>
		fontSet = 6u,
		addressHandle = 8u,
		filterCache = 0x10u,
		timerPosition = 0x20u,
		childPath = 0x40u,
		keywordsMap = 0x80u,
		variableCollection = 0x100u,
		lineCount = 0x200u,
		cancelID = 0x400u,
		nameLength = 0x800u,
		versionMap = 0x1000u,
		activeId = 0x2000u,
		versionList = 0x4000u,
		currentUserData = 0x8000u,
		wrapperPosition = 0x10000u,
		generatorAvailable = 0x20000u,
		cancelToken = 0x40000u,
		categoryAvailable = 0x80000u,
		addressCollection = 0x100000u,
		parentWindow = 0x200000u,
		parentMessage = 0x400000u,
		windowList = 0x800000u,
		reason = 0x1000000u,
		syncObjectHeader = 0x2000000u,
		parentValues = 0x4000000u,
		outputAvailable = 0x8000000u,
		firstMessage = 0x10000000u,
		categoryHandle = 0x20000000u,
		sessionCollection = 0x40000000u,
		firstLog = 0x80000000u,
		/// <summary>
		/// 0x8E00 is currentUserData | nameLength | cancelID | lineCount, and previousCancel adds
		/// cancelToken to that.
		/// </summary>
		wrapperSet = 0x8E00u,
		previousCancel = 0x48E00u,
		previousFont = 0x1202F140u,
		syncObjectHandle = 0x26400000u,
		windowCount = 0x2020100u
	}
}
