/*
 * Wraps one Direct3D10 constant buffer sized to the struct T0 and rewrites its whole contents from
 * a T0 value on each update. The second constructor fills it once at creation, and Dispose
 * releases the buffer.
 */
using System;

using SharpDX.Direct3D10;
using SharpDX;
using Buffer = SharpDX.Direct3D10.Buffer;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    // <summary>    
    // A constant <see cref="T:SharpDX.Direct3D10.Buffer" /> based on a custom struct with StructLayout(Explicit) 
    // </summary>

    // <typeparam name="T0">The struct to use for the constant buffer</typeparam>
    internal class NetworkFactory<T0> : IDisposable where T0 : struct
    {
        private readonly Buffer dataWrapper;

        public NetworkFactory(Device uriInstance)
        {
            // The buffer size is T0's unmanaged size; for PluginScope that is 64 bytes.
            int sizeInBytes = SharpDX.Utilities.SizeOf<T0>();

            dataWrapper = new Buffer(uriInstance, new BufferDescription()
            {
                Usage = ResourceUsage.Dynamic, 
                BindFlags = BindFlags.ConstantBuffer, 
                SizeInBytes = sizeInBytes, 
                CpuAccessFlags = CpuAccessFlags.Write, 
                OptionFlags = ResourceOptionFlags.None
            });
        }

        public NetworkFactory(Device uriInstance, T0 windowCache) : this(uriInstance)
        {
            ViewReference(windowCache);
        }

        public Buffer Buffer
        {
            get { return dataWrapper; }
        }

        public void ViewReference(T0 uriInstance)
        {
            // WriteDiscard hands back fresh memory and drops the old contents, which the Dynamic
            // usage and CPU write access set in the constructor allow. The stream is closed before
            // Unmap so the write is complete first.
            using (var constantBufferResource = dataWrapper.Map(MapMode.WriteDiscard, MapFlags.None))
            {
                // Write data to the Constant Buffer
                long writeMirror = constantBufferResource.Seek(0, System.IO.SeekOrigin.Begin);

                constantBufferResource.Write<T0>(uriInstance);
                constantBufferResource.Close();
            }

            dataWrapper.Unmap();
        }

        public void Dispose()
        {
            if (dataWrapper != null)
            {
                dataWrapper.Dispose();
            }
        }
    }
}
