/*
 * Keeps one shared, stateless math instance per supported built-in type and hands it out by type
 * argument. The static fields sit above the lookup dictionary because static initializers run in
 * textual order; moved below it, they would be stored as nulls. ViewReference throws for
 * unsupported types, while SelectClient returns null so callers can test for support.
 */
using System;
using System.Collections.Generic;


namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class RegistrySet
    {
        private static readonly FormSite SingleMath = new FormSite();
        private static readonly Template DoubleMath = new Template();
        private static readonly ProjectSet Int32Math = new ProjectSet();
        private static readonly VectorManager Int64Math = new VectorManager();
        private static readonly GroupSet DateTimeMath = new GroupSet();
        private static readonly SolutionConverter TimeSpanMath = new SolutionConverter();
        private static readonly PaneLoader DecimalMath = new PaneLoader();
        private static readonly ToolbarHelper UInt16Math = new ToolbarHelper();
        private static readonly LineStack Int16Math = new LineStack();
        private static readonly ViewEditor UInt32Math = new ViewEditor();
        private static readonly ClientHelper UInt64Math = new ClientHelper();
        private static readonly PaneTable SByteMath = new PaneTable();
        private static readonly FileLoader ByteMath = new FileLoader();

        /// <summary>
        /// Builds a static lookup for the supported built-in types
        /// </summary>
        private static readonly IDictionary<Type, object> Lookups = new Dictionary<Type, object>{
            {typeof(double),DoubleMath},
            {typeof(DateTime), DateTimeMath},
            {typeof(float),  SingleMath},
            {typeof(int), Int32Math},
            {typeof(long), Int64Math},
            {typeof(decimal), DecimalMath},
            {typeof(TimeSpan), TimeSpanMath},
            {typeof(Int16), Int16Math},
            {typeof(UInt16), UInt16Math},
            {typeof(SByte), SByteMath},
            {typeof(UInt64), UInt64Math},
            {typeof(UInt32), UInt32Math}, 
            {typeof(Byte), ByteMath},
        };

        /// <summary>
        /// Used where a type must be supported; e.g. ViewReference&lt;string&gt;() throws
        /// NotSupportedException naming System.String.
        /// </summary>
        internal static ActivityStack<T> ViewReference<T>()
        {
            var retVal = SelectClient<T>();
            if (retVal == null)
                throw new NotSupportedException(@"GenericMath does not support Type " + typeof (T));
            return retVal;
        }

        /// <summary>
        /// The cast relies on each dictionary entry being registered under the type its class
        /// implements; a mismatched entry would throw InvalidCastException here.
        /// </summary>
        internal static ActivityStack<T> SelectClient<T>()
        {
            var type = typeof (T);
            object retVal;
            if (Lookups.TryGetValue(type, out retVal))
                return (ActivityStack<T>) retVal;
            return null;
        }
    }
}
