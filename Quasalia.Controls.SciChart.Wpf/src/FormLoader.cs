/*
 * Single-edge form of EditorOptions: it computes one cross-product value for the edge
 * (x0,y0)-(x1,y1) against the point offset by 128, and CopyBuilder advances it by the shifted
 * deltaY.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal class FormLoader
    {
        private int deltaX;
        private int deltaY;
        private int value;

        public FormLoader()
        {
        }

        public FormLoader(int x0, int y0, int x1, int y1, int pointX, int pointY)
        {
            this.deltaX = MenuItemProvider.CopyBuilder(x1) - MenuItemProvider.CopyBuilder(x0);
            this.deltaY = MenuItemProvider.CopyBuilder(y1) - MenuItemProvider.CopyBuilder(y0);
            this.value = (MenuItemProvider.CopyBuilder(pointX + 128) - MenuItemProvider.CopyBuilder(x1)) * this.deltaY - (MenuItemProvider.CopyBuilder(pointY + 128) - MenuItemProvider.CopyBuilder(y1)) * this.deltaX;

            // The shift comes after value is computed, so each CopyBuilder call equals a 16-unit x
            // step.
            this.deltaX <<= 4;
            this.deltaY <<= 4;
        }

        public void CopyBuilder()
        {
            this.value += this.deltaY;
        }

        public int brw()
        {
            return this.value;
        }
    }
}
