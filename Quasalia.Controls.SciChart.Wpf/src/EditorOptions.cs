/*
 * Tracks two cross-product values at once, for the edges from (x0,y0) to (x1,y1) and from (x0,y0)
 * to (x2,y2). Each is measured against a point offset by 128, with every coordinate first passed
 * through MenuItemProvider.CopyBuilder. The eight-argument constructor must run before
 * CopyBuilder, and brx and JoinControl read the two values.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal class EditorOptions
    {
        private int firstDeltaX;
        private int firstDeltaY;
        private int secondDeltaX;
        private int secondDeltaY;
        private int firstValue;
        private int secondValue;

        public EditorOptions()
        {
        }

        public EditorOptions(int x0, int y0, int x1, int y1, int x2, int y2, int pointX, int pointY)
        {
            this.firstDeltaX = MenuItemProvider.CopyBuilder(x1) - MenuItemProvider.CopyBuilder(x0);
            this.firstDeltaY = MenuItemProvider.CopyBuilder(y1) - MenuItemProvider.CopyBuilder(y0);
            this.secondDeltaX = MenuItemProvider.CopyBuilder(x2) - MenuItemProvider.CopyBuilder(x0);
            this.secondDeltaY = MenuItemProvider.CopyBuilder(y2) - MenuItemProvider.CopyBuilder(y0);
            // Each value is anchored at its edge's far vertex, x1 or x2, and the products use
            // plain int arithmetic.
            this.firstValue = (MenuItemProvider.CopyBuilder(pointX + 128) - MenuItemProvider.CopyBuilder(x1)) * this.firstDeltaY - (MenuItemProvider.CopyBuilder(pointY + 128) - MenuItemProvider.CopyBuilder(y1)) * this.firstDeltaX;
            this.secondValue = (MenuItemProvider.CopyBuilder(pointX + 128) - MenuItemProvider.CopyBuilder(x2)) * this.secondDeltaY - (MenuItemProvider.CopyBuilder(pointY + 128) - MenuItemProvider.CopyBuilder(y2)) * this.secondDeltaX;

            // The shift by 4 comes after both values are set, so CopyBuilder moves both edges
            // together by the change for a 16-unit rise in the converted x.
            this.firstDeltaX <<= 4;
            this.firstDeltaY <<= 4;
            this.secondDeltaX <<= 4;
            this.secondDeltaY <<= 4;
        }

        public void CopyBuilder()
        {
            this.firstValue += this.firstDeltaY;
            this.secondValue += this.secondDeltaY;
        }

        public int brx()
        {
            return this.firstValue;
        }

        public int JoinControl()
        {
            return this.secondValue;
        }
    }
}
