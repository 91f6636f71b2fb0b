/*
 * Owns one Direct3D 10 constant buffer sized by Utilities.SizeOf for the struct T. The buffer is
 * dynamic and CPU-writable, CopyBuilder hands it out for binding, and UpdateValue overwrites it
 * with one T. Dispose releases it, after which it must not be bound or updated.
 */
using System;
using SharpDX;
using SharpDX.Direct3D10;
using Buffer = SharpDX.Direct3D10.Buffer;
using DataStream = SharpDX.DataStream;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class Process<T> : IDisposable where T : struct
    {
        private readonly Buffer buffer;

        public Process(Device device)
        {
            var size = Utilities.SizeOf<T>();
            buffer = new Buffer(device, new BufferDescription
            {
                Usage = ResourceUsage.Dynamic, 
                BindFlags = BindFlags.ConstantBuffer,
                SizeInBytes = size,
                CpuAccessFlags = CpuAccessFlags.Write,
                OptionFlags = ResourceOptionFlags.None
            });
        }

        public Process(Device device, T value)
            : this(device)
        {
            UpdateValue(value);
        }

        public Buffer CopyBuilder
        {
            get
            {
                return buffer;
            }
        }

        public void UpdateValue(T value)
        {
            // WriteDiscard hands back memory whose earlier contents are gone, so the whole T is
            // written again from offset 0 on every call.
            using (var dataStream = this.buffer.Map(MapMode.WriteDiscard, MapFlags.None))
            {
                dataStream.Seek(0L, System.IO.SeekOrigin.Begin);
                dataStream.Write(value);
                dataStream.Close();
            }
            this.buffer.Unmap();
        }

        public void Dispose()
        {
            if (buffer != null)
            {
                buffer.Dispose();
            }
        }
    }
}
