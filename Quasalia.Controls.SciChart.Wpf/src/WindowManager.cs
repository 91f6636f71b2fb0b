/*
 * Holds a key and a direction flag, and uses them to size byte blocks, convert byte slices to and
 * from ConnectionContext values, and transform a value with the key. CopyBuilder(bool,
 * FileContext) must be called first, since every other member reads the key, flag or bit size it
 * stores. When the key is a ControlStack, the transform combines two separate calculations made
 * from the key's stored parts; otherwise it makes a single ShowOptions call.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal class WindowManager
	{
		private ViewSettings key;
		private bool forEncryption;
		private int bitSize;

		public WindowManager()
		{
		}

		internal void CopyBuilder(bool forEncryption, FileContext parameters)
		{
			// The cast throws InvalidCastException if parameters is not a ViewSettings.
			key = (ViewSettings)(object)parameters;
			this.forEncryption = forEncryption;
			bitSize = key.f_.a_;
		}

		/// <summary>
		/// Mirrors JoinControl(): the forEncryption setting picks one byte fewer than needed for
		/// bitSize bits, e.g. 127 for 1024, or the full 128.
		/// </summary>
		internal int CopyBuilder()
		{
			if (forEncryption)
			{
				return (bitSize - 1) / 8;
			}
			else
			{
				return (bitSize + 7) / 8;
			}
		}

		internal int JoinControl()
		{
			if (forEncryption)
			{
				return (bitSize + 7) / 8;
			}
			else
			{
				return (bitSize - 1) / 8;
			}
		}

		internal ConnectionContext CopyBuilder(byte[] input, int offset, int length)
		{
			byte[] b;
			// Copies only when the slice is not the whole array; otherwise the ConnectionContext
			// gets input itself.
			if (offset != 0 || length != input.Length)
			{
				b = new byte[length];
				System.Array.Copy((System.Array)input, offset, (System.Array)b, 0, length);
			}
			else
			{
				b = input;
			}
			ConnectionContext r = new ConnectionContext(1, b);
			return r;
		}

		internal byte[] JoinControl(ConnectionContext value)
		{
			byte[] w = value.bkq();
			if (forEncryption)
			{
				int c = JoinControl();
				// Left-pads with zeros to the full block length, e.g. 126 bytes copied into 128 at
				// offset 2.
				if (w.Length < c)
				{
					byte[] arr = new byte[c];
					w.CopyTo((System.Array)arr, arr.Length - w.Length);
					w = arr;
				}
			}
			return w;
		}

		internal ConnectionContext CopyBuilder(ConnectionContext input)
		{
			if (key is ControlStack)
			{
				ControlStack crtKey = (ControlStack)(object)key;
				ConnectionContext p = crtKey.h_;
				ConnectionContext q = crtKey.i_;
				ConnectionContext dP = crtKey.ShowOptions;
				ConnectionContext dQ = crtKey.ResolveGroup;
				ConnectionContext qInv = crtKey.TestSelection;
				// Each half is computed separately with its paired key parts, then combined
				// through qInv, p and q into the result.
				ConnectionContext mP = input.CopyPane(p).ShowOptions(dP, p);
				ConnectionContext mQ = input.CopyPane(q).ShowOptions(dQ, q);
				ConnectionContext h = mP.ChangeCondition(mQ);
				h = h.InsertDeployment(qInv);
				h = h.OpenComponent(p);
				ConnectionContext m = h.InsertDeployment(q);
				m = m.CopyBuilder(mQ);
				return m;
			}
			else
			{
				return input.ShowOptions(key.JoinControl, key.f_);
			}
		}
	}
}
