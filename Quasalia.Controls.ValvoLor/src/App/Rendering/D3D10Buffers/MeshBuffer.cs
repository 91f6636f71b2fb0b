/*
 * EffectBuffer implementing IMeshBuffer that forwards construction to the base.
 */
namespace App.Rendering.D3D10Buffers
{
    using Quasalia.Controls.ValvoLor.Context.D3D10.RenderBuffers;

    using SharpDX.Direct3D10;

    internal class MeshBuffer : EffectBuffer, IMeshBuffer
    {
        /// <summary>
        /// Field initializers run before the base constructor, so both sizes are read from
        /// ConfigReader once per instance.
        /// </summary>
        private float _cubeSize = ConfigReader.ReadSingle(3600);

        private float _diamondSize = ConfigReader.ReadSingle(3604);

        public MeshBuffer(
            int triangleCount,
            SharpDX.Direct3D10.Device device,
            Effect effect)
           : base(triangleCount, device, effect)
        {
        }
    }
}
