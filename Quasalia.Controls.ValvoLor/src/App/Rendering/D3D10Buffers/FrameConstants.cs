/*
 * Lays out the per-frame shader constants as a fixed 384-byte struct whose fields sit at
 * 16-byte-aligned offsets, matching Direct3D 10 constant buffer packing.
 */
namespace App.Rendering.D3D10Buffers
{
    using System;
    using System.Runtime.InteropServices;

    using SharpDX;

    [StructLayout(LayoutKind.Explicit, Size = 24 * 4 * sizeof(float))]
    internal partial struct FrameConstants
    {
        /// <summary>
        /// Offsets are in bytes: each Matrix spans 64 bytes, so the five matrices fill 0 to 319,
        /// and the four Vector4 values take one 16-byte register each up to 384.
        /// </summary>
        [FieldOffset(0)]
        public Matrix WorldMatrix;

        [FieldOffset(4 * 16)]
        public Matrix ViewMatrix;

        [FieldOffset(8 * 16)]
        public Matrix ProjectionMatrix;

        [FieldOffset(12 * 16)]
        public Matrix WorldViewMatrix;

        [FieldOffset(16 * 16)]
        public Matrix ViewProjectionMatrix;

        [FieldOffset(20 * 16)]
        public Vector4 CameraPosition;

        [FieldOffset(21 * 16)]
        public Vector4 LightDirection;

        [FieldOffset(22 * 16)]
        public Vector4 DiffuseColor;

        [FieldOffset(23 * 16)]
        public Vector4 FogParameters;

        /// <summary>
        /// Multiplies the running hash by a ConfigReader.ReadInt32 value, with a different key per
        /// step, then XORs in the next field's hash; * binds tighter than ^.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = this.WorldMatrix.GetHashCode();
            hashCode = hashCode * ConfigReader.ReadInt32(4080) ^ this.ViewMatrix.GetHashCode();
            hashCode = hashCode * ConfigReader.ReadInt32(4084) ^ this.ProjectionMatrix.GetHashCode();
            hashCode = hashCode * ConfigReader.ReadInt32(4088) ^ this.WorldViewMatrix.GetHashCode();
            hashCode = hashCode * ConfigReader.ReadInt32(4092) ^ this.ViewProjectionMatrix.GetHashCode();
            hashCode = hashCode * ConfigReader.ReadInt32(4096) ^ this.CameraPosition.GetHashCode();
            hashCode = hashCode * ConfigReader.ReadInt32(4100) ^ this.LightDirection.GetHashCode();
            hashCode = hashCode * ConfigReader.ReadInt32(4104) ^ this.DiffuseColor.GetHashCode();
            hashCode = hashCode * ConfigReader.ReadInt32(4108) ^ this.FogParameters.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Null or another type gives false; a boxed FrameConstants is unboxed and passed to the
        /// typed Equals overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            return obj is FrameConstants && this.Equals((FrameConstants)obj);
        }
    }
}
