/*
 * Contract that takes int values addressed by a single value, by an index or by x and y. It
 * returns two OutlineLayout values, two ints and a byte array.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface SolutionManager
    {
        void CopyBuilder(int value);

        void JoinControl(int index, int value);

        void BuildMenuItem();

        int ShowOptions();

        OutlineLayout ResolveGroup();

        OutlineLayout TestSelection();

        int PublishStub();

        byte[] ResolveImage();

        void OpenComponent(int index, int value);

        void AttachXmlFile(int x, int y, int value);
    }
}
