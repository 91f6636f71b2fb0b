namespace Quasalia.Controls.SciChart.Wpf
{
    #region
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    #endregion

    /// <summary>
    /// Lookup tables and converters for axis values. The three value tables share the same twelve
    /// keys. validators also covers TimeSpan, which has no default, minimum or maximum here.
    /// </summary>
    internal class PageEditor
    {
        #region Static Fields

        private static readonly IDictionary<Type, IComparable> defaultValues = new Dictionary
            <Type, IComparable> { { typeof(long), 0L }, { typeof(int), 0 }, { typeof(short), (short)0 }, { typeof(sbyte), (sbyte)0 }, { typeof(ulong), 0UL }, { typeof(uint), 0U }, { typeof(ushort), (ushort)0 }, { typeof(byte), (byte)0 }, { typeof(decimal), 0M }, { typeof(double), 0d }, { typeof(float), 0F }, { typeof(DateTime), new DateTime(0) } };

        private static readonly IDictionary<Type, IComparable> maxValues = new Dictionary
            <Type, IComparable> { { typeof(long), long.MaxValue }, { typeof(int), 2147483647 }, { typeof(short), (short)32767 }, { typeof(sbyte), (sbyte)127 }, { typeof(ulong), ulong.MaxValue }, { typeof(uint), 4294967295U }, { typeof(ushort), (ushort)65535 }, { typeof(byte), (byte)255 }, { typeof(decimal), decimal.MaxValue }, { typeof(double), double.MaxValue }, { typeof(float), float.MaxValue }, { typeof(DateTime), DateTime.MaxValue } };

        private static readonly IDictionary<Type, IComparable> minValues = new Dictionary
            <Type, IComparable> { { typeof(long), -9223372036854775808L }, { typeof(int), -2147483648 }, { typeof(short), (short)-32768 }, { typeof(sbyte), (sbyte)-128 }, { typeof(ulong), 0UL }, { typeof(uint), 0U }, { typeof(ushort), (ushort)0 }, { typeof(byte), (byte)0 }, { typeof(decimal), -79228162514264337593543950335M }, { typeof(double), double.MinValue }, { typeof(float), float.MinValue }, { typeof(DateTime), DateTime.MinValue } };

        /// <summary>
        /// Each validator unboxes to its key type. The lookup by value.GetType() guarantees that
        /// the boxed type matches.
        /// </summary>
        private static readonly IDictionary<Type, Func<IComparable, bool>> validators = new Dictionary<Type, Func<IComparable, bool>> { { typeof(long), IsDefinedLong }, { typeof(int), IsDefinedInt }, { typeof(short), IsDefinedShort }, { typeof(sbyte), IsDefinedSByte }, { typeof(ulong), IsDefinedULong }, { typeof(uint), IsDefinedUInt }, { typeof(ushort), IsDefinedUShort }, { typeof(byte), IsDefinedByte }, { typeof(decimal), IsDefinedDecimal }, { typeof(double), IsDefinedDouble }, { typeof(float), IsDefinedFloat }, { typeof(DateTime), IsDefinedDateTime }, { typeof(TimeSpan), IsDefinedTimeSpan } };
        #endregion

        #region Methods

        /// <summary>
        ///   Gets maximum value for the given type.
        /// </summary>
        /// <typeparam name="T"> type of a comparable object </typeparam>
        /// <returns> returns a maximum value for a given type </returns>
        internal static T CopyBuilder<T>() where T : IComparable
        {
            var type = typeof(T);
            // Only the twelve table types are accepted. TimeSpan, nullable types and anything else
            // throw.
            if (maxValues.ContainsKey(type))
            {
                // The unbox succeeds because each entry is boxed as exactly its key type, e.g.
                // (short)32767 rather than an int.
                return (T)maxValues[type];
            }

            throw new InvalidOperationException(string.Format(PageScope.CopyBuilder(596199), type));
        }

        /// <summary>
        ///   Gets a default value of the instance type.
        /// </summary>
        /// <typeparam name="T"> type of a comparable object </typeparam>
        /// <returns> returns a default value for a given type </returns>
        internal static T JoinControl<T>() {
            var type = typeof(T);
            // This checks maxValues but reads defaultValues, so it depends on both tables having
            // identical keys. A type added to only one table would make this throw
            // KeyNotFoundException, or leave an entry that is never reached.
            if (maxValues.ContainsKey(type)) {
                return (T)defaultValues[type];
            }

            throw new InvalidOperationException(string.Format(PageScope.CopyBuilder(596270), type));
        }

        /// <summary>
        ///   Gets minimum value for the given type.
        /// </summary>
        /// <param name="type"> any comparable type </param>
        /// <returns>
        ///   returns a minimum value for a given type.
        /// </returns>
        public static IComparable CopyBuilder(Type type)
        {
            // TimeSpan has a validator but no minimum, so it throws here.
            if (minValues.ContainsKey(type))
            {
                return minValues[type];
            }

            throw new InvalidOperationException(
                string.Format(PageScope.CopyBuilder(596345), type));
        }

        /// <summary>
        ///   Gets minimum value for the given type.
        /// </summary>
        /// <typeparam name="T"> type of a comparable object </typeparam>
        /// <returns> returns a minimum value for a given type </returns>
        internal static T BuildMenuItem<T>() where T : IComparable {
            var type = typeof(T);
            if (minValues.ContainsKey(type)) {
                return (T)minValues[type];
            }

            throw new InvalidOperationException(
                string.Format(PageScope.CopyBuilder(596345), type));
        }

        /// <summary>
        ///   Checks if min and max exist for the given type.
        /// </summary>
        /// <typeparam name="T"> Type to look for </typeparam>
        /// <returns> true if exists </returns>
        internal static bool bwm<T>() where T : IComparable
        {
            return bwn(typeof(T));
        }


        /// <summary>
        ///   Checks if min and max exist for the given type.
        /// </summary>
        /// <param name="type"> Type to look for </param>
        /// <returns> true if exists </returns>
        internal static bool bwn(Type type)
        {
            // Only minValues is consulted. The "min and max" result holds only while both tables
            // keep the same keys.
            return minValues.ContainsKey(type);
        }

        /// <summary>
        ///   Returns the greatest value out of two comparable items.
        /// </summary>
        /// <typeparam name="T"> type to compare </typeparam>
        /// <param name="first"> value to compare </param>
        /// <param name="second"> value to compare </param>
        /// <returns> greater </returns>
        internal static T ShowOptions<T>(T first, T second) where T : IComparable
        {
            // On a tie this returns second. A null first throws NullReferenceException.
            return first.CompareTo(second) > 0 ? first : second;
        }


        /// <summary>
        ///   Returns the smallest value out of two comparable items.
        /// </summary>
        /// <typeparam name="T"> type to compare </typeparam>
        /// <param name="first"> value to compare </param>
        /// <param name="second"> value to compare </param>
        /// <returns> lower </returns>
        internal static T ResolveGroup<T>(T first, T second) where T : IComparable
        {
            // On a tie this also returns second. Here it is a null second that throws.
            return second.CompareTo(first) > 0 ? first : second;
        }

        /// <summary>
        ///   Returns the greatest value.
        /// </summary>
        /// <typeparam name="T"> type to compare </typeparam>
        /// <param name="first"> value to compare </param>
        /// <param name="second"> value to compare </param>
        /// <param name="third"> value to compare </param>
        /// <param name="fourth"> value to compare </param>
        /// <returns> highest value </returns>
        internal static T TestSelection<T>(
            T first, 
            T second, 
            T third, 
            T fourth)
            where T : IComparable
        {
            // The nesting runs right to left and each tie keeps the later argument, so among equal
            // maxima fourth wins over third, and so on.
            return ShowOptions(
                first, ShowOptions(second, ShowOptions(third, fourth)));
        }

        /// <summary>
        ///   Returns the smallest value.
        /// </summary>
        /// <typeparam name="T"> type to find </typeparam>
        /// <param name="first"> value </param>
        /// <param name="second"> value </param>
        /// <param name="third"> value </param>
        /// <param name="fourth"> value </param>
        /// <returns> lowest value </returns>
        internal static T PublishStub<T>(
            T first, 
            T second, 
            T third, 
            T fourth)
            where T : IComparable
        {
            // Ties resolve to the later argument, as with the maximum.
            return ResolveGroup(
                first, ResolveGroup(second, ResolveGroup(third, fourth)));
        }
        #endregion

        /// <summary>
        ///   Determines if the value is defined and within the same range of numeric types bounded by field limits, i.e. double.MinValue and double.MaxValue respectively.
        /// </summary>
        /// <param name="value"> value to verify </param>
        /// <returns> if the value defined in a range for double </returns>
        internal static bool CopyBuilder(IComparable value)
        {
            // double and DateTime are tested before the dictionary. The result is the same as
            // their validators, without the lookup.
            if (value is double)
            {
                return IsDefined((double)value);
            }

            if (value is DateTime) {
                return IsDefined((DateTime)value);
            }

            // A null value gets this far and throws NullReferenceException from GetType.
            Type type = value.GetType();
            if (validators.ContainsKey(type))
            {
                return validators[type](value);
            }

            // Types outside validators, such as string or bool, throw rather than return false.
            throw new InvalidOperationException(
                string.Format(PageScope.CopyBuilder(596416), value));
        }

        #region Methods

        /// <summary>
        ///   Gets the ticks of the given date as a double.
        /// </summary>
        /// <param name="value"> date to convert to double </param>
        /// <returns> precise double value </returns>
        internal static double CopyBuilder(DateTime value)
        {
            // A tick count above 2^53 loses precision as a double. A date around 6.3e17 ticks,
            // between 2^59 and 2^60, rounds to a multiple of 128 ticks (12.8 microseconds).
            return value.Ticks;
        }

        /// <summary>
        ///   Gets precise value for a given numeric. If the value is from DateTime or  TimeSpan then it's converted as the equivalent of a value consumed by an axis in SciChart.
        /// </summary>
        /// <param name="value"> something to convert to double </param>
        /// <returns> precise double value </returns>
        internal static double bwo(IComparable value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).Ticks;
            }

            if (value is TimeSpan)
            {
                return ((TimeSpan)value).Ticks;
            }

            // Null converts to 0, and a value that is not IConvertible throws
            // InvalidCastException. Strings are parsed with the invariant culture, so "1.5" reads
            // the same under any thread culture.
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
        #endregion

        #region Value Checks

        /// <summary>
        ///   Determines if the value fits within the value range of a long type.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true unless the value is the extreme numeric value. </returns>
        private static bool IsDefined(long value)
        {
            // The extremes act as "no value" sentinels, so a genuine long.MinValue or
            // long.MaxValue reads as undefined.
            return value != long.MinValue && value != long.MaxValue;
        }

        /// <summary>
        ///   Determines if the value fits within the value range of an int type.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true unless the value is the extreme numeric value. </returns>
        private static bool IsDefined(int value)
        {
            return value != int.MinValue && value != int.MaxValue;
        }

        /// <summary>
        ///   Determines if the value fits within the value range of a decimal type.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true unless the value is the extreme numeric value. </returns>
        private static bool IsDefined(decimal value)
        {
            return value != decimal.MinValue && value != decimal.MaxValue;
        }

        /// <summary>
        ///   Determines if the value fits within the value range of a double type.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true unless the value is the extreme numeric value, infinity or NaN. </returns>
        private static bool IsDefined(double value)
        {
            // NaN compares unequal to everything, so it would pass the two sentinel tests and
            // needs its own IsNaN check.
            return value != double.MinValue && value != double.MaxValue &&
                   !double.IsInfinity(value) && !double.IsNaN(value);
        }

        /// <summary>
        ///   Determines if the value fits within the value range of a float type.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true unless the value is the extreme numeric value or NaN. </returns>
        private static bool IsDefined(float value)
        {
            return value != float.MinValue && value != float.MaxValue && !float.IsNaN(value);
        }

        /// <summary>
        ///   Determines if the value fits within the value range of a DateTime type.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true unless the value is the maximum value. </returns>
        private static bool IsDefined(DateTime value)
        {
            // Only the maximum is a sentinel, and DateTime.MinValue counts as defined. bwq returns
            // this same maximum for undefined input.
            return value != DateTime.MaxValue;
        }

        /// <summary>
        ///   Determines if the value fits within the value range of a TimeSpan type.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true unless the value is the maximum value. </returns>
        private static bool IsDefined(TimeSpan value)
        {
            return value != TimeSpan.MaxValue;
        }
        #endregion

        #region Range Checks

        /// <summary>
        ///   Determines if the double is defined and within the range of <see cref="ulong" />.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true if the value is within the range. </returns>
        private static bool IsInULongRange(double value)
        {
            return IsDefined(value) && value >= ulong.MinValue && value < ulong.MaxValue;
        }

        /// <summary>
        ///   Determines if the double is defined and within the range of <see cref="uint" />.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true if the value is within the range. </returns>
        private static bool IsInUIntRange(double value)
        {
            return IsDefined(value) && value >= uint.MinValue && value <= uint.MaxValue;
        }

        /// <summary>
        ///   Determines if the double is defined and within the range of <see cref="ushort" />.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true if the value is within the range. </returns>
        private static bool IsInUShortRange(double value)
        {
            return IsDefined(value) && value >= ushort.MinValue && value <= ushort.MaxValue;
        }

        /// <summary>
        ///   Determines if the double is defined and within the range of <see cref="sbyte" />.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true if the value is within the range. </returns>
        private static bool IsInSByteRange(double value)
        {
            return IsDefined(value) && value >= sbyte.MinValue && value <= sbyte.MaxValue;
        }

        /// <summary>
        ///   Determines if the double is defined and within the range of <see cref="byte" />.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true if the value is within the range. </returns>
        private static bool IsInByteRange(double value)
        {
            return IsDefined(value) && value >= byte.MinValue && value <= byte.MaxValue;
        }

        /// <summary>
        ///   Determines if the double is defined and strictly within the range of <see cref="long" />.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true if the value is within the range. </returns>
        private static bool IsInLongRange(double value)
        {
            // The bounds are strict because long.MaxValue converts to double as 2^63 =
            // 9223372036854775808, one past the largest long. With <= that value would be
            // admitted, and the (long) cast would not fit. long.MinValue is exactly -2^63 and is
            // excluded as well.
            return IsDefined(value) && value > long.MinValue && value < long.MaxValue;
        }

        /// <summary>
        ///   Determines if the double is defined and within the range of <see cref="int" />.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true if the value is within the range. </returns>
        private static bool IsInIntRange(double value)
        {
            return IsDefined(value) && value >= int.MinValue && value <= int.MaxValue;
        }

        /// <summary>
        ///   Determines if the double is defined and within the range of <see cref="short" />.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true if the value is within the range. </returns>
        private static bool IsInShortRange(double value)
        {
            return IsDefined(value) && value >= short.MinValue && value <= short.MaxValue;
        }

        /// <summary>
        ///   Determines if the double is defined and within the range of <see cref="decimal" />.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true if the value is within the range. </returns>
        private static bool IsInDecimalRange(double value)
        {
            return IsDefined(value) && value >= (double)decimal.MinValue && value <= (double)decimal.MaxValue;
        }

        /// <summary>
        ///   Determines if the double is defined and within the range of <see cref="float" />.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true if the value is within the range. </returns>
        private static bool IsInFloatRange(double value)
        {
            return IsDefined(value) && value >= float.MinValue && value <= float.MaxValue;
        }

        /// <summary>
        ///   Determines if the double is a non-negative tick count within the range of <see cref="long" />.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true if the value is within the range. </returns>
        private static bool IsInTickRange(double value)
        {
            // uint.MinValue is 0, so this adds a rejection of negative tick counts and of counts
            // above the largest DateTime tick count.
            return IsInLongRange(value) && value >= uint.MinValue && (long)value <= DateTime.MaxValue.Ticks;
        }

        /// <summary>
        ///   Converts double ticks to <see cref="DateTime" /> if the value is defined.
        /// </summary>
        /// <param name="value"> double to convert </param>
        /// <returns> <see cref="DateTime" />, or <see cref="DateTime.MaxValue" /> if the value is not defined. </returns>
        public static DateTime bwq(double value)
        {
            // NaN, infinity and the double extremes map to DateTime.MaxValue, which
            // IsDefined(DateTime) treats as undefined, so the sentinel survives a round trip.
            if (IsInTickRange(value))
            {
                // The cast truncates toward zero: 1.9 ticks becomes 1 tick.
                return new DateTime((long)value);
            }

            return DateTime.MaxValue;
        }

        /// <summary>
        ///   Converts double to a specified new type, if the value fits within its range.
        /// </summary>
        /// <param name="value"> value to convert to another format </param>
        /// <param name="type"> new format </param>
        /// <returns> the converted value, or null if it does not fit </returns>
        public static IComparable CopyBuilder(double value, Type type)
        {
            // result stays null when the value does not fit or the type is unsupported, e.g. bool
            // or string. Callers have to test for null.
            IComparable result = null;
            if (bwr(value, type))
            {
                if (type == typeof(DateTime))
                {
                    result = new DateTime((long)value);
                }
                else if (type == typeof(TimeSpan))
                {
                    // TimeSpan ticks are truncated the same way as DateTime ticks.
                    result = new TimeSpan((long)value);
                }
                else
                {
                    // For integer targets ChangeType rounds half to even: 2.5 becomes 2 and 3.5
                    // becomes 4. This differs from the truncating casts used for DateTime and
                    // TimeSpan.
                    result = (IComparable)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                }
            }

            return result;
        }

        /// <summary>
        ///   Determines if is double and within the minimum value and maximum value of a requested format.
        /// </summary>
        /// <param name="value"> double value </param>
        /// <param name="type"> type to look for </param>
        /// <returns> true if the value fits within the range of the requested type </returns>
        internal static bool bwr(double value, Type type)
        {
            bool isInRange = false;
            switch (Type.GetTypeCode(type))
            {
                // A double target always passes, including NaN and infinity, because no conversion
                // is needed.
                case TypeCode.Double:
                    isInRange = true;
                    break;
                case TypeCode.Byte:
                    isInRange = IsInByteRange(value);
                    break;
                case TypeCode.Decimal:
                    isInRange = IsInDecimalRange(value);
                    break;
                case TypeCode.Int16:
                    isInRange = IsInShortRange(value);
                    break;
                case TypeCode.Int32:
                    isInRange = IsInIntRange(value);
                    break;
                case TypeCode.SByte:
                    isInRange = IsInSByteRange(value);
                    break;
                case TypeCode.Single:
                    isInRange = IsInFloatRange(value);
                    break;
                case TypeCode.UInt16:
                    isInRange = IsInUShortRange(value);
                    break;
                case TypeCode.UInt32:
                    isInRange = IsInUIntRange(value);
                    break;
                case TypeCode.UInt64:
                    isInRange = IsInULongRange(value);
                    break;
                // DateTime needs non-negative ticks, since the DateTime constructor throws on a
                // negative count.
                case TypeCode.DateTime:
                    isInRange = IsInTickRange(value);
                    break;
                case TypeCode.Int64:
                    isInRange = IsInLongRange(value);
                    break;
                // Boolean, Char, String and the remaining type codes leave the result false.
                default:
                    // TimeSpan has TypeCode.Object, so it is matched only here. TimeSpan allows
                    // negative ticks, hence the plain long check without the lower bound of 0.
                    if (type == typeof(TimeSpan))
                    {
                        isInRange = IsInLongRange(value);
                    }

                    break;
            }

            return isInRange;
        }

        /// <summary>
        ///   Determines if a boxed <see cref="long" /> is not an extreme value.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true unless the value is the extreme numeric value </returns>
        private static bool IsDefinedLong(IComparable value)
        {
            // Unboxing needs the exact type. This method is reached only through validators, which
            // are keyed by value.GetType().
            return IsDefined((long)value);
        }

        /// <summary>
        ///   Determines if a boxed <see cref="int" /> is not an extreme value.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true unless the value is the extreme numeric value </returns>
        private static bool IsDefinedInt(IComparable value)
        {
            return IsDefined((int)value);
        }

        /// <summary>
        ///   Determines if a boxed <see cref="short" /> is defined.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> always true </returns>
        private static bool IsDefinedShort(IComparable value)
        {
            // The narrow and unsigned integer types have no sentinel, so every value of them
            // counts as defined.
            return true;
        }

        /// <summary>
        ///   Determines if a boxed <see cref="sbyte" /> is defined.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> always true </returns>
        private static bool IsDefinedSByte(IComparable value)
        {
            return true;
        }

        /// <summary>
        ///   Determines if a boxed <see cref="ulong" /> is defined.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> always true </returns>
        private static bool IsDefinedULong(IComparable value)
        {
            return true;
        }

        /// <summary>
        ///   Determines if a boxed <see cref="uint" /> is defined.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> always true </returns>
        private static bool IsDefinedUInt(IComparable value)
        {
            return true;
        }

        /// <summary>
        ///   Determines if a boxed <see cref="ushort" /> is defined.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> always true </returns>
        private static bool IsDefinedUShort(IComparable value)
        {
            return true;
        }

        /// <summary>
        ///   Determines if a boxed <see cref="byte" /> is defined.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> always true </returns>
        private static bool IsDefinedByte(IComparable value)
        {
            return true;
        }

        /// <summary>
        ///   Determines if a boxed <see cref="decimal" /> is not an extreme value.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true unless the value is the extreme numeric value </returns>
        private static bool IsDefinedDecimal(IComparable value)
        {
            // Only decimal.MinValue and decimal.MaxValue count as undefined.
            return IsDefined((decimal)value);
        }

        /// <summary>
        ///   Determines if a boxed <see cref="double" /> is defined and not an extreme value.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true unless the value is the extreme numeric value, infinity or NaN </returns>
        private static bool IsDefinedDouble(IComparable value)
        {
            return IsDefined((double)value);
        }

        /// <summary>
        ///   Determines if a boxed <see cref="float" /> is defined and not an extreme value.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true unless the value is the extreme numeric value or NaN </returns>
        private static bool IsDefinedFloat(IComparable value)
        {
            // Only the float extremes and NaN fail here.
            return IsDefined((float)value);
        }

        /// <summary>
        ///   Determines if a boxed <see cref="DateTime" /> is not the maximum value.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true unless the value is the maximum value </returns>
        private static bool IsDefinedDateTime(IComparable value)
        {
            return IsDefined((DateTime)value);
        }

        /// <summary>
        ///   Determines if a boxed <see cref="TimeSpan" /> is not the maximum value.
        /// </summary>
        /// <param name="value"> value to test </param>
        /// <returns> true unless the value is the maximum value </returns>
        private static bool IsDefinedTimeSpan(IComparable value)
        {
            return IsDefined((TimeSpan)value);
        }
        #endregion
    }
}
