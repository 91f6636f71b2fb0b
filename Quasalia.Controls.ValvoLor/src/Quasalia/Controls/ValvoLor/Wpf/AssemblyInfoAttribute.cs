/*
 * An attribute type whose constructor accepts one string; the class holds no state.
 */
using System;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str) { }
    }
}
