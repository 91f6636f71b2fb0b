/*
 * A FileSettings implementation whose members all do nothing. Its point-reading BuildMenuItem
 * leaves both ref arguments untouched and always returns LineService.firstFont.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal struct SelectionHelper : FileSettings
    {
        public void CopyBuilder()
        {
        }

        public void JoinControl(double firstFont, double currentValues, ControlDictionary.LineService currentId)
        {
        }

        public void BuildMenuItem()
        {
        }

        public void BuildMenuItem(int firstFont)

        {
        }

        public ControlDictionary.LineService BuildMenuItem(ref double firstFont, ref double currentValues)
        {
            return ControlDictionary.LineService.firstFont;
        }
    }
}
