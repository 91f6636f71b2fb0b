namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    using Quasalia.Controls.SciChart.Utility;

    /// <summary>
    /// Contains guard clauses.
    /// </summary>
    internal static class BuilderInfo
    {
        /// <summary>
        /// Throws an exception if given condition is false.
        /// </summary>
        /// <param name="condition">Condition to be checked.</param>
        /// <param name="paramName">Parameter name.</param>
        internal static void IsTrue(bool condition, string paramName)
        {
            if (!condition)
            {
                // The parameter name is passed as the exception message, not as its ParamName.
                throw new ArgumentException(paramName);
            }
        }

        /// <summary>
        /// Throws if given object is <see langword="null"/>.
        /// </summary>
        /// <param name="value">The instance to be checked.</param>
        /// <param name="paramName">Parameter name.</param>
        internal static void CopyBuilder(object value, string paramName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(paramName, string.Format(PageScope.CopyBuilder(596503), paramName));
            }
        }

        /// <summary>
        /// Throws if given ints are not equal.
        /// </summary>
        /// <param name="first">The first value to be checked.</param>
        /// <param name="firstName">The name of <paramref name="first"/> param.</param>
        /// <param name="second">The second value to be checked.</param>
        /// <param name="secondName">The name of the <paramref name="second"/> param.</param>
        internal static void AreEqual(int first, string firstName, int second, string secondName)
        {
            if (first != second)
            {
                throw new InvalidOperationException(string.Format(PageScope.CopyBuilder(596566), firstName, secondName));
            }
        }

        /// <summary>
        /// Throws if <paramref name="value"/> fails the numeric validity check.
        /// </summary>
        /// <param name="value">The value to be checked.</param>
        public static void IsValidNumber(double value)
        {
            // The check itself lives in DoubleHelper.IsRealNumber, and failing it throws
            // InvalidOperationException rather than ArgumentException.
            if (!DoubleHelper.IsRealNumber(value))
            {
                throw new InvalidOperationException(string.Format(PageScope.CopyBuilder(596655), value));
            }
        }

        /// <summary>
        /// Throws if given <see cref="DateTime"/> is equal to <see cref="DateTime.MinValue"/> or <see cref="DateTime.MaxValue"/>.
        /// </summary>
        /// <param name="value">The <see cref="DateTime"/> to be checked.</param>
        /// <param name="paramName">The name of the checked parameter.</param>
        public static void NotMinOrMaxValue(DateTime value, string paramName)
        {
            // Both extremes are rejected because stepping or rounding from them can go outside the
            // range of DateTime.
            if (DateTime.MinValue == value
                || DateTime.MaxValue == value)
            {
                throw new InvalidOperationException(string.Format(PageScope.CopyBuilder(596716), paramName));
            }
        }

        /// <summary>
        /// A statement object to make comparing checks based on the passed object.
        /// </summary>
        /// <param name="value">An object to be checked.</param>
        /// <param name="paramName">Optional object's name.</param>
        /// <returns>A guard statment object.</returns>
        public static GuardConstraint Argument(IComparable value, string paramName)
        {
            // Each call creates a new constraint object that holds the value and its name for the
            // comparisons made on it.
            return new GuardConstraint(value, paramName);
        }
    }
}
