/*
 * Two value types with hand-set byte layouts, 64 and 384 bytes, that also give value equality.
 * Each typed Equals compares fields one by one, and each GetHashCode mixes the same fields in the
 * same order, so values that compare equal also hash alike. Equals(object) rejects null and other
 * types and then defers to the typed Equals. Because every FieldOffset is explicit, the bytes do
 * not depend on how the runtime would otherwise order or pad the fields.
 */
using System.Runtime.InteropServices;
using SharpDX;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    /// <summary>
    /// Per-draw shader constants: colour, the viewport size in ViewportWidth/ViewportHeight, and a
    /// rectangle or sprite size in PrimitiveLeft/PrimitiveTop/SpriteOrPrimitiveWidth/SpriteOrPrimitiveHeight; the layout has to match
    /// the shader's constant buffer.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 64)]
    internal struct ToolbarDesigner
    {
        /// <summary>
        /// Color fills bytes 0 to 15, and the eight floats that follow fill bytes 16 to 47 as two
        /// 16-byte rows. No value crosses a 16-byte boundary, which HLSL constant packing does not
        /// allow.
        /// </summary>
        [FieldOffset(0)]
        public Vector4 Color;
        [FieldOffset(16)]
        public float HalfOfThickness;
        [FieldOffset(20)]
        public float SmoothBorderThickness;
        [FieldOffset(24)]
        public float ViewportWidth;
        [FieldOffset(28)]
        public float ViewportHeight;
        [FieldOffset(32)]
        public float SpriteOrPrimitiveWidth;
        [FieldOffset(36)]
        public float SpriteOrPrimitiveHeight;
        [FieldOffset(40)]
        public float PrimitiveLeft;
        [FieldOffset(44)]
        public float PrimitiveTop;
        /// <summary>
        /// FillColor takes the last 16 bytes, 48 to 63, so the fields exactly fill the declared
        /// Size of 64. That size is a multiple of 16, as Direct3D requires for constant buffers.
        /// </summary>
        [FieldOffset(48)]
        public Vector4 FillColor;

        /// <summary>
        /// Field-by-field equality over all fields except FillColor, which is why equality and the hash
        /// both leave it out.
        /// </summary>
        public bool Equals(ToolbarDesigner other)
        {
            return other.Color.Equals(this.Color)
                   && other.HalfOfThickness.Equals(HalfOfThickness)
                   && other.SmoothBorderThickness.Equals(SmoothBorderThickness)
                   && other.ViewportWidth.Equals(ViewportWidth)
                   && other.ViewportHeight.Equals(ViewportHeight)
                   && other.SpriteOrPrimitiveWidth.Equals(SpriteOrPrimitiveWidth)
                   && other.SpriteOrPrimitiveHeight.Equals(SpriteOrPrimitiveHeight)
                   && other.PrimitiveLeft.Equals(PrimitiveLeft)
                   && other.PrimitiveTop.Equals(PrimitiveTop);
        }

        /// <summary>
        /// The hash starts from Color's hash. For each later field it multiplies the running value
        /// by 397 and XORs in that field's hash, so the position of a value among the fields
        /// changes the result. Overflow wraps in C#'s default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = Color.GetHashCode();
            hashCode = (hashCode * 397) ^ HalfOfThickness.GetHashCode();
            hashCode = (hashCode * 397) ^ SmoothBorderThickness.GetHashCode();
            hashCode = (hashCode * 397) ^ ViewportWidth.GetHashCode();
            hashCode = (hashCode * 397) ^ ViewportHeight.GetHashCode();
            hashCode = (hashCode * 397) ^ SpriteOrPrimitiveWidth.GetHashCode();
            hashCode = (hashCode * 397) ^ SpriteOrPrimitiveHeight.GetHashCode();
            hashCode = (hashCode * 397) ^ PrimitiveLeft.GetHashCode();
            hashCode = (hashCode * 397) ^ PrimitiveTop.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Null and any boxed value that is not a ToolbarDesigner compare unequal. Otherwise the
        /// value is unboxed and handed to the typed Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            return obj is ToolbarDesigner && Equals((ToolbarDesigner)obj);
        }
    }

    /// <summary>
    /// Five 64-byte matrices fill bytes 0 to 319, and four 16-byte vectors follow at 320, 336, 352
    /// and 368. That gives exactly 384 bytes, a multiple of 16.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 384)]
    internal struct DatabaseStack
    {
        [FieldOffset(0)]
        public Matrix World;
        [FieldOffset(64)]
        public Matrix View;
        [FieldOffset(128)]
        public Matrix Projection;
        [FieldOffset(192)]
        public Matrix WorldView;
        [FieldOffset(256)]
        public Matrix WorldViewProjection;
        [FieldOffset(320)]
        public Vector4 et;
        [FieldOffset(336)]
        public Vector4 Viewport;
        [FieldOffset(352)]
        public Vector4 CustomParameters;
        [FieldOffset(368)]
        public Vector4 CustomParameters2;

        /// <summary>
        /// All nine fields are compared, with none left out, and GetHashCode below mixes the same
        /// nine in the same order.
        /// </summary>
        public bool Equals(DatabaseStack other)
        {
            return other.World.Equals(this.World) 
                   && other.View.Equals(View)
                   && other.Projection.Equals(Projection)
                   && other.WorldView.Equals(WorldView) 
                   && other.WorldViewProjection.Equals(WorldViewProjection)
                   && other.et.Equals(et) 
                   && other.Viewport.Equals(Viewport) 
                   && other.CustomParameters.Equals(CustomParameters)
                   && other.CustomParameters2.Equals(CustomParameters2);
        }

        public override int GetHashCode()
        {
            var hashCode = World.GetHashCode();
            hashCode = (hashCode * 397) ^ View.GetHashCode();
            hashCode = (hashCode * 397) ^ Projection.GetHashCode();
            hashCode = (hashCode * 397) ^ WorldView.GetHashCode();
            hashCode = (hashCode * 397) ^ WorldViewProjection.GetHashCode();
            hashCode = (hashCode * 397) ^ et.GetHashCode();
            hashCode = (hashCode * 397) ^ Viewport.GetHashCode();
            hashCode = (hashCode * 397) ^ CustomParameters.GetHashCode();
            hashCode = (hashCode * 397) ^ CustomParameters2.GetHashCode();
            return hashCode;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            return obj is DatabaseStack && Equals((DatabaseStack)obj);
        }
    }
}
