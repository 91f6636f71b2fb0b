/*
 * EffectBuffer subclass whose only member is a constructor forwarding count, device and effect to
 * the base.
 */
namespace App.Rendering.D3D10Buffers
{
    using SharpDX.Direct3D10;

    internal class TextBuffer : EffectBuffer
    {
        public TextBuffer(
            int count,
            SharpDX.Direct3D10.Device device,
            Effect effect)
           : base(count, device, effect)
        {
        }
    }
}
