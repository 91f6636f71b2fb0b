/*
 * Contract with four int getters and two Boolean checks, one taking a SolutionManager. Its other
 * methods take an AssistantTree or a MenuProvider, with an optional count for the MenuProvider.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface TemplateSerializer
    {
        int CopyBuilder();
        int JoinControl();
        int BuildMenuItem();
        int ShowOptions();

        void ResolveGroup(AssistantTree tree);
        bool TestSelection(SolutionManager manager);

        void PublishStub();

        void ResolveImage(MenuProvider provider);
        void ResolveImage(MenuProvider provider, int count);

        bool OpenComponent();
    }
}
