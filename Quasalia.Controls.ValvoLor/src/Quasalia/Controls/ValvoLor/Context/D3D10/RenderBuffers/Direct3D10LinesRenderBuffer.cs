/*
 * Describes vertices for line drawing as a two-float position followed by a packed BGRA color.
 * Initialize builds the matching input layout from the first pass of the effect's first technique,
 * and GetVertexByteSize reports the stride for those vertices.
 */
using SharpDX;
using SharpDX.Direct3D10;
using SharpDX.DXGI;

namespace Quasalia.Controls.ValvoLor.Context.D3D10.RenderBuffers
{
    internal class Direct3D10LinesRenderBuffer : Direct3D10RenderContextBuffer
    {
        protected const float MinDistanceSquaredForCulling = 0.5f;

        public Direct3D10LinesRenderBuffer(int iMemoryREquired, Device device, Effect effect)
            : base(iMemoryREquired, device, effect)
        {
        }

        public override void Initialize()
        {
            var effectTechnique = _effect.GetTechniqueByIndex(0);
            var effectPass = effectTechnique.GetPassByIndex(0);

            // Create vertex declaration
            _inputLayout = new InputLayout(_device, effectPass.Description.Signature, new[]
            {
                new InputElement
                {
                    SemanticName = "POSITION", SemanticIndex = 0, Format = Format.R32G32_Float, AlignedByteOffset = 0, Classification = InputClassification.PerVertexData
                },
                new InputElement
                {
                    SemanticName = "COLOR", SemanticIndex = 0, Format = Format.B8G8R8A8_UNorm, AlignedByteOffset = 8, Classification = InputClassification.PerVertexData
                }
            });
        }

        public override int GetVertexByteSize()
        {
            // 8 bytes of position plus 4 of color gives 12, which must agree with the layout
            // offsets above.
            return Vector2.SizeInBytes + sizeof(uint);
        }
    }
}
