/*
 * Draws a vertical column of coloured points. CopyBuilder builds an input layout with a 2D float
 * position followed by a packed colour. BuildMenuItem writes one point per colour at a fixed X,
 * evenly spaced in Y from currentValues toward currentId. It then queues a point-list batch on ek
 * that carries the viewport size and the Y step.
 */
using System.Collections.Generic;
using System.Windows;
using SharpDX.D3DCompiler;
using SharpDX.Direct3D;
using SharpDX.Direct3D10;
using SharpDX.DXGI;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class ProjectFactory : ActivatorManager
    {
        public ProjectFactory(int firstFont, SharpDX.Direct3D10.Device currentValues, Effect currentId): base(firstFont, currentValues, currentId) { }

        public override void CopyBuilder()
        {
            var technique = en.GetTechniqueByIndex(12);
            var pass = technique.GetPassByIndex(0);
            ShaderBytecode inputSignature;
            inputSignature = pass.Description.Signature;

            // Offsets 0 and 8 make a 12-byte vertex, which must match the stride JoinControl
            // returns; the signature comes from pass 0 of technique 12.
            eq = new InputLayout(ef, (byte[])inputSignature, new [] {
                new InputElement("POSITION", 0, Format.R32G32_Float, 0, 0),
                new InputElement("COLOR" , 0, Format.B8G8R8A8_UNorm, 8, 0)
            });
        }
        public override int JoinControl()
        {return SharpDX.Vector2.SizeInBytes + 4;}
        
        public void BuildMenuItem(int firstFont, int currentValues, int currentId, IList<int> containerInstance, double lineList, bool parentQuery)
        {          
            var count = containerInstance.Count;
            // This is the Y step per point: from 0 to 100 with 4 colours it is 25, so points land
            // at 0, 25, 50 and 75. An empty list makes this a float division by zero, writes no
            // points and still queues a zero-count entry.
            var num = (float)(currentId - currentValues) / (float)count;

            // Opacity from 0 to 1 becomes the alpha byte: 0.5 gives (int)127.5 = 127, which is
            // shifted to 0x7F000000.
            var num2 = (int)(lineList * 255.0);
            num2 <<= 24;

            if (((ActivatorManager)this).BuildMenuItem < count)
            {
                ResolveImage();
                ResolveGroup();
            }

            float item = currentValues;
            // ei is read after the resize step and before any point is written, and is stored with
            // the queued entry.
            var attributes = ei;
            int i;
            Point pos;
            int index, num4;
            for (i = 0; i < count; i++)
            {
                pos = new Point(firstFont, item);
                index = i;
                num4 = containerInstance[index];
                // Each colour keeps its RGB and takes the shared alpha, so 0xFF112233 becomes
                // 0x7F112233 at opacity 0.5.
                num4 &= 16777215;
                num4 |= num2;
                BuildMenuItem(pos, num4);
                item += num;
            }
            var technique = new ToolbarDesigner {
                ViewportHeight = (float)((ActivatorManager)this).BuildMenuItem.Height,
                ViewportWidth = (float)((ActivatorManager)this).BuildMenuItem.Width,
                SpriteOrPrimitiveWidth = 1f,
                SpriteOrPrimitiveHeight = num
            };

            ek.Add(new RegistryOptions {
                ez = ProcessLoader.captionLength,
                fa = PrimitiveTopology.PointList,
                firstFont = attributes,
                currentValues = count,
                fb = technique
            });
        }
    }
}
