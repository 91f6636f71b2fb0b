/*
 * Two point warps used in drawing code: a bilinear warp that keeps four coefficients per output
 * coordinate, and a 3x3 projective matrix that keeps nine fields in column order. Both are fitted
 * from four corner pairs. The projective one is built by mapping the source quad to the unit
 * square and the unit square to the destination quad, then multiplying the two together. Most
 * matrix operations change the instance in place and return it, so calls can be chained. Each warp
 * also hands out a small stepper object that starts at a point and walks along x in equal steps,
 * adding precomputed deltas instead of evaluating the full mapping again.
 */
using System;
using System.Runtime.CompilerServices;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Bilinear warp that maps a source quadrilateral to a destination quadrilateral.
    /// </summary>
    internal sealed class LineEventArgs : FileEventArgs
    {
        /// <summary>
        /// Set only from the return value of the call in SelectClient(source, destination); stays
        /// false after the parameterless constructor.
        /// </summary>
        private bool isValid;
        /// <summary>
        /// Row k holds the coefficients of 1, x*y, x and y, in that order; column 0 gives the
        /// output x and column 1 the output y. Until fitted it is all zero, so ViewReference sends
        /// every point to (0,0).
        /// </summary>
        private double[,] warpMatrix = new double[4, 2];

        /// <summary>
        /// Initializes a new instance of the <see cref="LineEventArgs"/> class.
        /// </summary>
        public LineEventArgs()
        {
            // warpMatrix keeps its zero contents here, so this instance reports invalid until one
            // of the SelectClient or SearchOptions fitting overloads runs.
            isValid = false;
        }

        /// <summary>
        /// Initializes a new instance of the LineEventArgs class.
        /// </summary>
        public LineEventArgs(double[] source, double[] destination)
        {
            // Both the source and destination arrays must hold at least eight values, as x,y pairs
            // for four corners.
            SelectClient(source, destination);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LineEventArgs"/> class.
        /// </summary>
        public LineEventArgs(double x0, double y0, double x1, double y1, double[] destination)
        {
            SelectClient(x0, y0, x1, y1, destination);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LineEventArgs"/> class.
        /// </summary>
        public LineEventArgs(double[] source, double x0, double y0, double x1, double y1)
        {
            SearchOptions(source, x0, y0, x1, y1);
        }

        /// <summary>
        /// Computes and saves the warp matrix that maps the source
        /// quadrilateral to the destination quadrilateral.
        /// The source and destination both take the form [x0,y0 x1,y1 x2,y2 x3,y3]
        /// </summary>
        public void SelectClient(double[] source, double[] destination)
        {
            // Setup the linear system:

            double[,] lin = new double[4, 4];
            // One row per corner, holding the destination x and y that the fitted coefficients
            // must reproduce.
            double[,] heck = new double[4, 2];
            // Each corner gives one equation for output x and one for output y, and both use the
            // same row of lin. Four corners fix the four unknowns per column exactly, provided the
            // system is not singular.
            for (uint i = 0; i < 4; i++)
            {
                uint xIndex = i*2;
                uint yIndex = xIndex + 1;

                // The row is [1, x*y, x, y], which matches the term order that ViewReference and
                // ToolbarSite read from warpMatrix.
                lin[i, 0] = 1;
                lin[i, 1] = source[xIndex]*source[yIndex];
                lin[i, 2] = source[xIndex];
                lin[i, 3] = source[yIndex];

                heck[i, 0] = destination[xIndex];
                heck[i, 1] = destination[yIndex];
            }
            // The call receives the system and warpMatrix, the array that the point mapping later
            // reads. Its boolean result becomes isValid, and SelectClient() reports that value.
            isValid = OptionsCollection.ViewReference(lin, heck, warpMatrix);
        }

        /// <summary>
        /// Maps the rectangle (x0,y0)-(x1,y1) onto the destination quadrilateral.
        /// </summary>
        public void SelectClient(double x0, double y0, double x1, double y1, double[] destination)
        {
            // The rectangle corners are placed as (x0,y0), (x1,y0), (x1,y1), (x0,y1). For x0=0,
            // y0=0, x1=4, y1=2 the source array becomes [0,0, 4,0, 4,2, 0,2]. Destination corners
            // must follow the same order.
            double[] source = new double[8];
            source[0] = source[6] = x0;
            source[2] = source[4] = x1;
            source[1] = source[3] = y0;
            source[5] = source[7] = y1;
            SelectClient(source, destination);
        }

        /// <summary>
        /// Maps the source quadrilateral onto the rectangle (x0,y0)-(x1,y1).
        /// </summary>
        public void SearchOptions(double[] source, double x0, double y0, double x1, double y1)
        {
            // The rectangle is laid out in the same corner order as the overload above, here on
            // the destination side, so corner i of source lands on corner i of the rectangle.
            double[] destination = new double[8];
            destination[0] = destination[6] = x0;
            destination[2] = destination[4] = x1;
            destination[1] = destination[3] = y0;
            destination[5] = destination[7] = y1;
            SelectClient(source, destination);
        }

        /// <summary>
        /// Returns whether the warp matrix could be computed.
        /// </summary>
        public bool SelectClient()
        {
            return isValid;
        }

        /// <summary>
        /// Warps the named point.
        /// </summary>
        public void ViewReference(ref double x, ref double y)
        {
            // The inputs are copied first because x is overwritten before y is computed, and y
            // must still use the original x. Example: with only warpMatrix[2,0]=2 and
            // warpMatrix[3,1]=3 set, the point (1,1) becomes (2,3).
            double sourceX = x;
            double sourceY = y;
            double xy = sourceX*sourceY;
            x = (warpMatrix[0, 0] + warpMatrix[1, 0]*xy + warpMatrix[2, 0]*sourceX +
                 warpMatrix[3, 0]*sourceY);
            y = (warpMatrix[0, 1] + warpMatrix[1, 1]*xy + warpMatrix[2, 1]*sourceX +
                 warpMatrix[3, 1]*sourceY);
        }

        public ToolbarSite SelectClient(double x, double y, double step)
        {
            // The returned stepper starts at the warped (x, y) and moves by step along x with y
            // held fixed.
            return new ToolbarSite(x, y, step, warpMatrix);
        }

        /// <summary>
        /// Walks a row of bilinear-warped points. For fixed y the mapping is linear in x, so adding
        /// a constant delta per step gives the same points as calling ViewReference at x, x+step,
        /// x+2*step and so on, apart from rounding.
        /// </summary>
        internal sealed class ToolbarSite
        {
            private double stepX;
            private double stepY;
            /// <summary>
            /// Current warped x. categoryDisposed below holds the current warped y.
            /// </summary>
            public double lastKeywords;
            public double categoryDisposed;

            /// <summary>
            /// All fields stay zero, so advancing this instance never moves it.
            /// </summary>
            public ToolbarSite()
            {
            }

            public ToolbarSite(double x, double y, double step, double[,] matrix)
            {
                // The change in output per unit of x at fixed y is m[1,k]*y + m[2,k]. Multiplying
                // by step gives the per-step delta. Example: m[1,0]=1, m[2,0]=2, y=3, step=0.5
                // gives stepX = 1.5 + 1 = 2.5.
                stepX = matrix[1, 0]*step*y + matrix[2, 0]*step;
                stepY = matrix[1, 1]*step*y + matrix[2, 1]*step;

                // The starting point uses the same formula as ViewReference.
                lastKeywords = matrix[0, 0] + matrix[1, 0]*x*y +
                               matrix[2, 0]*x + matrix[3, 0]*y;
                categoryDisposed = matrix[0, 1] + matrix[1, 1]*x*y +
                                   matrix[2, 1]*x + matrix[3, 1]*y;
            }

            /// <summary>
            /// Adds one step to the current point and returns the same object, changed in place.
            /// </summary>
            [SpecialName]
            public static ToolbarSite ViewReference(ToolbarSite site)
            {
                site.lastKeywords += site.stepX;
                site.categoryDisposed += site.stepY;
                return site;
            }
        }
    }

    /// <summary>
    /// Stores a 3x3 matrix to represent a projective transformation
    /// </summary>
    internal sealed class ConditionDictionary : FileEventArgs
    {
        /// <summary>
        /// Nine matrix entries stored column by column. A point maps as x' = (x*windowCache +
        /// y*fontSet + timerPosition) / w and y' = (x*lastKeywords + y*addressHandle + childPath) /
        /// w, with w = x*categoryDisposed + y*filterCache + keywordsMap.
        /// </summary>
        public double windowCache;
        public double lastKeywords;
        public double categoryDisposed;
        public double fontSet;
        public double addressHandle;
        public double filterCache;
        public double timerPosition;
        public double childPath;
        public double keywordsMap;

        /// Constructs identity matrix
        public ConditionDictionary()
        {
            // The diagonal is windowCache, addressHandle and keywordsMap, so setting these to 1
            // and everything else to 0 leaves every point unchanged.
            windowCache = 1;
            lastKeywords = 0;
            categoryDisposed = 0;
            fontSet = 0;
            addressHandle = 1;
            filterCache = 0;
            timerPosition = 0;
            childPath = 0;
            keywordsMap = 1;
        }

        /// Constructs a custom matrix
        public ConditionDictionary(double m0, double m1, double m2, double m3, double m4, double m5, double m6, double m7, double m8)
        {
            // m0..m8 follow the same column order as the fields, so m2 and m5 are the perspective
            // terms and m6, m7 the translation.
            windowCache = m0;
            lastKeywords = m1;
            categoryDisposed = m2;
            fontSet = m3;
            addressHandle = m4;
            filterCache = m5;
            timerPosition = m6;
            childPath = m7;
            keywordsMap = m8;
        }

        // Convert from a double[9]

        public ConditionDictionary(double[] m)
        {
            // The array must hold at least nine values in field order. This is the layout that
            // SelectClient(double[]) writes and bvf reads.
            windowCache = m[0];
            lastKeywords = m[1];
            categoryDisposed = m[2];
            fontSet = m[3];
            addressHandle = m[4];
            filterCache = m[5];
            timerPosition = m[6];
            childPath = m[7];
            keywordsMap = m[8];
        }

        /// Convert from a Builder
        public ConditionDictionary(Builder decimation)
        {
            // The Builder's six values fill the first two rows, in the order x-scale pair, y-scale
            // pair, translation pair. The perspective row is fixed to 0, 0, 1, so the result is
            // always affine.
            windowCache = decimation.windowCache;
            lastKeywords = decimation.lastKeywords;
            categoryDisposed = 0;
            fontSet = decimation.categoryDisposed;
            addressHandle = decimation.fontSet;
            filterCache = 0;
            timerPosition = decimation.addressHandle;
            childPath = decimation.filterCache;
            keywordsMap = 1;
        }

        /// Copy constructor
        public ConditionDictionary(ConditionDictionary Matrix)
        {
            // The multiplication and inversion methods use this copy to keep the old values while
            // they overwrite the fields.
            windowCache = Matrix.windowCache;
            lastKeywords = Matrix.lastKeywords;
            categoryDisposed = Matrix.categoryDisposed;
            fontSet = Matrix.fontSet;
            addressHandle = Matrix.addressHandle;
            filterCache = Matrix.filterCache;
            timerPosition = Matrix.timerPosition;
            childPath = Matrix.childPath;
            keywordsMap = Matrix.keywordsMap;
        }

        /// Generate a projective matrix which maps the source rectangle
        /// to the destination quadrilateral.    
        public ConditionDictionary(double x0, double y0, double x1, double y1, double[] dst)
        {
            // The success flag from SelectClient is discarded. On degenerate corners the fields
            // stay as that method leaves them.
            SelectClient(x0, y0, x1, y1, dst);
        }

        /// Generate a projective matrix which maps the source quadrilateral
        /// to the destination rectangle.
        public ConditionDictionary(double[] src, double x0, double y0, double x1, double y1)
        {
            SearchOptions(src, x0, y0, x1, y1);
        }

        /// Generate a projective matrix which maps quad s to quad d.
        /// s and d both take the form [x0,y0 x1,y1 x2,y2 x3,y3]
        public ConditionDictionary(double[] source, double[] destination)
        {
            SelectClient(source, destination);
        }

        /// <summary>
        /// Static, shared default tolerance used by HideStore(), EnableStream(), bva and the static
        /// comparison methods.
        /// </summary>
        public static double uriInstance = 1e-14;

        // This matrix is replaced with the value of m
        public void SelectClient(ConditionDictionary m)
        {
            windowCache = m.windowCache;
            lastKeywords = m.lastKeywords;
            categoryDisposed = m.categoryDisposed;
            fontSet = m.fontSet;
            addressHandle = m.addressHandle;
            filterCache = m.filterCache;
            timerPosition = m.timerPosition;
            childPath = m.childPath;
            keywordsMap = m.keywordsMap;
        }

        // Map the source quad to the destination quad

        public bool SelectClient(double[] source, double[] destination)
        {
            // Starts as identity and is then overwritten by HideDialog(destination) to map the
            // unit square onto the destination quad.
            ConditionDictionary squareToDestination = new ConditionDictionary();

            // Turns this instance into the mapping from the source quad to the unit square. If it
            // fails, the fields are zero and the method returns false.
            bool sourceValid = DeployToolbar(source);
            if (!sourceValid)
            {
                return false;
            }

            // If the destination fails, this instance is left holding the source-to-square mapping
            // and false is returned.
            bool destinationValid = squareToDestination.HideDialog(destination);
            if (!destinationValid)
            {
                return false;
            }

            // buz sets this to squareToDestination times this. Source corner i therefore goes to
            // unit-square corner i and then to destination corner i. Example: source and
            // destination both [0,0, 2,0, 2,2, 0,2] give the identity.
            buz(squareToDestination);
            return true;
        }

        public bool SelectClient(double x0, double y0, double x1, double y1, double[] destination)
        {
            double[] source = new double[8];
            // Rectangle corners are placed in the same order as in the bilinear warp: (x0,y0),
            // (x1,y0), (x1,y1), (x0,y1).
            source[0] = source[6] = x0;
            source[2] = source[4] = x1;
            source[1] = source[3] = y0;
            source[5] = source[7] = y1;
            return SelectClient(source, destination);
        }

        public bool SearchOptions(double[] source, double x0, double y0, double x1, double y1)
        {
            double[] destination = new double[8];
            destination[0] = destination[6] = x0;
            destination[2] = destination[4] = x1;
            destination[1] = destination[3] = y0;
            destination[5] = destination[7] = y1;
            return SelectClient(source, destination);
        }

        /// Maps the unit square to the given quadrilateral.
        /// Also known as a Homography in computer vision.
        public bool HideDialog(double[] quad)
        {
            // Corners map as (0,0)→quad 0, (1,0)→quad 1, (1,1)→quad 2 and (0,1)→quad 3. Both sums
            // are exactly zero only for a parallelogram, and only then is the perspective row
            // unnecessary.
            double sumX = quad[0] - quad[2] + quad[4] - quad[6];
            double sumY = quad[1] - quad[3] + quad[5] - quad[7];

            // see if this is an affine transform
            if (sumX == 0 && sumY == 0)
            {
                // The affine matrix
                windowCache = quad[2] - quad[0];
                // In the affine branch the x column is corner 1 minus corner 0 and the y column is
                // corner 2 minus corner 1. Example: [0,0, 2,0, 2,3, 0,3] gives windowCache=2,
                // addressHandle=3 and a zero translation, a scale by (2,3).
                lastKeywords = quad[3] - quad[1];
                categoryDisposed = 0;
                fontSet = quad[4] - quad[2];
                addressHandle = quad[5] - quad[3];
                filterCache = 0;
                timerPosition = quad[0];
                childPath = quad[1];
                keywordsMap = 1;
            }
            else
            {
                // These are the two edge vectors from corner 2 to corners 1 and 3, used to solve
                // for the perspective terms g and h.
                double dx1 = quad[2] - quad[4];
                double dy1 = quad[3] - quad[5];
                double dx2 = quad[6] - quad[4];
                double dy2 = quad[7] - quad[5];

                // The determinant is zero when those two edges are parallel, for example when
                // three corners lie on one line.
                double determinant = dx1*dy2 - dx2*dy1;

                // A degenerate quad zeroes the whole matrix, and false tells callers such as
                // DeployToolbar(double[]) and SelectClient to stop.
                if (determinant == 0)
                {
                    windowCache = lastKeywords = categoryDisposed = fontSet = addressHandle = filterCache =
                                                                                   timerPosition = childPath =
                                                                                                   keywordsMap =
                                                                                                   0;
                    return false;
                }

                // left column
                double g = (sumX*dy2 - sumY*dx2)/determinant;
                // Cramer's rule on the 2x2 system built from the edge vectors gives h here and g
                // on the line above. These are the perspective terms stored as categoryDisposed
                // and filterCache.
                double h = (sumY*dx1 - sumX*dy1)/determinant;

                // Each column is scaled so the homogeneous divide lands exactly on the corner. For
                // (1,0) the weight is g+1 and the x numerator is x1*(1+g), so the mapped x is x1.
                windowCache = quad[2] - quad[0] + g*quad[2];
                lastKeywords = quad[3] - quad[1] + g*quad[3];
                categoryDisposed = g;

                // middle column
                fontSet = quad[6] - quad[0] + h*quad[6];
                addressHandle = quad[7] - quad[1] + h*quad[7];
                filterCache = h;

                // right column
                timerPosition = quad[0];
                // The translation column is corner 0, which makes (0,0) map to quad 0 because the
                // weight there is keywordsMap = 1.
                childPath = quad[1];
                keywordsMap = 1;
            }

            return true;
        }

        /// Maps the given quadrilateral to the unit square
        public bool DeployToolbar(double[] src)
        {
            // First builds the square-to-quad mapping, then inverts it. If either step fails, the
            // matrix ends up zeroed.
            if (!HideDialog(src))
            {
                return false;
            }

            return SearchOptions();
        }

        public ConditionDictionary SelectClient(Builder decimation)
        {
            // Uses the same Builder-to-matrix slot layout as the Builder constructor. Returns this
            // for chaining.
            windowCache = decimation.windowCache;
            lastKeywords = decimation.lastKeywords;
            categoryDisposed = 0;
            fontSet = decimation.categoryDisposed;
            addressHandle = decimation.fontSet;
            filterCache = 0;
            timerPosition = decimation.addressHandle;
            childPath = decimation.filterCache;
            keywordsMap = 1;
            return this;
        }

        // set to identity matrix
        public ConditionDictionary SelectClient()
        {
            // Resets to identity and returns this so further operations can be chained.
            windowCache = 1;
            lastKeywords = 0;
            categoryDisposed = 0;
            fontSet = 0;
            addressHandle = 1;
            filterCache = 0;
            timerPosition = 0;
            childPath = 0;
            keywordsMap = 1;
            return this;
        }

        // Invert the warp matrix 

        public bool SearchOptions()
        {
            // These three cofactors expand the determinant along the first row, and they also form
            // the first column of the adjugate.
            double cofactor0 = addressHandle*keywordsMap - filterCache*childPath;
            double cofactor1 = categoryDisposed*childPath - lastKeywords*keywordsMap;
            double cofactor2 = lastKeywords*filterCache - categoryDisposed*addressHandle;

            // determinant of original
            double determinant = windowCache*cofactor0 + fontSet*cofactor1 +
                          timerPosition*cofactor2;

            // A singular matrix cannot be inverted. Every field is set to zero and false is
            // returned, which is why HideDialog(ref x, ref y) checks the result before mapping.
            if (determinant == 0)
            {
                windowCache = lastKeywords = categoryDisposed = fontSet = addressHandle = filterCache =
                                                                               timerPosition = childPath = keywordsMap =
                                                                                                          0;
                return false;
            }

            // invert
            determinant = 1.0/determinant;

            // The first three entries below use cofactors computed beforehand. The other six need
            // the pre-inversion values, which this snapshot keeps after the fields start changing.
            ConditionDictionary original = new ConditionDictionary(this);

            // Each entry is its adjugate entry times 1/det. Example: diag(2,3,1) gives det=6,
            // windowCache = 3/6 = 0.5 and addressHandle = 2/6 ≈ 0.333.
            windowCache = determinant*cofactor0;
            lastKeywords = determinant*cofactor1;
            categoryDisposed = determinant*cofactor2;
            fontSet = determinant*(original.filterCache*original.timerPosition - original.fontSet*original.keywordsMap);
            addressHandle = determinant*
                          (original.windowCache*original.keywordsMap - original.categoryDisposed*original.timerPosition);
            filterCache = determinant*
                   (original.categoryDisposed*original.fontSet - original.windowCache*original.filterCache);
            timerPosition = determinant*
                         (original.fontSet*original.childPath - original.addressHandle*original.timerPosition);
            childPath = determinant*(original.lastKeywords*original.timerPosition - original.windowCache*original.childPath);
            keywordsMap = determinant*
                           (original.windowCache*original.addressHandle - original.lastKeywords*original.fontSet);
            return true;
        }

        // translate this matrix
        public ConditionDictionary SearchOptions(double dx, double dy)
        {
            // Adds to the translation column. When the perspective row is 0, 0, 1 this moves every
            // mapped point by (dx, dy).
            timerPosition += dx;
            childPath += dy;
            return this;
        }

        public ConditionDictionary SelectClient(double value)
        {
            // Premultiplies by the Builder that Builder.SelectClient creates from value, so that
            // Builder's mapping is applied after this one. The two overloads below follow the same
            // pattern with other Builder factories.
            SearchOptions(Builder.SelectClient(value));
            return this;
        }

        public ConditionDictionary SearchOptions(double value)
        {
            SearchOptions(Builder.SearchOptions(value));
            return this;
        }

        public ConditionDictionary HideDialog(double valueX, double valueY)
        {
            SearchOptions(Builder.SearchOptions(valueX, valueY));
            return this;
        }

        // multiply two basis together
        public ConditionDictionary buz(ConditionDictionary m)
        {
            // Computes this = m × this, so a point is mapped by the old this first and then by m.
            // The snapshot is needed because every new entry reads old entries of this.
            ConditionDictionary copy = new ConditionDictionary(this);
            windowCache = m.windowCache*copy.windowCache + m.fontSet*copy.lastKeywords +
                          m.timerPosition*copy.categoryDisposed;
            fontSet = m.windowCache*copy.fontSet + m.fontSet*copy.addressHandle +
                      m.timerPosition*copy.filterCache;
            timerPosition = m.windowCache*copy.timerPosition + m.fontSet*copy.childPath +
                            m.timerPosition*copy.keywordsMap;
            lastKeywords = m.lastKeywords*copy.windowCache + m.addressHandle*copy.lastKeywords +
                           m.childPath*copy.categoryDisposed;
            addressHandle = m.lastKeywords*copy.fontSet + m.addressHandle*copy.addressHandle +
                            m.childPath*copy.filterCache;
            childPath = m.lastKeywords*copy.timerPosition + m.addressHandle*copy.childPath +
                        m.childPath*copy.keywordsMap;
            categoryDisposed = m.categoryDisposed*copy.windowCache + m.filterCache*copy.lastKeywords +
                               m.keywordsMap*copy.categoryDisposed;
            filterCache = m.categoryDisposed*copy.fontSet + m.filterCache*copy.addressHandle +
                          m.keywordsMap*copy.filterCache;
            keywordsMap = m.categoryDisposed*copy.timerPosition + m.filterCache*copy.childPath +
                          m.keywordsMap*copy.keywordsMap;
            return this;
        }

        // pre multiply by a Matrix
        public ConditionDictionary SearchOptions(Builder basis)
        {
            // Computes this = basis × this with basis treated as affine. Its bottom row 0, 0, 1
            // leaves the perspective row of this unchanged, so those three fields are not
            // recomputed.
            ConditionDictionary copy = new ConditionDictionary(this);

            windowCache = basis.windowCache*copy.windowCache +
                          basis.categoryDisposed*copy.lastKeywords + basis.addressHandle*copy.categoryDisposed;
            fontSet = basis.windowCache*copy.fontSet +
                      basis.categoryDisposed*copy.addressHandle + basis.addressHandle*copy.filterCache;
            timerPosition = basis.windowCache*copy.timerPosition + basis.categoryDisposed*copy.childPath +
                            basis.addressHandle*copy.keywordsMap;
            lastKeywords = basis.lastKeywords*copy.windowCache + basis.fontSet*copy.lastKeywords +
                           basis.filterCache*copy.categoryDisposed;
            addressHandle = basis.lastKeywords*copy.fontSet + basis.fontSet*copy.addressHandle +
                            basis.filterCache*copy.filterCache;
            childPath = basis.lastKeywords*copy.timerPosition + basis.fontSet*copy.childPath +
                        basis.filterCache*copy.keywordsMap;

            return this;
        }

        // post multiply Matrix by another
        public ConditionDictionary SearchOptions(ConditionDictionary m)
        {
            // Computes this = this × m, so m is applied to a point first and the old this second.
            // This is the opposite order to buz.
            ConditionDictionary copy = new ConditionDictionary(this);

            windowCache = copy.windowCache*m.windowCache +
                          copy.fontSet*m.lastKeywords + copy.timerPosition*m.categoryDisposed;
            fontSet = copy.windowCache*m.fontSet +
                      copy.fontSet*m.addressHandle + copy.timerPosition*m.filterCache;
            timerPosition = copy.windowCache*m.timerPosition + copy.fontSet*m.childPath +
                            copy.timerPosition*m.keywordsMap;
            lastKeywords = copy.lastKeywords*m.windowCache + copy.addressHandle*m.lastKeywords +
                           copy.childPath*m.categoryDisposed;
            addressHandle = copy.lastKeywords*m.fontSet + copy.addressHandle*m.addressHandle +
                            copy.childPath*m.filterCache;
            childPath = copy.lastKeywords*m.timerPosition + copy.addressHandle*m.childPath +
                        copy.childPath*m.keywordsMap;
            categoryDisposed = copy.categoryDisposed*m.windowCache +
                               copy.filterCache*m.lastKeywords + copy.keywordsMap*m.categoryDisposed;
            filterCache = copy.categoryDisposed*m.fontSet + copy.filterCache*m.addressHandle +
                          copy.keywordsMap*m.filterCache;
            keywordsMap = copy.categoryDisposed*m.timerPosition + copy.filterCache*m.childPath +
                          copy.keywordsMap*m.keywordsMap;
            return this;
        }

        public ConditionDictionary HideDialog(Builder basis)
        {
            // Computes this = this × basis with basis treated as affine. The old translation
            // column of this is added directly because the Builder's bottom row is 0, 0, 1.
            ConditionDictionary copy = new ConditionDictionary(this);

            windowCache = copy.windowCache*basis.windowCache +
                          copy.fontSet*basis.lastKeywords;
            fontSet = copy.windowCache*basis.categoryDisposed +
                      copy.fontSet*basis.fontSet;
            timerPosition = copy.windowCache*basis.addressHandle + copy.fontSet*basis.filterCache +
                            copy.timerPosition;
            lastKeywords = copy.lastKeywords*basis.windowCache + copy.addressHandle*basis.lastKeywords;
            addressHandle = copy.lastKeywords*basis.categoryDisposed + copy.addressHandle*basis.fontSet;
            childPath = copy.lastKeywords*basis.addressHandle + copy.addressHandle*basis.filterCache +
                        copy.childPath;
            categoryDisposed = copy.categoryDisposed*basis.windowCache +
                               copy.filterCache*basis.lastKeywords;
            filterCache = copy.categoryDisposed*basis.categoryDisposed +
                          copy.filterCache*basis.fontSet;
            keywordsMap = copy.categoryDisposed*basis.addressHandle +
                          copy.filterCache*basis.filterCache + copy.keywordsMap;
            return this;
        }

        public ConditionDictionary HideDialog(ConditionDictionary m)
        {
            // A copy of m is inverted, then buz gives this = m⁻¹ × this: the old this is applied
            // first and the inverse of m after it.
            ConditionDictionary inverse = new ConditionDictionary(m);
            inverse.SearchOptions();
            return buz(inverse);
        }

        public ConditionDictionary DeployToolbar(Builder basis)
        {
            // Calls DeployToolbar on the Builder, then premultiplies this by it.
            Builder inverse = basis;
            inverse.DeployToolbar();
            return SearchOptions(inverse);
        }

        public ConditionDictionary DeployToolbar(ConditionDictionary m)
        {
            // After inverting a copy of m, inverse.buz(this) computes this × m⁻¹, so m's inverse
            // acts first. The product is then copied back into this.
            ConditionDictionary inverse = new ConditionDictionary(m);

            inverse.SearchOptions();
            this.SelectClient(inverse.buz(this));
            return this;
        }

        public ConditionDictionary HideStore(Builder basis)
        {
            // The Builder is first widened into a full affine matrix so it can be inverted. The
            // result is this × basis⁻¹.
            ConditionDictionary inverse = new ConditionDictionary(basis);
            inverse.SearchOptions();
            this.SelectClient(inverse.buz(this));
            return this;
        }

        public void SelectClient(double[] values)
        {
            // values must hold at least nine slots. The order matches the double[] constructor and
            // bvf, so the two round-trip.
            values[0] = windowCache;
            values[1] = lastKeywords;
            values[2] = categoryDisposed;
            values[3] = fontSet;
            values[4] = addressHandle;
            values[5] = filterCache;
            values[6] = timerPosition;
            values[7] = childPath;
            values[8] = keywordsMap;
        }

        public ConditionDictionary bvf(double[] values)
        {
            // Overwrites all nine fields from values in column order and returns this.
            windowCache = values[0];
            lastKeywords = values[1];
            categoryDisposed = values[2];
            fontSet = values[3];
            addressHandle = values[4];
            filterCache = values[5];
            timerPosition = values[6];
            childPath = values[7];
            keywordsMap = values[8];
            return this;
        }

        // multiply two basis together - static
        [SpecialName]
        public static ConditionDictionary DeployToolbar(ConditionDictionary left, ConditionDictionary right)
        {
            // left is multiplied in place and returned, giving right × left in buz order. No new
            // matrix is allocated.
            ConditionDictionary result = left;
            result.buz(right);
            return result;
        }

        // pre multiply a matrix by a Matrix - static
        [SpecialName]
        public static ConditionDictionary SelectClient(ConditionDictionary left, Builder right)
        {
            // left is premultiplied in place by the affine right and returned.
            ConditionDictionary result = left;
            result.SearchOptions(right);
            return result;
        }

        // multiply by the inverse of another - static
        [SpecialName]
        public static ConditionDictionary HideStore(ConditionDictionary left, ConditionDictionary right)
        {
            // left is changed in place by HideDialog(right) and returned.
            ConditionDictionary result = left;
            result.HideDialog(right);
            return result;
        }

        // Invert the warp matrix - static
        [SpecialName]
        public static ConditionDictionary HideStore(ConditionDictionary m)
        {
            // The argument itself is inverted and returned. A singular matrix comes back zeroed.
            ConditionDictionary result = m;
            result.SearchOptions();
            return result;
        }

        // test two Basis for equality - static	
        [SpecialName]
        public static bool HideDialog(ConditionDictionary left, ConditionDictionary right)
        {
            // Compares entry by entry within the shared uriInstance tolerance, not by exact
            // equality.
            return left.SelectClient(right, ConditionDictionary.uriInstance);
        }

        // test two Matrix for inequality - static	
        [SpecialName]
        public static bool AreNotEqual(ConditionDictionary left, ConditionDictionary right)
        {
            // The exact negation of the tolerance comparison, so every pair is either equal or not
            // equal.
            return !left.SelectClient(right, ConditionDictionary.uriInstance);
        }

        public override bool Equals(object obj)
        {
            // Does not use the element-wise tolerance comparison; that is available only through
            // SelectClient(m, tolerance) and its wrappers.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // projective transformation (perspective)
        public void ViewReference(ref double x, ref double y)
        {
            double sourceX = x;
            double sourceY = y;

            // The homogeneous weight is inverted once and applied to both outputs. A weight of
            // zero divides by zero and gives infinite or NaN coordinates. Example: identity except
            // categoryDisposed=1 maps (1,0) with weight 2 to (0.5, 0).
            double scale = 1.0d/(sourceX*categoryDisposed + sourceY*filterCache + keywordsMap);
            x = scale*(sourceX*windowCache + sourceY*fontSet + timerPosition);
            y = scale*(sourceX*lastKeywords + sourceY*addressHandle + childPath);
        }

        // affine transformation
        public void SelectClient(ref double x, ref double y)
        {
            // Skips the perspective row and the divide. This gives the same result as
            // ViewReference only when that row is 0, 0, 1.
            double sourceX = x;
            x = sourceX*windowCache + y*fontSet + timerPosition;
            y = sourceX*lastKeywords + y*addressHandle + childPath;
        }

        // linear transformation without translation
        public void SearchOptions(ref double x, ref double y)
        {
            // Uses only the 2x2 linear part, so translation and perspective are ignored. This
            // suits direction vectors rather than positions.
            double sourceX = x;
            x = sourceX*windowCache + y*fontSet;
            y = sourceX*lastKeywords + y*addressHandle;
        }

        // inverse projective transformation
        public void HideDialog(ref double x, ref double y)
        {
            // Works on a copy so this instance is not inverted. If the matrix is singular, x and y
            // are returned unchanged.
            ConditionDictionary inverse = new ConditionDictionary(this);
            if (inverse.SearchOptions())
            {
                inverse.ViewReference(ref x, ref y);
            }
        }

        public double bvb()
        {
            // Determinant of the full 3x3 matrix by first-row expansion, the same value
            // SearchOptions() computes. Example: diag(2,3,1) gives 6.
            return windowCache*(addressHandle*keywordsMap - childPath*filterCache) +
                   fontSet*(childPath*categoryDisposed - lastKeywords*keywordsMap) +
                   timerPosition*(lastKeywords*filterCache - addressHandle*categoryDisposed);
        }

        public double bvc()
        {
            // Zero determinant gives an infinite result through floating-point division, not an
            // exception.
            return 1/bvb();
        }

        public bool HideStore()
        {
            return bvd(uriInstance);
        }

        public bool bvd(double tolerance)
        {
            // Checks only that the three diagonal entries are larger in magnitude than tolerance.
            // Off-diagonal entries are not examined.
            return ((Math.Abs(windowCache) > tolerance) && (Math.Abs(addressHandle) > tolerance) &&
                    (Math.Abs(keywordsMap) > tolerance));
        }

        public bool EnableStream()
        {
            return bve(uriInstance);
        }

        public bool bve(double tolerance)
        {
            // True only if every entry is within tolerance of the identity. The per-value
            // comparison is done by PcitureScope.AreClose(value, target, tolerance).
            return (PcitureScope.AreClose(windowCache, 1, tolerance) &&
                    PcitureScope.AreClose(lastKeywords, 0, tolerance) &&
                    PcitureScope.AreClose(categoryDisposed, 0, tolerance) &&
                    PcitureScope.AreClose(fontSet, 0, tolerance) &&
                    PcitureScope.AreClose(addressHandle, 1, tolerance) &&
                    PcitureScope.AreClose(filterCache, 0, tolerance) &&
                    PcitureScope.AreClose(timerPosition, 0, tolerance) &&
                    PcitureScope.AreClose(childPath, 0, tolerance) &&
                    PcitureScope.AreClose(keywordsMap, 1, tolerance));
        }

        public bool bva(ConditionDictionary m)
        {
            // Compares with m using the shared default tolerance.
            return SelectClient(m, uriInstance);
        }

        public bool SelectClient(ConditionDictionary m, double tolerance)
        {
            // Stops at the first entry that is out of tolerance, through && short-circuiting.
            return (PcitureScope.AreClose(windowCache, m.windowCache, tolerance) &&
                    PcitureScope.AreClose(lastKeywords, m.lastKeywords, tolerance) &&
                    PcitureScope.AreClose(categoryDisposed, m.categoryDisposed, tolerance) &&
                    PcitureScope.AreClose(fontSet, m.fontSet, tolerance) &&
                    PcitureScope.AreClose(addressHandle, m.addressHandle, tolerance) &&
                    PcitureScope.AreClose(filterCache, m.filterCache, tolerance) &&
                    PcitureScope.AreClose(timerPosition, m.timerPosition, tolerance) &&
                    PcitureScope.AreClose(childPath, m.childPath, tolerance) &&
                    PcitureScope.AreClose(keywordsMap, m.keywordsMap, tolerance));
        }

        public double HideDialog()
        {
            // Applies the linear part to the vector with both components 0.707106781 and returns
            // its length. Identity gives about 1.0, and a uniform scale of 2 gives about 2.0.
            double x = 0.707106781*windowCache + 0.707106781*fontSet;
            double y = 0.707106781*lastKeywords + 0.707106781*addressHandle;
            return Math.Sqrt(x*x + y*y);
        }

        public double DeployToolbar()
        {
            // Maps (0,0) and (1,0) through the full projective mapping and returns the angle of
            // the segment between them, in radians from Math.Atan2. Identity gives 0, and a matrix
            // sending x onto y (windowCache=0, lastKeywords=1) gives π/2.
            double x0 = 0.0;
            double y0 = 0.0;
            double x1 = 1.0;
            double y1 = 0.0;
            ViewReference(ref x0, ref y0);
            ViewReference(ref x1, ref y1);
            return Math.Atan2(y1 - y0, x1 - x0);
        }

        public void DeployToolbar(out double x, out double y)
        {
            // Returns the translation column directly, without any perspective divide.
            x = timerPosition;
            y = childPath;
        }

        public void HideStore(out double x, out double y)
        {
            double x0 = 0.0;
            double y0 = 0.0;
            double x1 = 1.0;
            double y1 = 1.0;
            // Works on a copy, so this instance is left untouched.
            ConditionDictionary unrotated = new ConditionDictionary(this);
            // The copy is premultiplied by the Builder made from the negated DeployToolbar()
            // angle. It then maps (0,0) and (1,1) and returns the difference of the results as x
            // and y.
            unrotated = SelectClient(unrotated, Builder.SelectClient(-this.DeployToolbar()));
            unrotated.ViewReference(ref x0, ref y0);
            unrotated.ViewReference(ref x1, ref y1);
            x = x1 - x0;
            y = y1 - y0;
        }

        public void EnableStream(out double x, out double y)
        {
            // Returns the lengths of the first and second rows of the linear part. Example: a
            // scale by (2,3) gives x=2 and y=3.
            x = Math.Sqrt(windowCache*windowCache + fontSet*fontSet);
            y = Math.Sqrt(lastKeywords*lastKeywords + addressHandle*addressHandle);
        }

        public DeploymentEditor SelectClient(double x, double y, double step)
        {
            // The stepper starts at the projected (x, y) and advances by step along x.
            return new DeploymentEditor(x, y, step, this);
        }

        /// <summary>
        /// Walks a row of projectively mapped points. The two numerators and the weight are each
        /// linear in x, so each step adds fixed deltas and needs only one division. The public
        /// fields filterCache and timerPosition hold the current mapped x and y.
        /// </summary>
        internal sealed class DeploymentEditor
        {
            private double denominator;
            private double denominatorStep;
            private double numeratorX;
            private double numeratorXStep;
            private double numeratorY;
            private double numeratorYStep;
            public double filterCache;
            public double timerPosition;

            public DeploymentEditor()
            {
            }


            public DeploymentEditor(double x, double y, double step, ConditionDictionary matrix)
            {
                // Same numerators and weight as ViewReference at the start point. Each step delta
                // is the corresponding x coefficient times step.
                denominator = x*matrix.categoryDisposed + y*matrix.filterCache + matrix.keywordsMap;
                denominatorStep = matrix.categoryDisposed*step;
                numeratorX = x*matrix.windowCache + y*matrix.fontSet + matrix.timerPosition;
                numeratorXStep = step*matrix.windowCache;
                numeratorY = x*matrix.lastKeywords + y*matrix.addressHandle + matrix.childPath;
                numeratorYStep = step*matrix.lastKeywords;
                filterCache = numeratorX/denominator;
                timerPosition = numeratorY/denominator;
            }

            /// <summary>
            /// Adds one step to each numerator and the weight, then divides to refresh the public
            /// coordinates. Example: identity except categoryDisposed=1, starting at (0,0) with
            /// step 1, yields x = 0, then 1/2, then 2/3.
            /// </summary>
            [SpecialName]
            public static DeploymentEditor ViewReference(DeploymentEditor editor)
            {
                editor.denominator += editor.denominatorStep;
                editor.numeratorX += editor.numeratorXStep;
                editor.numeratorY += editor.numeratorYStep;
                double scale = 1.0/editor.denominator;
                editor.filterCache = editor.numeratorX*scale;
                editor.timerPosition = editor.numeratorY*scale;
                return editor;
            }
        }
    }
}
