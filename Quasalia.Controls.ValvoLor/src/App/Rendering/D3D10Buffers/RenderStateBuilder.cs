/*
 * Links a new list head, a flag state and two factory nodes into their starting state, reading
 * three settings through ConfigReader.em. The list head and flag state each point their two links
 * at themselves, and the two nodes point at each other.
 */
namespace App.Rendering.D3D10Buffers
{
	internal class RenderStateBuilder
	{
		internal StateTypes.ListNode HeadList;
		internal StateTypes.FlagState FlagList;
		internal StateTypes.LinkedNode FirstNode;
		internal StateTypes.LinkedNode SecondNode;

		public RenderStateBuilder()
		{
			StateTypes.ListNode head = HeadList = new StateTypes.ListNode();
			StateTypes.FlagState flags = FlagList = new StateTypes.FlagState();
			StateTypes.StateFactory factory = StateTypes.StateFactory.uq();
			StateTypes.LinkedNode first = FirstNode = factory.uo;
			StateTypes.LinkedNode second = SecondNode = factory.up;
			// The head's two links both point to itself and tz is cleared, so no other node is
			// attached yet.
			head.ty = head.tx = head;
			head.tz = null;
			flags.uh = flags.ug = flags;
			flags.ui = null;
			flags.uj = null;
			// Each flag is true only when ConfigReader.em returns a nonzero value.
			flags.ul = ConfigReader.em(5724) != 0;
			flags.um = ConfigReader.em(5728) != 0;
			// The first node refers to itself through us and to the second through ut, and the
			// second mirrors this.
			first.us = first;
			first.ut = second;
			first.uu = null;
			first.uv = null;
			first.uw = null;
			first.ux = null;
			first.uz = ConfigReader.em(5732);
			first.uy = null;
			second.us = second;
			second.ut = first;
			second.uu = null;
			second.uv = null;
			second.uw = null;
			second.ux = null;
			second.uz = ConfigReader.em(5736);
			second.uy = null;
		}
	}
}
