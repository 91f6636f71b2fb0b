using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// 4x4 matrix of doubles stored row-major in a 16-element array, so element (row, column) lives
    /// at index row * 4 + column. Translation sits in row 3, so points are treated as row vectors
    /// multiplied on the left.
    /// </summary>
    internal class OutlineManager
    {
        private double[] elements = new double[16];

        public OutlineManager()
        {
            // The elements array starts as all zeros, so setting the four diagonal entries is
            // enough to make the identity.
            this.JoinControl(0, 0, 1.0);
            this.JoinControl(1, 1, 1.0);
            this.JoinControl(2, 2, 1.0);
            this.JoinControl(3, 3, 1.0);
        }

        public OutlineManager(OutlineManager source)
        {
            for (int i = 0; i < 16; i++)
            {
                // Copies element by element so the new matrix never shares its array with the
                // source.
                this.elements[i] = source.elements[i];
            }
        }

        public OutlineManager(double[] values)
        {
            // Copies exactly 16 entries; a shorter array throws and extra entries are ignored.
            this.JoinControl(values);
        }

        public double this[int index]
        {
            get
            {
                // Flat index 0..15 in row-major order, for example index 7 is (row 1, column 3).
                return this.elements[index];
            }

            set
            {
                this.elements[index] = value;
            }
        }

        public double this[int row, int column]
        {
            get
            {
                return this.JoinControl(row, column);
            }

            set
            {
                this.JoinControl(row, column, value);
            }
        }

        /// <summary>
        /// Returns the value of a matrix element.
        /// </summary>
        /// <param name="row">Row of element desired.</param>
        /// <param name="column">Column of element desired.</param>
        /// <returns>Value of (row,column) entry.</returns>
        public double JoinControl(int row, int column)
        {
            // Row and column are not range-checked on their own; (0, 5) reads flat index 5, which
            // is (1, 1), and only an index outside 0..15 throws.
            return this.elements[row * 4 + column];
        }

        /// <summary>
        /// Sets that value of a matrix element.
        /// </summary>
        /// <param name="row">Row of matrix to set.</param>
        /// <param name="column">Column of matrix to set.</param>
        /// <param name="value">Value to set the (row,column) element to.</param>
        public void JoinControl(int row, int column, double value)
        {
            this.elements[row * 4 + column] = value;
        }

        public void BuildMenuItem(int row, int column, double value)
        {
            // Adds to the element rather than replacing it; the product routine relies on this to
            // accumulate sums.
            this.elements[row * 4 + column] += value;
        }

        /// <summary>
        /// Sets this matrix to the identity.
        /// </summary>
        public void CopyBuilder()
        {
            // Zeroing first matters because the identity setters touch only the diagonal.
            this.JoinControl();
            this.JoinControl(0, 0, 1.0);
            this.JoinControl(1, 1, 1.0);
            this.JoinControl(2, 2, 1.0);
            this.JoinControl(3, 3, 1.0);
        }

        /// <summary>
        /// Sets all entries in this matrix to 0.
        /// </summary>
        public void JoinControl()
        {
            for (int i = 0; i < 16; i++)
            {
                this.elements[i] = 0.0;
            }
        }

        /// <summary>
        /// Writes the inverse of a matrix into another.
        /// </summary>
        /// <param name="source">Elements of the matrix to invert.</param>
        /// <param name="result">Receives the elements of the inverse.</param>
        private static void Invert(double[] source, double[] result)
        {
            // Works on a transposed copy with cofactor pairs, so source and result must not be the
            // same array or the input would be overwritten while it is still being read.
            double[] tmp = new double[12];
            double[] src = new double[16];

            double det;

            // transpose matrix
            for (int i = 0; i < 4; i++)
            {
                // Transposes into src: src[i] holds source column i, so the cofactor formulas
                // below run on the transpose.
                src[i] = source[i * 4];
                src[i + 4] = source[(i * 4) + 1];
                src[i + 8] = source[(i * 4) + 2];
                src[i + 12] = source[(i * 4) + 3];
            }

            // calculate pairs for first 8 elements (cofactors)
            tmp[0] = src[10] * src[15];
            tmp[1] = src[11] * src[14];
            tmp[2] = src[9] * src[15];
            tmp[3] = src[11] * src[13];
            tmp[4] = src[9] * src[14];
            tmp[5] = src[10] * src[13];
            tmp[6] = src[8] * src[15];
            tmp[7] = src[11] * src[12];
            tmp[8] = src[8] * src[14];
            tmp[9] = src[10] * src[12];
            tmp[10] = src[8] * src[13];
            tmp[11] = src[9] * src[12];

            // calculate first 8 elements (cofactors)
            result[0] = (tmp[0] * src[5]) + (tmp[3] * src[6]) + (tmp[4] * src[7]);
            result[0] -= (tmp[1] * src[5]) + (tmp[2] * src[6]) + (tmp[5] * src[7]);
            result[1] = (tmp[1] * src[4]) + (tmp[6] * src[6]) + (tmp[9] * src[7]);
            result[1] -= (tmp[0] * src[4]) + (tmp[7] * src[6]) + (tmp[8] * src[7]);
            result[2] = (tmp[2] * src[4]) + (tmp[7] * src[5]) + (tmp[10] * src[7]);
            result[2] -= (tmp[3] * src[4]) + (tmp[6] * src[5]) + (tmp[11] * src[7]);
            result[3] = (tmp[5] * src[4]) + (tmp[8] * src[5]) + (tmp[11] * src[6]);
            result[3] -= (tmp[4] * src[4]) + (tmp[9] * src[5]) + (tmp[10] * src[6]);
            result[4] = (tmp[1] * src[1]) + (tmp[2] * src[2]) + (tmp[5] * src[3]);
            result[4] -= (tmp[0] * src[1]) + (tmp[3] * src[2]) + (tmp[4] * src[3]);
            result[5] = (tmp[0] * src[0]) + (tmp[7] * src[2]) + (tmp[8] * src[3]);
            result[5] -= (tmp[1] * src[0]) + (tmp[6] * src[2]) + (tmp[9] * src[3]);
            result[6] = (tmp[3] * src[0]) + (tmp[6] * src[1]) + (tmp[11] * src[3]);
            result[6] -= (tmp[2] * src[0]) + (tmp[7] * src[1]) + (tmp[10] * src[3]);
            result[7] = (tmp[4] * src[0]) + (tmp[9] * src[1]) + (tmp[10] * src[2]);
            result[7] -= (tmp[5] * src[0]) + (tmp[8] * src[1]) + (tmp[11] * src[2]);

            // calculate pairs for second 8 elements (cofactors)
            tmp[0] = src[2] * src[7];
            tmp[1] = src[3] * src[6];
            tmp[2] = src[1] * src[7];
            tmp[3] = src[3] * src[5];
            tmp[4] = src[1] * src[6];
            tmp[5] = src[2] * src[5];
            tmp[6] = src[0] * src[7];
            tmp[7] = src[3] * src[4];
            tmp[8] = src[0] * src[6];
            tmp[9] = src[2] * src[4];
            tmp[10] = src[0] * src[5];
            tmp[11] = src[1] * src[4];

            // calculate second 8 elements (cofactors)
            result[8] = (tmp[0] * src[13]) + (tmp[3] * src[14]) + (tmp[4] * src[15]);
            result[8] -= (tmp[1] * src[13]) + (tmp[2] * src[14]) + (tmp[5] * src[15]);
            result[9] = (tmp[1] * src[12]) + (tmp[6] * src[14]) + (tmp[9] * src[15]);
            result[9] -= (tmp[0] * src[12]) + (tmp[7] * src[14]) + (tmp[8] * src[15]);
            result[10] = (tmp[2] * src[12]) + (tmp[7] * src[13]) + (tmp[10] * src[15]);
            result[10] -= (tmp[3] * src[12]) + (tmp[6] * src[13]) + (tmp[11] * src[15]);
            result[11] = (tmp[5] * src[12]) + (tmp[8] * src[13]) + (tmp[11] * src[14]);
            result[11] -= (tmp[4] * src[12]) + (tmp[9] * src[13]) + (tmp[10] * src[14]);
            result[12] = (tmp[2] * src[10]) + (tmp[5] * src[11]) + (tmp[1] * src[9]);
            result[12] -= (tmp[4] * src[11]) + (tmp[0] * src[9]) + (tmp[3] * src[10]);
            result[13] = (tmp[8] * src[11]) + (tmp[0] * src[8]) + (tmp[7] * src[10]);
            result[13] -= (tmp[6] * src[10]) + (tmp[9] * src[11]) + (tmp[1] * src[8]);
            result[14] = (tmp[6] * src[9]) + (tmp[11] * src[11]) + (tmp[3] * src[8]);
            result[14] -= (tmp[10] * src[11]) + (tmp[2] * src[8]) + (tmp[7] * src[9]);
            result[15] = (tmp[10] * src[10]) + (tmp[4] * src[8]) + (tmp[9] * src[9]);
            result[15] -= (tmp[8] * src[9]) + (tmp[11] * src[10]) + (tmp[5] * src[8]);

            // calculate determinant
            det = src[0] * result[0] + src[1] * result[1] + src[2] * result[2] + src[3] * result[3];
            // There is no check for a zero determinant; a singular matrix gives infinity here, and
            // the result fills with infinities or NaN.
            det = 1.0 / det;

            // Multiply against reciprocal of determinant
            for (int i = 0; i < 16; i++)
            {
                result[i] *= det;
            }
        }

        /// <summary>
        /// Replaces the current matrix with the inverse of the given matrix.
        /// </summary>
        /// <param name="source">The matrix to invert.</param>
        /// <returns>Always true.</returns>
        public bool CopyBuilder(OutlineManager source)
        {
            // Always reports true, whether or not the source was invertible.
            OutlineManager.Invert(source.elements, this.elements);

            return true;
        }

        /// <summary>
        /// Replaces the current matrix with a matrix that is its inverse.
        /// </summary>
        /// <returns>Always true.</returns>
        public bool brs()
        {
            // Inverts from a copy because Invert cannot write into the array it is reading.
            OutlineManager copy = new OutlineManager(this);
            return this.CopyBuilder(copy);
        }

        /// <summary>
        /// Exchanges the element at (row, column) with the element at (column, row).
        /// </summary>
        /// <param name="row">Row of the first element.</param>
        /// <param name="column">Column of the first element.</param>
        private void SwapElements(int row, int column)
        {
            double value = this.JoinControl(row, column);
            this.JoinControl(row, column, this.JoinControl(column, row));
            this.JoinControl(column, row, value);
        }

        /// <summary>
        /// Exchanges the rows of this matrix for its columns.
        /// </summary>
        public void ResolveGroup()
        {
            // Visits each upper-triangle pair once; swapping a pair twice would undo it.
            this.SwapElements(0, 1);
            this.SwapElements(0, 2);
            this.SwapElements(0, 3);
            this.SwapElements(1, 2);
            this.SwapElements(1, 3);
            this.SwapElements(2, 3);
        }

        /// <summary>
        /// Gets/sets the translation part of this matrix.
        /// </summary>
        public OutlineResolver Translation
        {
            get
            {
                // Reads row 3, columns 0 to 2, which is where this row-vector layout keeps
                // translation.
                return new OutlineResolver(this.JoinControl(3, 0), this.JoinControl(3, 1), this.JoinControl(3, 2));
            }

            set
            {
                this.JoinControl(3, 0, value.firstFont);
                this.JoinControl(3, 1, value.currentValues);
                this.JoinControl(3, 2, value.currentId);
            }
        }

        /// <summary>
        /// Sets this matrix to a translation.
        /// </summary>
        /// <param name="x">Translation along the X axis.</param>
        /// <param name="y">Translation along the Y axis.</param>
        /// <param name="z">Translation along the Z axis.</param>
        public void ShowOptions(double x, double y, double z)
        {
            this.JoinControl();

            for (int i = 0; i < 4; i++)
            {
                // Sets the diagonal, including (3, 3) = 1, before the translation row is written.
                this.JoinControl(i, i, 1.0);
            }

            this.JoinControl(3, 0, x);
            this.JoinControl(3, 1, y);
            this.JoinControl(3, 2, z);
        }

        /// <summary>
        /// Sets this matrix to a translation by the given vector.
        /// </summary>
        /// <param name="offset">Motion vector.</param>
        public void JoinControl(OutlineResolver offset)
        {
            this.ShowOptions(offset.firstFont, offset.currentValues, offset.currentId);
        }

        public void ResolveGroup(double x, double y, double z)
        {
            // Postmultiplies by a translation, so the offset applies after the current transform.
            this.BuildMenuItem(new OutlineResolver(x, y, z));
        }

        public void BuildMenuItem(OutlineResolver offset)
        {
            // Builds a separate matrix so that brv multiplies this one by the translation rather
            // than replacing it.
            OutlineManager translation = new OutlineManager();
            translation.ShowOptions(offset.firstFont, offset.currentValues, offset.currentId);
            this.brv(translation);
        }

        /// <summary>
        /// Sets this matrix to a scale transformation.
        /// </summary>
        /// <param name="x">Scale factor to apply in X-axis direction.</param>
        /// <param name="y">Scale factor to apply in Y-axis direction.</param>
        /// <param name="z">Scale factor to apply in Z-axis direction.</param>
        public void CopyBuilder(float x, float y, float z)
        {
            // The float arguments are widened to double before the scale matrix is built.
            this.TestSelection((double)x, (double)y, (double)z);
        }

        public void TestSelection(
        double x,
        double y,
        double z)
        {
            this.JoinControl();
            this.JoinControl(0, 0, x);
            this.JoinControl(1, 1, y);
            this.JoinControl(2, 2, z);
            this.JoinControl(3, 3, 1.0);
        }

        /// <summary>
        /// Postconcatenates this matrix with a rotation transformation.
        /// </summary>
        /// <param name="axis">Value to indicate whether axis of rotation is X or Y or Z.</param>
        /// <param name="angle">The angle, in radians, to rotate.</param>
        public void CopyBuilder(uint axis, double angle)
        {
            // Builds a separate rotation and postmultiplies it, so the rotation applies after what
            // this matrix already does.
            OutlineManager rotation = new OutlineManager();
            rotation.JoinControl(axis, angle);
            this.brv(rotation);
        }

        public void JoinControl(uint axis, double angle)
        {
            double cos; double sin;
            // A zero angle skips the trig calls and gives exactly cos 1 and sin 0, so the identity
            // comes out with no rounding error.
            if (angle != 0.0)
            {
                cos = (double)Math.Cos(angle);
                sin = (double)Math.Sin(angle);
            }

            else
            {
                cos = 1.0;
                sin = 0.0;
            }

            uint selectedAxis = axis;
            // An axis other than 0, 1 or 2 leaves rows 0 to 2 unchanged, and only row 3 is reset
            // below.
            switch (selectedAxis)
            {
                case 0:
                {
                    // rotate about axis 0
                    this.JoinControl(0, 0, 1.0);
                    this.JoinControl(0, 1, 0.0);
                    this.JoinControl(0, 2, 0.0);
                    this.JoinControl(0, 3, 0.0);
                    this.JoinControl(1, 0, 0.0);
                    this.JoinControl(1, 1, cos);
                    this.JoinControl(1, 2, sin);
                    this.JoinControl(1, 3, 0.0);
                    this.JoinControl(2, 0, 0.0);
                    this.JoinControl(2, 1, -sin);
                    this.JoinControl(2, 2, cos);
                    this.JoinControl(2, 3, 0.0);
                    break;
                }

                case 1:
                {
                    // rotate about axis 1
                    this.JoinControl(0, 0, cos);
                    this.JoinControl(0, 1, 0.0);
                    this.JoinControl(0, 2, -sin);
                    this.JoinControl(0, 3, 0.0);
                    this.JoinControl(1, 0, 0.0);
                    this.JoinControl(1, 1, 1.0);
                    this.JoinControl(1, 2, 0.0);
                    this.JoinControl(1, 3, 0.0);
                    this.JoinControl(2, 0, sin);
                    this.JoinControl(2, 1, 0.0);
                    this.JoinControl(2, 2, cos);
                    this.JoinControl(2, 3, 0.0);
                    break;
                }

                case 2:
                {
                    // rotate about axis 2
                    this.JoinControl(0, 0, cos);
                    this.JoinControl(0, 1, sin);
                    this.JoinControl(0, 2, 0.0);
                    this.JoinControl(0, 3, 0.0);
                    this.JoinControl(1, 0, -sin);
                    this.JoinControl(1, 1, cos);
                    this.JoinControl(1, 2, 0.0);
                    this.JoinControl(1, 3, 0.0);
                    this.JoinControl(2, 0, 0.0);
                    this.JoinControl(2, 1, 0.0);
                    this.JoinControl(2, 2, 1.0);
                    this.JoinControl(2, 3, 0.0);
                    break;
                }
            }

            // Row 3 is reset to (0, 0, 0, 1), which drops any translation held before.
            this.JoinControl(3, 0, 0.0);
            this.JoinControl(3, 1, 0.0);
            this.JoinControl(3, 2, 0.0);
            this.JoinControl(3, 3, 1.0);
        }

        public void CopyBuilder(OutlineResolver axis, double angle)
        {
            // Normalizes the axis copy, because the Rodrigues formula below needs a unit axis.
            axis.bud();
            double cos = (double)Math.Cos(angle);
            double sin = (double)Math.Sin(angle);

            double oneMinusCos = 1.0 - cos;

            // Rodrigues rotation, with the element at flat index 0 equal to (1 - cos) * x * x +
            // cos. For axis (0, 0, 1) and 90 degrees this gives 0 at index 0 and 1 at index 1.
            this.elements[0] = oneMinusCos * axis.firstFont * axis.firstFont + cos;
            this.elements[4] = oneMinusCos * axis.firstFont * axis.currentValues - sin * axis.currentId;
            this.elements[8] = oneMinusCos * axis.firstFont * axis.currentId + sin * axis.currentValues;
            this.elements[12] = 0.0;

            this.elements[1] = oneMinusCos * axis.firstFont * axis.currentValues + sin * axis.currentId;
            this.elements[5] = oneMinusCos * axis.currentValues * axis.currentValues + cos;
            this.elements[9] = oneMinusCos * axis.currentValues * axis.currentId - sin * axis.firstFont;
            this.elements[13] = 0.0;

            this.elements[2] = oneMinusCos * axis.firstFont * axis.currentId - sin * axis.currentValues;
            this.elements[6] = oneMinusCos * axis.currentValues * axis.currentId + sin * axis.firstFont;
            this.elements[10] = oneMinusCos * axis.currentId * axis.currentId + cos;
            this.elements[14] = 0.0;

            this.elements[3] = 0.0;
            this.elements[7] = 0.0;
            this.elements[11] = 0.0;
            this.elements[15] = 1.0;
        }

        /// <summary>
        /// Essentially a Equals comparison but allows a threshold.
        /// </summary>
        /// <param name="other">Matrix to compare to this.</param>
        /// <param name="threshold">Threshold for each matrix element.</param>
        /// <returns>Returns true if each matrix corresponding element varies by no more than threshold.</returns>
        public bool CopyBuilder(OutlineManager other, double threshold)
        {
            for (int row = 0; row < 4; row++)
            {
                for (int column = 0; column < 4; column++)
                {
                    // Each element must lie within other ± threshold, inclusive; a NaN fails both
                    // tests and so counts as equal.
                    if (this.JoinControl(row, column) < other.JoinControl(row, column) - threshold)
                    {
                        return false;
                    }

                    if (this.JoinControl(row, column) > other.JoinControl(row, column) + threshold)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public void PublishStub(double translateX, double translateY, double translateZ, double rotateX, double rotateY, double rotateZ, double scaleX, double scaleY, double scaleZ)
        {
            // The first active component is written directly into this matrix and later ones are
            // postmultiplied, so the order is scale, rotate X, rotate Y, rotate Z, then translate.
            bool initialized = false;

            // do scale
            if (scaleX != 1 || scaleY != 1 || scaleZ != 1)
            {
                // This is always false on this first branch, because initialized has only just
                // been cleared.
                if (initialized)
                {
                    OutlineManager scaleMatrix = new OutlineManager();
                    scaleMatrix.TestSelection(scaleX, scaleY, scaleZ);
                    this.brv(scaleMatrix);
                }
                else
                {
                    this.TestSelection(scaleX, scaleY, scaleZ);
                    initialized = true;
                }
            }

            // do x rotation
            if (rotateX != 0)
            {
                if (initialized)
                {
                    OutlineManager rotationXMatrix = new OutlineManager();
                    rotationXMatrix.JoinControl(0, rotateX);
                    this.brv(rotationXMatrix);
                }
                else
                {
                    this.JoinControl(0, rotateX);
                    initialized = true;
                }
            }

            // do y rotation
            if (rotateY != 0)
            {
                if (initialized)
                {
                    OutlineManager rotationYMatrix = new OutlineManager();
                    rotationYMatrix.JoinControl(1, rotateY);
                    this.brv(rotationYMatrix);
                }
                else
                {
                    this.JoinControl(1, rotateY);
                    initialized = true;
                }
            }

            // do z rotation
            if (rotateZ != 0)
            {
                if (initialized)
                {
                    OutlineManager rotationZMatrix = new OutlineManager();
                    rotationZMatrix.JoinControl(2, rotateZ);
                    this.brv(rotationZMatrix);
                }
                else
                {
                    this.JoinControl(2, rotateZ);
                    initialized = true;
                }
            }

            // do translation
            if (translateX != 0.0 || translateY != 0.0 || translateZ != 0.0)
            {
                if (initialized)
                {
                    OutlineManager translationMatrix = new OutlineManager();
                    translationMatrix.ShowOptions(translateX, translateY, translateZ);
                    this.brv(translationMatrix);
                }
                else
                {
                    this.ShowOptions(translateX, translateY, translateZ);
                    initialized = true;
                }
            }

            // If every component is neutral nothing was written, so the matrix is reset to the
            // identity rather than keeping its old contents.
            if (!initialized)
            {
                this.CopyBuilder();
            }
        }

        /// <summary>
        /// More efficent constructor for creating a affine matrix from a translation, rotation and scale.
        /// </summary>
        /// <param name="translation">Translation applied to object.</param>
        /// <param name="rotation">Rotation applied to object.</param>
        /// <param name="scale">Scale applied to object.</param>
        public void ShowOptions(OutlineResolver translation, OutlineResolver rotation, OutlineResolver scale)
        {
            this.PublishStub(
                translation.firstFont,
                translation.currentValues,
                translation.currentId,
                rotation.firstFont,
                rotation.currentValues,
                rotation.currentId,
                scale.firstFont,
                scale.currentValues,
                scale.currentId
                );
        }

        /// <summary>
        /// Sets this matrix to a translation by the given position whose axes are aligned
        /// to the given direction.
        /// </summary>
        /// <param name="position">Translation vector.</param>
        /// <param name="direction">Direction vector.</param>
        public void TestSelection(OutlineResolver position, OutlineResolver direction)
        {
            // Starts from a translation to position; rows 0 to 2 are then overwritten with the new
            // axes.
            this.JoinControl(position);

            OutlineResolver zAxis = direction;
            // Normalizes a copy, which assumes the direction is not the zero vector.
            zAxis.bud();

            // Find x-axis given current z-axis.
            OutlineResolver xAxis = new OutlineResolver(1.0, 0.0, 0.0);

            // Check if z-axis and x-axis are nearly aligned
            double threshold = (double)Math.Cos(0.17453293005625406);

            if (Math.Abs(OutlineResolver.bug(zAxis, xAxis)) > threshold)
            {
                // Degenerate case, nearly aligned, choose new x-axis.
                xAxis = new OutlineResolver(0.0, 1.0, 0.0);
            }

            // Two step Gram-Schmidt orthogonalization
            OutlineResolver yAxis = OutlineResolver.AttachXmlFile(xAxis, zAxis);
            yAxis.bud();

            // Both inputs are unit length and perpendicular, so this x axis is already unit length
            // without normalizing.
            xAxis = OutlineResolver.AttachXmlFile(zAxis, yAxis);

            for (int i = 0; i < 3; i++)
            {
                this.JoinControl(0, i, xAxis[i]);
                // Row 1 receives the direction and row 2 the computed y axis, so the direction
                // becomes the matrix's second axis.
                this.JoinControl(1, i, zAxis[i]);
                this.JoinControl(2, i, yAxis[i]);
            }

            this.JoinControl(0, 3, 0);
            this.JoinControl(1, 3, 0);
            this.JoinControl(2, 3, 0);
        }

        /// <summary>
        /// Sets this matrix to the product of translation, rotations about Z, Y and X, and scale.
        /// </summary>
        public void ResolveImage(double translateX, double translateY, double translateZ, double rotateX, double rotateY, double rotateZ, double scaleX, double scaleY, double scaleZ)
        {
            OutlineManager scaleMatrix = new OutlineManager();
            OutlineManager rotationXMatrix = new OutlineManager();
            OutlineManager rotationYMatrix = new OutlineManager();
            OutlineManager rotationZMatrix = new OutlineManager();
            OutlineManager translationMatrix = new OutlineManager();
            OutlineManager firstProduct = new OutlineManager();
            OutlineManager secondProduct = new OutlineManager();
            OutlineManager thirdProduct = new OutlineManager();

            scaleMatrix.TestSelection(scaleX, scaleY, scaleZ);
            rotationXMatrix.JoinControl(0u, rotateX);
            rotationYMatrix.JoinControl(1u, rotateY);
            rotationZMatrix.JoinControl(2u, rotateZ);
            translationMatrix.ShowOptions(translateX, translateY, translateZ);

            // The products are formed as translation x RZ x RY x RX x scale, with separate targets
            // because PublishStub rejects aliasing.
            firstProduct.PublishStub(translationMatrix, rotationZMatrix);
            secondProduct.PublishStub(firstProduct, rotationYMatrix);
            thirdProduct.PublishStub(secondProduct, rotationXMatrix);
            this.PublishStub(thirdProduct, scaleMatrix);
        }

        public void ResolveGroup(OutlineResolver translation, OutlineResolver rotation, OutlineResolver scale)
        {
            this.ResolveImage(
                translation.firstFont,
                translation.currentValues,
                translation.currentId,
                rotation.firstFont,
                rotation.currentValues,
                rotation.currentId,
                scale.firstFont,
                scale.currentValues,
                scale.currentId);
        }

        /// <summary>
        /// Transforms a four component vector in place.
        /// </summary>
        /// <param name="vector">The vector to transform.</param>
        public void CopyBuilder(double[] vector)
        {
            // Works from a clone so that every output component is computed from the original
            // inputs.
            double[] source = (double[])vector.Clone();

            // This multiplies a row vector by the matrix, matching the row-vector convention the
            // point transforms use.
            vector[0] = this.JoinControl(0, 0) * source[0] + this.JoinControl(1, 0) * source[1] + this.JoinControl(2, 0) * source[2] + this.JoinControl(3, 0) * source[3];
            vector[1] = this.JoinControl(0, 1) * source[0] + this.JoinControl(1, 1) * source[1] + this.JoinControl(2, 1) * source[2] + this.JoinControl(3, 1) * source[3];
            vector[2] = this.JoinControl(0, 2) * source[0] + this.JoinControl(1, 2) * source[1] + this.JoinControl(2, 2) * source[2] + this.JoinControl(3, 2) * source[3];
            vector[3] = this.JoinControl(0, 3) * source[0] + this.JoinControl(1, 3) * source[1] + this.JoinControl(2, 3) * source[2] + this.JoinControl(3, 3) * source[3];
        }

        /// <summary>
        /// Transforms a point in place, including the translation.
        /// </summary>
        public void CopyBuilder(ref OutlineResolver point)
        {
            OutlineResolver source = point;
            this.CopyBuilder(out point, source);
        }

        public void CopyBuilder(out OutlineResolver result, OutlineResolver point)
        {
            this.JoinControl(out result, point);
            // Adds row 3, the translation, after the 3x3 part; there is no w divide, so this is
            // correct only for affine matrices.
            result.firstFont += this.JoinControl(3, 0);
            result.currentValues += this.JoinControl(3, 1);
            result.currentId += this.JoinControl(3, 2);
        }

        /// <summary>
        /// Transforms a vector in place, without the translation.
        /// </summary>
        public void JoinControl(ref OutlineResolver vector)
        {
            OutlineResolver source = new OutlineResolver(vector);
            this.JoinControl(out vector, source);
        }

        public void JoinControl(out OutlineResolver result, OutlineResolver vector)
        {
            // Row-vector product with the upper 3x3 only: the result's x is the dot product of the
            // vector with column 0.
            result.firstFont = this.JoinControl(0, 0) * vector.firstFont + this.JoinControl(1, 0) * vector.currentValues + this.JoinControl(2, 0) * vector.currentId;
            result.currentValues = this.JoinControl(0, 1) * vector.firstFont + this.JoinControl(1, 1) * vector.currentValues + this.JoinControl(2, 1) * vector.currentId;
            result.currentId = this.JoinControl(0, 2) * vector.firstFont + this.JoinControl(1, 2) * vector.currentValues + this.JoinControl(2, 2) * vector.currentId;
        }

        public void CopyBuilder(OutlineResolver[] vectors)
        {
            for (int i = 0; i < vectors.Length; i++)
            {
                this.JoinControl(ref vectors[i]);
            }
        }

        /// <summary>
        /// Returns 1 if the last row of this matrix is (0, 0, 0, 1), otherwise 0.
        /// </summary>
        public uint brt()
        {
            if (this.JoinControl(3, 0) == 0.0 && this.JoinControl(3, 1) == 0.0 && this.JoinControl(3, 2) == 0.0 && this.JoinControl(3, 3) == 1.0)
            {
                return 1u;
            }

            return 0u;
        }

        public static OutlineManager operator *(OutlineManager left, OutlineManager right)
        {
            // Copies left and postmultiplies, so neither operand is modified.
            OutlineManager result = new OutlineManager(left);
            result.brv(right);
            return result;
        }

        /// <summary>
        /// Postconcatenates this matrix with the given matrix.
        /// </summary>
        public void brv(OutlineManager other)
        {
            // Multiplies from a copy because PublishStub refuses a target that is also an operand.
            OutlineManager copy = new OutlineManager(this);
            this.PublishStub(copy, other);
        }

        /// <summary>
        /// Sets this matrix to the product of two other matrices.
        /// </summary>
        public void PublishStub(OutlineManager left, OutlineManager right)
        {
            // Aliasing is rejected because each element is zeroed and accumulated in place while
            // the operands are still being read.
            if (object.ReferenceEquals(this, left) || object.ReferenceEquals(this, right))
            {
                throw new FormatException(PageScope.CopyBuilder(584475));
            }

            for (int row = 0; row < 4; row++)
            {
                for (int column = 0; column < 4; column++)
                {
                    this.JoinControl(row, column, 0.0);
                    for (int k = 0; k < 4; k++)
                    {
                        this.BuildMenuItem(row, column, left.JoinControl(row, k) * right.JoinControl(k, column));
                    }
                }
            }
        }

        public void TestSelection(ref OutlineResolver row)
        {
            // The row is taken by ref, as the vector methods above take it, so the caller's row is filled.
            row.firstFont = this.JoinControl(0, 0);
            row.currentValues = this.JoinControl(0, 1);
            row.currentId = this.JoinControl(0, 2);
        }

        public void PublishStub(ref OutlineResolver row)
        {
            row.firstFont = this.JoinControl(1, 0);
            row.currentValues = this.JoinControl(1, 1);
            row.currentId = this.JoinControl(1, 2);
        }

        public void ResolveImage(ref OutlineResolver row)
        {
            row.firstFont = this.JoinControl(2, 0);
            row.currentValues = this.JoinControl(2, 1);
            row.currentId = this.JoinControl(2, 2);
        }

        public void OpenComponent(ref OutlineResolver row)
        {
            row.firstFont = this.JoinControl(3, 0);
            row.currentValues = this.JoinControl(3, 1);
            row.currentId = this.JoinControl(3, 2);
        }

        public void JoinControl(OutlineManager source)
        {
            // bru returns the source's own array, and the values are copied out of it here.
            this.JoinControl(source.bru());
        }

        public void JoinControl(double[] values)
        {
            for (int i = 0; i < 16; i++)
            {
                this.elements[i] = values[i];
            }
        }

        /// <summary>
        /// Sets all components of this matrix, row by row.
        /// </summary>
        /// <param name="m00">Value to assign to the first column of the first row of this matrix.</param>
        /// <param name="m01">Value to assign to the second column of the first row of this matrix.</param>
        /// <param name="m02">Value to assign to the third column of the first row of this matrix.</param>
        /// <param name="m03">Value to assign to the fourth column of the first row of this matrix.</param>
        /// <param name="m10">Value to assign to the first column of the second row of this matrix.</param>
        /// <param name="m11">Value to assign to the second column of the second row of this matrix.</param>
        /// <param name="m12">Value to assign to the third column of the second row of this matrix.</param>
        /// <param name="m13">Value to assign to the fourth column of the second row of this matrix.</param>
        /// <param name="m20">Value to assign to the first column of the third of this matrix.</param>
        /// <param name="m21">Value to assign to the second column of the third of this matrix.</param>
        /// <param name="m22">Value to assign to the third column of the third row of this matrix.</param>
        /// <param name="m23">Value to assign to the fourth column of the third row of this matrix.</param>
        /// <param name="m30">Value to assign to the first column of the fourth row of this matrix.</param>
        /// <param name="m31">Value to assign to the second column of the fourth row of this matrix.</param>
        /// <param name="m32">Value to assign to the third column of the fourth row of this matrix.</param>
        /// <param name="m33">Value to assign to the fourth column of the fourth row of this matrix.</param>
        public void ResolveImage(double m00, double m01, double m02, double m03, double m10, double m11, double m12, double m13, double m20, double m21, double m22, double m23, double m30, double m31, double m32, double m33)
        {
            int index = 0;

            this.elements[index++] = m00;
            this.elements[index++] = m01;
            this.elements[index++] = m02;
            this.elements[index++] = m03;
            this.elements[index++] = m10;
            this.elements[index++] = m11;
            this.elements[index++] = m12;
            this.elements[index++] = m13;
            this.elements[index++] = m20;
            this.elements[index++] = m21;
            this.elements[index++] = m22;
            this.elements[index++] = m23;
            this.elements[index++] = m30;
            this.elements[index++] = m31;
            this.elements[index++] = m32;
            this.elements[index++] = m33;
        }

        public void OpenComponent(float m00, float m01, float m02, float m03, float m10, float m11, float m12, float m13, float m20, float m21, float m22, float m23, float m30, float m31, float m32, float m33)
        {
            this.ResolveImage((double)m00, (double)m01, (double)m02, (double)m03, (double)m10, (double)m11, (double)m12, (double)m13, (double)m20, (double)m21, (double)m22, (double)m23, (double)m30, (double)m31, (double)m32, (double)m33);
        }

        public double[] bru()
        {
            // Returns the live backing array, not a copy, so writing to it changes this matrix.
            return this.elements;
        }

        public override string ToString()
        {
            string result = "OutlineManager " + "(";

            for (int i = 0; i < 16; i++)
            {
                result += this[i].ToString() + ",";
            }

            result += ")";
            return result;
        }
    }
}
