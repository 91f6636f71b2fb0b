namespace Quasalia.Controls.ValvoLor.Model
{
    public interface IDataDisplay3D
    {
        /// <summary>
        /// Sets the data display z values which are used by the renderers for drawing
        /// </summary>
        void SetData(double[][] data);

        /// <summary>
        /// Sets one row of z values at xIndex; sizeX and sizeY give the grid dimensions the row
        /// belongs to.
        /// </summary>
        void SetDataRow(int xIndex, float[] data, int sizeX, int sizeY);
    }
}
