/*
 * EffectBuffer subclass that forwards its count, device and effect to the base constructor and
 * declares a readonly offset field.
 */
namespace App.Rendering.D3D10Buffers
{
    using SharpDX.Direct3D10;

    internal class SliceBuffer : EffectBuffer
    {
        private readonly int _offset;

        public SliceBuffer(
            int count,
            SharpDX.Direct3D10.Device device,
            Effect effect)
           : base(count, device, effect)
        {
        }
    }
}
