/*
 * Loads a font description from a text file into metrics and per-character glyph outlines, and can
 * draw a labelled specimen of the font onto an ActivatorQueue. CopyBuilder(path) reads the file
 * and hands it to bqw. bqw cuts out a header, a face section, a missing-glyph section and then
 * every glyph section with one forward-moving cursor, reading attributes from each by marker names
 * that PageScope.CopyBuilder returns. ParseGlyph turns each glyph's path string of single-letter
 * commands into calls on an IconQueue outline. The glyph table is keyed by character code and
 * answers outline and advance lookups.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Text.RegularExpressions;

	using System;

	internal class DockingPaneEditor
	{
		private string fontId;

		/// <summary>
		/// ParseGlyph uses this for any glyph without its own advance attribute, so bqw reads it
		/// before parsing any glyph.
		/// </summary>
		private int defaultAdvance;

		private string familyName;

		private int fontWeight;

		private string fontStretch;

		private int unitsPerEm;

		private DockingPaneEditor.Classification classification;

		/// <summary>
		/// These face metrics are read by bqw and exposed through the properties below. Each stays
		/// 0 if its attribute is absent or not an integer.
		/// </summary>
		private int ascent;

		private int descent;

		private int xHeight;

		private int capHeight;

		/// <summary>
		/// Filled from four space-separated integers, in the order firstFont, currentValues,
		/// currentId, containerInstance.
		/// </summary>
		private SelectionConverter boundingBox;

		private int underlineThickness;

		private int underlinePosition;

		private string unicodeRange;

		private DockingPaneEditor.Glyph missingGlyph;

		/// <summary>
		/// Only codes above 0 are stored. Lookups by char use the character's numeric value as the
		/// key.
		/// </summary>
		private Dictionary<int, DockingPaneEditor.Glyph> glyphs = new Dictionary<int, DockingPaneEditor.Glyph>();

		private Dictionary<char, Dictionary<char, int>> kerning = new Dictionary<char, Dictionary<char, int>>();

		public DockingPaneEditor()
		{
		}

		/// <summary>
		/// NextNumber uses this pattern to find the next number in a path string from a given
		/// offset.
		/// </summary>
		private static Regex numberPattern = new Regex(PageScope.CopyBuilder(581438));

		public int Ascent
		{
			get
			{
				return this.ascent;
			}
		}

		public int JoinControl
		{
			get
			{
				return this.descent;
			}
		}

		public int BuildMenuItem
		{
			get
			{
				return this.xHeight;
			}
		}

		public int ShowOptions
		{
			get
			{
				return this.capHeight;
			}
		}

		public SelectionConverter BoundingBox
		{
			get
			{
				return this.boundingBox;
			}
		}

		public int ResolveGroup
		{
			get
			{
				return this.underlineThickness;
			}
		}

		public int TestSelection
		{
			get
			{
				return this.underlinePosition;
			}
		}

		public int PublishStub
		{
			get
			{
				return this.unitsPerEm;
			}
		}

		private static string Between(string text, string start, string end)
		{
			int position = 0;

			return DockingPaneEditor.Between(text, start, end, ref position);
		}

		/// <summary>
		/// Finds start at or after position, returns the text between it and the next end, and
		/// moves position just past end, so repeated calls walk forward through the text. For
		/// example, with text "x&lt;abc&gt;y", start "&lt;a" and end "&gt;", it returns "bc" and
		/// position becomes 6. When start is absent it returns null and position is unchanged. When
		/// end is absent, the negative length makes Substring throw.
		/// </summary>
		private static string Between(string text, string start, string end, ref int position)
		{
			int startIndex = text.IndexOf(start, position);

			if (startIndex >= 0)
			{
				int endIndex = text.IndexOf(end, startIndex + start.Length);

				int length = endIndex - (startIndex + start.Length);

				position = endIndex + end.Length;

				return text.Substring(startIndex + start.Length, length);
			}

			return null;
		}

		private static string Attribute(string text, string name)
		{
			// Searches for the name joined to a fixed suffix, always starting from the beginning
			// of text, so the order of attributes inside a section does not matter.
			string value = DockingPaneEditor.Between(text, name + PageScope.CopyBuilder(580493), PageScope.CopyBuilder(580498));

			return value;
		}

		private static bool Attribute(string text, string name, out int value, ref int position)
		{
			string raw = DockingPaneEditor.Between(text, name + PageScope.CopyBuilder(580493), PageScope.CopyBuilder(580498), ref position);

			// A missing attribute gives null, which TryParse rejects, so the method returns false
			// with value 0. Callers that ignore the result keep that 0.
			if (int.TryParse(raw, NumberStyles.Number, null, out value))
			{
				return true;
			}

			return false;
		}

		private static bool Attribute(string text, string name, out int value)
		{
			int position = 0;

			return DockingPaneEditor.Attribute(text, name, out value, ref position);
		}

		public static DockingPaneEditor CopyBuilder(string path)
		{
			DockingPaneEditor editor = new DockingPaneEditor();

			string text;

			// The whole file is read and the reader is closed before any parsing starts.
			using (StreamReader reader = new StreamReader(path))
			{
				text = reader.ReadToEnd();
			}

			editor.bqw(text);

			return editor;
		}

		private static double NextNumber(string text, ref int position)
		{
			Match match = DockingPaneEditor.numberPattern.Match(text, position);

			string value = match.Value;

			// The cursor moves to the end of whatever the pattern matched, and the text is parsed
			// with the invariant culture, so '.' is the decimal point. Text that fails to parse
			// yields 0.
			position = match.Index + match.Length;

			double number;

			double.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number);

			return number;
		}

		private DockingPaneEditor.Glyph ParseGlyph(string text)
		{
			DockingPaneEditor.Glyph glyph = new DockingPaneEditor.Glyph();

			// A glyph without its own advance falls back to the face-wide default read from the
			// header.
			if (!DockingPaneEditor.Attribute(text, PageScope.CopyBuilder(580501), out glyph.Advance))
			{
				glyph.Advance = this.defaultAdvance;
			}

			glyph.Name = DockingPaneEditor.Attribute(text, PageScope.CopyBuilder(580524));

			string code = DockingPaneEditor.Attribute(text, PageScope.CopyBuilder(580545));

			if (code != null)
			{
				// A one-character code is taken as that character's numeric value. Longer codes
				// are tried as a decimal number, then as hexadecimal text between two markers.
				if (code.Length == 1)
				{
					glyph.Code = code[0];
				}
				else
				{
					string[] parts = code.Split(';');

					if (parts.Length > 1)
					{
						string[] overrideParts = code.Split(';');

						// A non-empty part after ';' throws NotImplementedException. A trailing
						// ';' alone passes on to the parses below.
						if (overrideParts[1].Length > 0)
						{
							throw new NotImplementedException(PageScope.CopyBuilder(580560));
						}
					}

					// If neither parse succeeds, Code stays 0, and bqw then leaves the glyph out
					// of the table.
					if (!int.TryParse(code, NumberStyles.Number, null, out glyph.Code))
					{
						string hex = DockingPaneEditor.Between(code, PageScope.CopyBuilder(580852), PageScope.CopyBuilder(6988));

						int.TryParse(hex, NumberStyles.HexNumber, null, out glyph.Code);
					}
				}
			}

			string path = DockingPaneEditor.Attribute(text, PageScope.CopyBuilder(580859));

			int position = 0;

			// point is the pen position being built for the current command, and last is the
			// position after the previous one. Lowercase commands combine the numbers they read
			// with last.
			ContextStack point = new ContextStack(0d, 0d);

			ContextStack last = new ContextStack(0d, 0d);

			// A glyph with no path is returned with an empty Outline.
			if (path == null || path.Length == 0)
			{
				return glyph;
			}

			while (position < path.Length)
			{
				char command = path[position];

				switch (command)
				{
					case ' ':
					case '\r':
					case '\n':
						// Whitespace only advances the cursor, because NextNumber finds numbers on
						// its own. A tab is not in this list and reaches the default case.
						position++;

						point = last;

						break;

					// Only the absolute move is handled here. The point read starts a new contour
					// in the outline.
					case 'M':
						position++;

						point.firstFont = DockingPaneEditor.NextNumber(path, ref position);

						point.currentValues = DockingPaneEditor.NextNumber(path, ref position);

						glyph.Outline.CopyPane(point.firstFont, point.currentValues);

						break;

					// x stays at last.firstFont and only y is read. After a point at y 20, "v30"
					// gives y 50 while "V30" gives y 30. ExitReference receives only y.
					case 'v':
					case 'V':
						position++;

						point.firstFont = last.firstFont;

						point.currentValues = DockingPaneEditor.NextNumber(path, ref position);

						if (command == 'v')
						{
							point.currentValues = point.currentValues + last.currentValues;
						}

						glyph.Outline.ExitReference(point.currentValues);

						break;

					// This mirrors the vertical case: y is kept, x is read, adjusted by last for
					// 'h', and only x goes to InsertDeployment.
					case 'h':
					case 'H':
						position++;

						point.currentValues = last.currentValues;

						point.firstFont = DockingPaneEditor.NextNumber(path, ref position);

						if (command == 'h')
						{
							point.firstFont = point.firstFont + last.firstFont;
						}

						glyph.Outline.InsertDeployment(point.firstFont);

						break;

					// For 'l', the point read is combined with last through
					// ContextStack.InsertDeployment before SortAspect receives it.
					case 'l':
					case 'L':
						position++;

						point.firstFont = DockingPaneEditor.NextNumber(path, ref position);

						point.currentValues = DockingPaneEditor.NextNumber(path, ref position);

						if (command == 'l')
						{
							point = ContextStack.InsertDeployment(point, last);
						}

						glyph.Outline.SortAspect(point.firstFont, point.currentValues);

						break;

					// Reads four numbers, control point then end point. For 'q', both are combined
					// with last, and only the end point becomes the new last.
					case 'q':
					case 'Q':
						{
							position++;

							ContextStack control = default(ContextStack);

							control.firstFont = DockingPaneEditor.NextNumber(path, ref position);

							control.currentValues = DockingPaneEditor.NextNumber(path, ref position);

							point.firstFont = DockingPaneEditor.NextNumber(path, ref position);

							point.currentValues = DockingPaneEditor.NextNumber(path, ref position);

							if (command == 'q')
							{
								control = ContextStack.InsertDeployment(control, last);

								point = ContextStack.InsertDeployment(point, last);
							}

							glyph.Outline.ChangeCondition(control.firstFont, control.currentValues, point.firstFont, point.currentValues);

							break;
						}

					// Reads only an end point, combined with last for 't', and passes it to
					// CloneConnection.
					case 't':
					case 'T':
						position++;

						point.firstFont = DockingPaneEditor.NextNumber(path, ref position);

						point.currentValues = DockingPaneEditor.NextNumber(path, ref position);

						if (command == 't')
						{
							point = ContextStack.InsertDeployment(point, last);
						}

						glyph.Outline.CloneConnection(point.firstFont, point.currentValues);

						break;

					// ReduceToolbox closes the contour in the outline, and the pen position stays
					// at last.
					case 'Z':
					case 'z':
						position++;

						point = last;

						glyph.Outline.ReduceToolbox();

						break;

					// Any other character, lowercase 'm' included, throws NotImplementedException
					// with that character in the message.
					default:

						throw new NotImplementedException(PageScope.CopyBuilder(580862) + command + PageScope.CopyBuilder(580911));
				}

				// Every handled case, whitespace included, ends by making point the new last.
				last = point;
			}

			return glyph;
		}

		public void bqw(string text)
		{
			// This one cursor is shared by every sectioned Between call below. The header must
			// therefore come before the face section, the face section before the missing glyph,
			// and that before all glyph entries.
			int position = 0;

			string header = DockingPaneEditor.Between(text, PageScope.CopyBuilder(580916), PageScope.CopyBuilder(580927), ref position);

			this.fontId = DockingPaneEditor.Attribute(header, PageScope.CopyBuilder(580930));

			// The default advance has to be known before any ParseGlyph call below.
			DockingPaneEditor.Attribute(header, PageScope.CopyBuilder(580501), out this.defaultAdvance);

			string face = DockingPaneEditor.Between(text, PageScope.CopyBuilder(580935), PageScope.CopyBuilder(580956), ref position);

			this.familyName = DockingPaneEditor.Attribute(face, PageScope.CopyBuilder(580961));

			DockingPaneEditor.Attribute(face, PageScope.CopyBuilder(580984), out this.fontWeight);

			this.fontStretch = DockingPaneEditor.Attribute(face, PageScope.CopyBuilder(581007));

			DockingPaneEditor.Attribute(face, PageScope.CopyBuilder(581032), out this.unitsPerEm);

			// Classification needs at least nine space-separated parts, or it throws
			// IndexOutOfRangeException.
			this.classification = new DockingPaneEditor.Classification(DockingPaneEditor.Attribute(face, PageScope.CopyBuilder(581057)));

			DockingPaneEditor.Attribute(face, PageScope.CopyBuilder(581074), out this.ascent);

			DockingPaneEditor.Attribute(face, PageScope.CopyBuilder(581087), out this.descent);

			DockingPaneEditor.Attribute(face, PageScope.CopyBuilder(581102), out this.xHeight);

			DockingPaneEditor.Attribute(face, PageScope.CopyBuilder(581119), out this.capHeight);

			string box = DockingPaneEditor.Attribute(face, PageScope.CopyBuilder(581140));

			// A corner that is not an integer is left at 0. A missing box attribute makes Split
			// throw on null, and fewer than four parts throw IndexOutOfRangeException.
			string[] corners = box.Split(' ');

			int.TryParse(corners[0], out this.boundingBox.firstFont);

			int.TryParse(corners[1], out this.boundingBox.currentValues);

			int.TryParse(corners[2], out this.boundingBox.currentId);

			int.TryParse(corners[3], out this.boundingBox.containerInstance);

			DockingPaneEditor.Attribute(face, PageScope.CopyBuilder(581149), out this.underlineThickness);

			DockingPaneEditor.Attribute(face, PageScope.CopyBuilder(581188), out this.underlinePosition);

			this.unicodeRange = DockingPaneEditor.Attribute(face, PageScope.CopyBuilder(581225));

			string missing = DockingPaneEditor.Between(text, PageScope.CopyBuilder(581252), PageScope.CopyBuilder(580956), ref position);

			// The missing glyph is parsed like any other glyph but kept apart from the code-keyed
			// table.
			this.missingGlyph = this.ParseGlyph(missing);

			string entry = DockingPaneEditor.Between(text, PageScope.CopyBuilder(581281), PageScope.CopyBuilder(580956), ref position);

			// Between returns null once no further glyph marker follows the cursor, which ends the
			// loop.
			while (entry != null)
			{
				DockingPaneEditor.Glyph glyph = this.ParseGlyph(entry);

				// Codes at or below 0 are skipped. A repeated code makes Dictionary.Add throw
				// ArgumentException, which aborts the load.
				if (glyph.Code > 0)
				{
					this.glyphs.Add(glyph.Code, glyph);
				}

				entry = DockingPaneEditor.Between(text, PageScope.CopyBuilder(581281), PageScope.CopyBuilder(580956), ref position);
			}
		}

		internal MenuProvider CopyBuilder(char character)
		{
			DockingPaneEditor.Glyph glyph;

			// Returns null when no glyph has this character's code.
			if (this.glyphs.TryGetValue(character, out glyph))
			{
				return glyph.Outline;
			}

			return null;
		}

		internal double CopyBuilder(char character, char next)
		{
			DockingPaneEditor.Glyph glyph;

			// Returns 0 for a character that has no glyph.
			if (this.glyphs.TryGetValue(character, out glyph))
			{
				return glyph.Advance;
			}

			return 0;
		}

		internal double bqx(char character)
		{
			DockingPaneEditor.Glyph glyph;

			if (this.glyphs.TryGetValue(character, out glyph))
			{
				return glyph.Advance;
			}

			return 0;
		}

		public void CopyBuilder(ActivatorQueue target)
		{
			// Draws a specimen: the family name at size 30 with a baseline and its extents box,
			// one line per metric offset, and a column of size-12 labels whose colours match those
			// lines.
			ActivityDesigner sized = new ActivityDesigner(this, 30d);

			RegistryConverter title = new RegistryConverter(this.familyName + PageScope.CopyBuilder(581294), sized, default(ContextStack), Dialog.firstFont, ControlSettings.containerInstance);

			DatabaseResolver extents = sized.CopyBuilder;

			// left and baseline are chosen so the box's left edge lands at x 10 and the line at
			// offset sized.ShowOptions lands at y 10. For example, an extents.firstFont of -2
			// gives left 12, and 12 + (-2) = 10.
			double left = 10d - extents.firstFont;

			double x = left;

			double baseline = 10d - sized.ShowOptions;

			int lineLength = 50;

			NodeResolver boxColor = new NodeResolver(0, 0, 0);

			NodeResolver baselineColor = new NodeResolver(0, 0, 0);

			NodeResolver firstRed = new NodeResolver(255, 0, 0);

			NodeResolver secondRed = new NodeResolver(255, 0, 0);

			NodeResolver firstBlue = new NodeResolver(12, 25, 200);

			NodeResolver secondBlue = new NodeResolver(12, 25, 200);

			NodeResolver green = new NodeResolver(0, 150, 55);

			// A baseline 50 long is drawn first, then the extents box relative to the same
			// baseline, both in black.
			target.PublishStub(x, baseline, x + lineLength, baseline, baselineColor);

			target.PublishStub(x + extents.firstFont, baseline + extents.currentValues, x + extents.currentId, baseline + extents.containerInstance, boxColor, 1d);

			// The metric lines start one and a half times extents.z_ further along and are three
			// times as long, 150 units.
			x += sized.CopyBuilder.z_ * 1.5;

			lineLength *= 3;

			// Each metric line sits at the baseline plus one offset from the size-30
			// ActivityDesigner and uses the colour of its matching label below.
			double offset = sized.BuildMenuItem;

			target.PublishStub(x, baseline + offset, x + lineLength, baseline + offset, firstRed);

			offset = sized.ShowOptions;

			target.PublishStub(x, baseline + offset, x + lineLength, baseline + offset, secondRed);

			offset = sized.ResolveGroup;

			target.PublishStub(x, baseline + offset, x + lineLength, baseline + offset, firstBlue);

			offset = sized.TestSelection;

			target.PublishStub(x, baseline + offset, x + lineLength, baseline + offset, secondBlue);

			offset = sized.ResolveImage;

			target.PublishStub(x, baseline + offset, x + lineLength, baseline + offset, green);

			ActivatorSet transform = ActivatorSet.JoinControl();

			// The title is placed by a GroupAttribute whose transform joins the base
			// ActivatorSet.JoinControl() value with ActivatorSet.ShowOptions(10, left), so
			// target's transform stack is not touched.
			transform = ActivatorSet.TestSelection(transform, ActivatorSet.ShowOptions(10d, left));

			GroupAttribute group = new GroupAttribute(title, (DatabaseEventArgs)transform);

			target.JoinControl(group, NodeResolver.yq);


			ActivityDesigner small = new ActivityDesigner(this, 12d);

			// Labels start at x + 75 (the int 150 divided by 2) and one and a half times
			// sized.CopyBuilder past the baseline.
			ContextStack labelPosition = new ContextStack(x + lineLength / 2, baseline + sized.CopyBuilder * 1.5);

			target.JoinControl(new RegistryConverter(PageScope.CopyBuilder(581317), 12d, default(ContextStack), Dialog.firstFont, ControlSettings.containerInstance), labelPosition, secondRed);

			// Each following label moves by small.CopyBuilder in y, the size-12 designer's value,
			// so the seven labels form a column.
			labelPosition.currentValues = labelPosition.currentValues + small.CopyBuilder;

			target.JoinControl(new RegistryConverter(PageScope.CopyBuilder(581332), 12d, default(ContextStack), Dialog.firstFont, ControlSettings.containerInstance), labelPosition, green);

			labelPosition.currentValues = labelPosition.currentValues + small.CopyBuilder;

			target.JoinControl(new RegistryConverter(PageScope.CopyBuilder(581351), 12d, default(ContextStack), Dialog.firstFont, ControlSettings.containerInstance), labelPosition, firstBlue);

			labelPosition.currentValues = labelPosition.currentValues + small.CopyBuilder;

			target.JoinControl(new RegistryConverter(PageScope.CopyBuilder(581368), 12d, default(ContextStack), Dialog.firstFont, ControlSettings.containerInstance), labelPosition, secondBlue);

			labelPosition.currentValues = labelPosition.currentValues + small.CopyBuilder;

			target.JoinControl(new RegistryConverter(PageScope.CopyBuilder(581387), 12d, default(ContextStack), Dialog.firstFont, ControlSettings.containerInstance), labelPosition, firstRed);

			labelPosition.currentValues = labelPosition.currentValues + small.CopyBuilder;

			target.JoinControl(new RegistryConverter(PageScope.CopyBuilder(581400), 12d, default(ContextStack), Dialog.firstFont, ControlSettings.containerInstance), labelPosition, baselineColor);

			labelPosition.currentValues = labelPosition.currentValues + small.CopyBuilder;

			target.JoinControl(new RegistryConverter(PageScope.CopyBuilder(581413), 12d, default(ContextStack), Dialog.firstFont, ControlSettings.containerInstance), labelPosition, boxColor);
		}


		/// <summary>
		/// Code is 0 until a code attribute parses, and Outline is filled by ParseGlyph's path
		/// commands.
		/// </summary>
		private class Glyph
		{
			public int Advance;
			public int Code;
			public string Name;
			public IconQueue Outline = new IconQueue();
		}

		/// <summary>
		/// Holds ten numeric classification values parsed from one space-separated string.
		/// </summary>
		private class Classification
		{
			private DockingPaneEditor.Classification.Family family;
			private DockingPaneEditor.Classification.Serif serif;
			private DockingPaneEditor.Classification.Weight weight;
			private DockingPaneEditor.Classification.Proportion proportion;
			private DockingPaneEditor.Classification.Contrast contrast;
			private DockingPaneEditor.Classification.Stroke stroke;
			private DockingPaneEditor.Classification.Arm arm;
			private DockingPaneEditor.Classification.Letterform letterform;
			private DockingPaneEditor.Classification.Midline midline;
			private DockingPaneEditor.Classification.XHeight xHeightKind;


			public Classification(string text)
			{
				int value;
				// The split is on single spaces, so a doubled space yields an empty part that
				// shifts every later value. A part that is not an integer leaves its field at 0.
				string[] parts = text.Split(' ');

				if (int.TryParse(parts[0], out value))
				{
					this.family = (DockingPaneEditor.Classification.Family)value;
				}

				if (int.TryParse(parts[1], out value))
				{
					this.serif = (DockingPaneEditor.Classification.Serif)value;
				}

				if (int.TryParse(parts[2], out value))
				{
					this.weight = (DockingPaneEditor.Classification.Weight)value;
				}

				if (int.TryParse(parts[3], out value))
				{
					this.proportion = (DockingPaneEditor.Classification.Proportion)value;
				}

				if (int.TryParse(parts[4], out value))
				{
					this.contrast = (DockingPaneEditor.Classification.Contrast)value;
				}

				if (int.TryParse(parts[5], out value))
				{
					this.stroke = (DockingPaneEditor.Classification.Stroke)value;
				}

				if (int.TryParse(parts[6], out value))
				{
					this.arm = (DockingPaneEditor.Classification.Arm)value;
				}

				if (int.TryParse(parts[7], out value))
				{
					this.letterform = (DockingPaneEditor.Classification.Letterform)value;
				}

				if (int.TryParse(parts[8], out value))
				{
					this.midline = (DockingPaneEditor.Classification.Midline)value;
				}

				// The tenth value is read only when present.
				if (parts.Length > 9 && int.TryParse(parts[9], out value))
				{
					this.xHeightKind = (DockingPaneEditor.Classification.XHeight)value;
				}
			}


			/// <summary>
			/// These enums only name integer values. Casting a parsed integer to an enum does not
			/// check the range, so an out-of-range number is stored unchanged.
			/// </summary>
			private enum Family : int
			{
				Value0 = 0,
				Value1 = 1,
				Value2 = 2,
				Value3 = 3,
				Value4 = 4,
				Value5 = 5,
			}


			private enum Serif : int
			{
				Value0 = 0,
				Value1 = 1,
				Value2 = 2,
				Value3 = 3,
				Value4 = 4,
				Value5 = 5,
				Value6 = 6,
				Value7 = 7,
				Value8 = 8,
				Value9 = 9,
				Value10 = 10,
				Value11 = 11,
				Value12 = 12,
				Value13 = 13,
				Value14 = 14,
				Value15 = 15,
			}


			private enum Weight : int
			{
				Value0 = 0,
				Value1 = 1,
				Value2 = 2,
				Value3 = 3,
				Value4 = 4,
				Value5 = 5,
				Value6 = 6,
				Value7 = 7,
				Value8 = 8,
				Value9 = 9,
				Value10 = 10,
				Value11 = 11,
			}


			private enum Proportion : int
			{
				Value0 = 0,
				Value1 = 1,
				Value2 = 2,
				Value3 = 3,
				Value4 = 4,
				Value5 = 5,
				Value6 = 6,
				Value7 = 7,
				Value8 = 8,
				Value9 = 9,
			}


			private enum Contrast : int
			{
				Value0 = 0,
				Value1 = 1,
				Value2 = 2,
				Value3 = 3,
				Value4 = 4,
				Value5 = 5,
				Value6 = 6,
				Value7 = 7,
				Value8 = 8,
				Value9 = 9,
			}


			private enum Stroke : int
			{
				Value0 = 0,
				Value1 = 1,
				Value2 = 2,
				Value3 = 3,
				Value4 = 4,
				Value5 = 5,
				Value6 = 6,
				Value7 = 7,
				Value8 = 8,
				Value9 = 9,
				Value10 = 10,
			}


			private enum Arm : int
			{
				Value0 = 0,
				Value1 = 1,
				Value2 = 2,
				Value3 = 3,
				Value4 = 4,
				Value5 = 5,
				Value6 = 6,
				Value7 = 7,
				Value8 = 8,
				Value9 = 9,
				Value10 = 10,
				Value11 = 11,
			}


			private enum Letterform : int
			{
				Value0 = 0,
				Value1 = 1,
				Value2 = 2,
				Value3 = 3,
				Value4 = 4,
				Value5 = 5,
				Value6 = 6,
				Value7 = 7,
				Value8 = 8,
				Value9 = 9,
				Value10 = 10,
				Value11 = 11,
				Value12 = 12,
				Value13 = 13,
				Value14 = 14,
				Value15 = 15,
			}


			private enum Midline : int
			{
				Value0 = 0,
				Value1 = 1,
				Value2 = 2,
				Value3 = 3,
				Value4 = 4,
				Value5 = 5,
				Value6 = 6,
				Value7 = 7,
				Value8 = 8,
				Value9 = 9,
				Value10 = 10,
				Value11 = 11,
				Value12 = 12,
				Value13 = 13,
			}


			private enum XHeight : int
			{
				Value0 = 0,
				Value1 = 1,
				Value2 = 2,
				Value3 = 3,
				Value4 = 4,
				Value5 = 5,
				Value6 = 6,
				Value7 = 7,
			}
		}
	}
}
