/*
 * Evaluates the signed cross product of the edge (x0,y0)-(x1,y1) with a point offset by 128 on
 * both axes, then updates it step by step as the point moves instead of recomputing it. Only the
 * six-argument constructor sets state; after the empty one, every step leaves value at zero. bry
 * reads the running value, and brz and bsa read the shifted deltas.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal class ClientDictionary
    {
        private int deltaX;
        private int deltaY;
        private int value;

        public ClientDictionary()
        {
        }

        public ClientDictionary(int x0, int y0, int x1, int y1, int pointX, int pointY)
        {
            this.deltaX = x1 - x0;
            this.deltaY = y1 - y0;
            // The products are formed in double before bor turns the result into an int. Example:
            // for edge (0,0)-(256,0) and point (0,0), deltaX is 256 and deltaY is 0, so the
            // argument is -(128*256) = -32768.
            this.value = TextFileEventArgs.bor((double)(pointX + 128 - x1) * (double)this.deltaY - (double)(pointY + 128 - y1) * (double)this.deltaX);

            // The shift comes after value is set, so each delta is the change for a 256-unit move:
            // +256 in pointX adds deltaY, and +256 in pointY subtracts deltaX.
            this.deltaX <<= 8;
            this.deltaY <<= 8;
        }

        public void CopyBuilder()
        {
            this.value += this.deltaY;
        }

        public void JoinControl()
        {
            this.value -= this.deltaY;
        }

        public void BuildMenuItem()
        {
            this.value -= this.deltaX;
        }

        public void ShowOptions()
        {
            this.value += this.deltaX;
        }

        /// <summary>
        /// Every call takes the +256 x step. A positive direction also moves y by +256 and a
        /// negative one by -256; zero leaves y unchanged.
        /// </summary>
        public void CopyBuilder(int direction)
        {
            this.value += this.deltaY;
            if (direction > 0)
            {
                this.value -= this.deltaX;
            }

            if (direction < 0)
            {
                this.value += this.deltaX;
            }
        }

        public void JoinControl(int direction)
        {
            this.value -= this.deltaY;
            if (direction > 0)
            {
                this.value -= this.deltaX;
            }

            if (direction < 0)
            {
                this.value += this.deltaX;
            }
        }

        public void BuildMenuItem(int direction)
        {
            this.value -= this.deltaX;
            if (direction > 0)
            {
                this.value += this.deltaY;
            }

            if (direction < 0)
            {
                this.value -= this.deltaY;
            }
        }

        public void ShowOptions(int direction)
        {
            this.value += this.deltaX;
            if (direction > 0)
            {
                this.value += this.deltaY;
            }

            if (direction < 0)
            {
                this.value -= this.deltaY;
            }
        }

        public int bry()
        {
            return this.value;
        }

        public int brz()
        {
            return this.deltaX;
        }

        public int bsa()
        {
            return this.deltaY;
        }
    }
}
