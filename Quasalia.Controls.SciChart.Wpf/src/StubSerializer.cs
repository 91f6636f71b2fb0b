using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
#if SILVERLIGHT
using Colors = System.Windows.Media.Colors;
#else
using System.Windows.Media;
#endif
namespace Quasalia.Controls.SciChart.Wpf
{
    internal class StubSerializer
    {
        private int lastX;
        private int lastY;
        private int lastCode;
        public SelectionConverter clipBounds;
        private bool clippingEnabled;
        public StubSerializer()
        {
            clipBounds = new SelectionConverter(0, 0, 0, 0);
            lastX = 0;
            lastY = 0;
            lastCode = 0;
            clippingEnabled = false;
        }
        private int MulDiv(double value, double numerator, double denominator)
        {
            return TextFileEventArgs.bor(value * numerator / denominator);
        }
        private int IdentityX(int value)
        {
            return value;
        }
        private int IdentityY(int value)
        {
            return value;
        }
        public int ToFixedPoint(double value)
        {
            return TextFileEventArgs.bor(value * 256.0);
        }
        public int FromFixedPoint(int value)
        {
            return value / 256;
        }
        public void DisableClipping()
        {
            clippingEnabled = false;
        }
        public void SetClipBounds(int firstX, int firstY, int secondX, int secondY)
        {
            clipBounds = new SelectionConverter(firstX, firstY, secondX, secondY);
            SelectionConverter gc = clipBounds.CopyBuilder();
            clippingEnabled = true;
        }
        public void MoveTo(int x, int y)
        {
            lastX = x;
            lastY = y;
            if (clippingEnabled)
            {
                lastCode = BuilderQueue.CopyBuilder(x, y, clipBounds);
            }
        }
        private void ClipAndDraw(ResourceInvoker drawer, int startX, int startY, int endX, int endY, int startCode, int endCode)
        {
            startCode = startCode & 10;
            endCode = endCode & 10;
            if ((startCode | endCode) == 0) { drawer.JoinControl(startX, startY, endX, endY); return; };
            if (startCode == endCode) return;
            int clippedStartX = startX;
            int clippedStartY = startY;
            int clippedEndX = endX;
            int clippedEndY = endY;
            if ((startCode & 8) != 0)
            {
                clippedStartX = startX + MulDiv(clipBounds.currentValues - startY, endX - startX, endY - startY);
                clippedStartY = clipBounds.currentValues;
            }
            if ((startCode & 0x2) != 0)
            {
                clippedStartX = startX + MulDiv(clipBounds.containerInstance - startY, endX - startX, endY - startY);
                clippedStartY = clipBounds.containerInstance;
            }
            if ((endCode & 8) != 0)
            {
                clippedEndX = startX + MulDiv(clipBounds.currentValues - startY, endX - startX, endY - startY);
                clippedEndY = clipBounds.currentValues;
            }
            if ((endCode & 0x2) != 0)
            {
                clippedEndX = startX + MulDiv(clipBounds.containerInstance - startY, endX - startX, endY - startY);
                clippedEndY = clipBounds.containerInstance;
            }
            drawer.JoinControl(clippedStartX, clippedStartY, clippedEndX, clippedEndY);
        }
        public void LineTo(ResourceInvoker drawer, int x, int y)
        {
            if (clippingEnabled)
            {
                int code = BuilderQueue.CopyBuilder(x, y, clipBounds);
                if ((lastCode & 10) == (code & 10) && (lastCode & 10) != 0)
                {
                    lastX = x;
                    lastY = y;
                    lastCode = code;
                    return;
                }
                int startX = lastX;
                int startY = lastY;
                int startCode = lastCode;
                switch ((startCode & 5) << 1 | code & 5)
                {
                    case 0b0000:
                        ClipAndDraw(drawer, startX, startY,
                            x, y, startCode, code);
                        break;
                    case 0b0001:
                        {
                            int crossY = startY + MulDiv(clipBounds.currentId
                                - startX, y - startY,
                            x - startX);
                            int crossCode = BuilderQueue.JoinControl(crossY, clipBounds);
                            ClipAndDraw(drawer, startX, startY,
                            clipBounds.currentId, crossY, startCode, crossCode);
                            ClipAndDraw(drawer, clipBounds.currentId, crossY,
                                clipBounds.currentId, y, crossCode, code);
                        }
                        break;
                    case 0b0010:
                        {
                            int crossY = startY + MulDiv(clipBounds.currentId
                                - startX, y - startY,
                            x - startX);
                            int crossCode = BuilderQueue.JoinControl(crossY, clipBounds);
                            ClipAndDraw(drawer, clipBounds.currentId, startY,
                            clipBounds.currentId, crossY, startCode, crossCode);
                            ClipAndDraw(drawer, clipBounds.currentId, crossY,
                                x, y, crossCode, code);
                        }
                        break;
                    case 0b0011:
                        ClipAndDraw(drawer, clipBounds.currentId, startY,
                            clipBounds.currentId, y, startCode, code);
                        break;
                    case 0b0100:
                        {
                            int crossY = startY + MulDiv(clipBounds.firstFont
                                - startX, y - startY,
                            x - startX);
                            int crossCode = BuilderQueue.JoinControl(crossY, clipBounds);
                            ClipAndDraw(drawer, startX, startY,
                            clipBounds.firstFont, crossY, startCode, crossCode);
                            ClipAndDraw(drawer, clipBounds.firstFont, crossY,
                                clipBounds.firstFont, y, crossCode, code);
                        }
                        break;
                    case 0b0110:
                        {
                            int crossY = startY + MulDiv(clipBounds.currentId
                                - startX, y - startY,
                            x - startX);
                            int crossY2 = startY + MulDiv(clipBounds.firstFont
                                - startX, y - startY,
                            x - startX);
                            int crossCode = BuilderQueue.JoinControl(crossY, clipBounds);
                            int crossCode2 = BuilderQueue.JoinControl(crossY2, clipBounds);
                            ClipAndDraw(drawer, clipBounds.currentId, startY,
                            clipBounds.currentId, crossY, startCode, crossCode);
                            ClipAndDraw(drawer, clipBounds.currentId, crossY,
                                clipBounds.firstFont, crossY2, crossCode, crossCode2);
                            ClipAndDraw(drawer, clipBounds.firstFont, crossY2,
                                clipBounds.firstFont, y, crossCode2, code);
                        }
                        break;
                    case 0b1000:
                        {
                            int crossY = startY + MulDiv(clipBounds.firstFont
                                - startX, y - startY,
                            x - startX);
                            int crossCode = BuilderQueue.JoinControl(crossY, clipBounds);
                            ClipAndDraw(drawer, clipBounds.firstFont, startY,
                            clipBounds.firstFont, crossY, startCode, crossCode);
                            ClipAndDraw(drawer, clipBounds.firstFont, crossY,
                                x, y, crossCode, code);
                        }
                        break;
                    case 0b1001:
                        {
                            int crossY = startY + MulDiv(clipBounds.firstFont
                                - startX, y - startY,
                            x - startX);
                            int crossY2 = startY + MulDiv(clipBounds.currentId
                                - startX, y - startY,
                            x - startX);
                            int crossCode = BuilderQueue.JoinControl(crossY, clipBounds);
                            int crossCode2 = BuilderQueue.JoinControl(crossY2, clipBounds);
                            ClipAndDraw(drawer, clipBounds.firstFont, startY,
                            clipBounds.firstFont, crossY, startCode, crossCode);
                            ClipAndDraw(drawer, clipBounds.firstFont, crossY,
                                clipBounds.currentId, crossY2, crossCode, crossCode2);
                            ClipAndDraw(drawer, clipBounds.currentId, crossY2,
                                clipBounds.currentId, y, crossCode2, code);
                        }
                        break;
                    case 0b1100:
                        ClipAndDraw(drawer, clipBounds.firstFont, startY,
                            clipBounds.firstFont, y, startCode, code);
                        break;
                }
                lastCode = code;
            }
            else
            {
                drawer.JoinControl(lastX, lastY, x, y);
            }
            lastX = x;
            lastY = y;
        }
    }
}
