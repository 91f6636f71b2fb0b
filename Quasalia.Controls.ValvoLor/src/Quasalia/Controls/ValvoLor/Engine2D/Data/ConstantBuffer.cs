/*
 * Wraps a Direct3D 10 constant buffer sized for one value of the struct T, created dynamic with
 * CPU write access so that UpdateValue can overwrite it from the CPU.
 */
using System;
using System.IO;
using SharpDX;
using SharpDX.Direct3D10;
using Buffer = SharpDX.Direct3D10.Buffer;

namespace Quasalia.Controls.ValvoLor.Engine2D.Data
{
    internal class ConstantBuffer<T> : IDisposable where T : struct
    {
        private readonly Buffer _buffer;
        public Buffer Buffer
        {
            get
            {
                return _buffer;
            }
        }
        public ConstantBuffer(Device device)
        {
            // Direct3D 10 requires constant buffer sizes in multiples of 16 bytes, so creation
            // succeeds only when T's size is one.
            int size = Utilities.SizeOf<T>();
            _buffer = new Buffer(device, new BufferDescription
            {
                Usage = ResourceUsage.Dynamic,
                BindFlags = BindFlags.ConstantBuffer,
                SizeInBytes = size,
                CpuAccessFlags = CpuAccessFlags.Write,
                OptionFlags = ResourceOptionFlags.None
            });
        }
        public ConstantBuffer(Device device, T v) : this(device)
        {
            UpdateValue(v);
        }
        public void UpdateValue(T value)
        {
            // WriteDiscard drops the previous contents and hands back fresh memory, so the whole
            // value is written from offset zero on every update.
            using (DataStream dataStream = _buffer.Map(MapMode.WriteDiscard, MapFlags.None))
            {
                dataStream.Seek(0, SeekOrigin.Begin);
                dataStream.Write(value);
                dataStream.Close();
            }
            // Unmap must follow every Map before the GPU can use the buffer again.
            _buffer.Unmap();
        }
        public void Dispose()
        {
            if (_buffer != null)
            {
                _buffer.Dispose();
            }
        }
    }
}
