/*
 * Two explicitly laid out structs hold the values the draw code copies into shader constant
 * buffers: PluginScope for the 2D brush and sprite draws, DomainLayout for the 3D draws. Each pins
 * every field to a fixed byte offset so the struct's memory matches the buffer layout. Each also
 * gives value equality and a matching hash, so two settings blocks can be compared field by field.
 */
using System;

using System.Runtime.InteropServices;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    /// <summary>
    /// Sixty-four bytes: a Vector4 at 0, eight floats packed into offsets 16 to 44, and a Vector4
    /// at 48, so every 16-byte row is filled and the size is a multiple of 16, as Direct3D constant
    /// buffers require. In the draw code, uriInstance carries a normalised RGBA colour,
    /// lastKeywords and categoryDisposed the width and height of base.SearchOptions, fontSet and
    /// addressHandle a sprite or rectangle size, and filterCache and timerPosition a rectangle's
    /// left and top.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 64)]
    internal struct PluginScope
    {
        [FieldOffset(0)]
        public SharpDX.Vector4 uriInstance;
        [FieldOffset(16)]
        public float em;
        [FieldOffset(20)]
        public float windowCache;
        [FieldOffset(24)]
        public float lastKeywords;
        [FieldOffset(28)]
        public float categoryDisposed;
        [FieldOffset(32)]
        public float fontSet;
        [FieldOffset(36)]
        public float addressHandle;
        [FieldOffset(40)]
        public float filterCache;
        [FieldOffset(44)]
        public float timerPosition;
        [FieldOffset(48)]
        public SharpDX.Vector4 en;

        public bool ViewReference(PluginScope uriInstance)
        {
            // Each field is compared with its own type's Equals rather than ==, so for floats a
            // NaN matches another NaN here.
            return this.uriInstance.Equals(uriInstance.uriInstance)
                   && em.Equals(uriInstance.em)
                   && windowCache.Equals(uriInstance.windowCache)
                   && lastKeywords.Equals(uriInstance.lastKeywords)
                   && categoryDisposed.Equals(uriInstance.categoryDisposed)
                   && fontSet.Equals(uriInstance.fontSet)
                   && addressHandle.Equals(uriInstance.addressHandle)
                   && filterCache.Equals(uriInstance.filterCache)
                   && timerPosition.Equals(uriInstance.timerPosition);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies the running hash by 397 and XORs in the next field.
                // Unchecked lets the multiply wrap on overflow instead of throwing. The fields
                // hashed are the ones ViewReference compares, so equal values give equal hashes.
                int temp0 = uriInstance.GetHashCode();
                temp0 = (temp0*397) ^ em.GetHashCode();
                temp0 = (temp0*397) ^ windowCache.GetHashCode();
                temp0 = (temp0*397) ^ lastKeywords.GetHashCode();
                temp0 = (temp0*397) ^ categoryDisposed.GetHashCode();
                temp0 = (temp0*397) ^ fontSet.GetHashCode();
                temp0 = (temp0*397) ^ addressHandle.GetHashCode();
                temp0 = (temp0*397) ^ filterCache.GetHashCode();
                temp0 = (temp0*397) ^ timerPosition.GetHashCode();
                return temp0;
            }
        }

        public override bool Equals(object obj)
        {
            // A null object never equals the struct, and anything not boxed as PluginScope fails
            // the is check and also returns false.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            return obj is PluginScope && ViewReference((PluginScope) obj);
        }
    }

    /// <summary>
    /// 4*4*4*6 = 384 bytes: five 64-byte matrices fill offsets 0 to 319 and four Vector4 values
    /// fill 320 to 383, leaving no padding.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=4 * 4 * 4 * 6)]
    internal struct DomainLayout
    {
        [FieldOffset(0)]
        public SharpDX.Matrix uriInstance;
        [FieldOffset(64)]
        public SharpDX.Matrix windowCache;
        [FieldOffset(128)]
        public SharpDX.Matrix lastKeywords;
        [FieldOffset(192)]
        public SharpDX.Matrix categoryDisposed;
        [FieldOffset(256)]
        public SharpDX.Matrix fontSet;

        [FieldOffset(320)]
        public SharpDX.Vector4 eo;
        [FieldOffset(336)]
        public SharpDX.Vector4 ep;
        [FieldOffset(352)]
        public SharpDX.Vector4 eq;
        [FieldOffset(368)]
        public SharpDX.Vector4 er;
#region Equality
        public bool ViewReference(DomainLayout uriInstance)
        {
            return this.uriInstance.Equals(uriInstance.uriInstance)
                   && windowCache.Equals(uriInstance.windowCache)
                   && lastKeywords.Equals(uriInstance.lastKeywords)
                   && categoryDisposed.Equals(uriInstance.categoryDisposed)
                   && fontSet.Equals(uriInstance.fontSet)
                && eo.Equals(uriInstance.eo)
                && ep.Equals(uriInstance.ep)
                && eq.Equals(uriInstance.eq)
                   && er.Equals(uriInstance.er);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int temp0 = uriInstance.GetHashCode();
                temp0 = (temp0*397) ^ windowCache.GetHashCode();
                temp0 = (temp0*397) ^ lastKeywords.GetHashCode();
                temp0 = (temp0*397) ^ categoryDisposed.GetHashCode();
                temp0 = (temp0*397) ^ fontSet.GetHashCode();
                temp0 = (temp0 * 397) ^ eo.GetHashCode();
                temp0 = (temp0 * 397) ^ ep.GetHashCode();
                temp0 = (temp0 * 397) ^ eq.GetHashCode();
                temp0 = (temp0 * 397) ^ er.GetHashCode();
                return temp0;
            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            return obj is DomainLayout && ViewReference((DomainLayout) obj);
        }
#endregion
    }
}
