/*
 * Groups getter and setter method pairs for a CommandFactory, a FunctionResolver and a
 * GroupCollection choice, several doubles and a bool. It repeats the two FileSettings signatures
 * and adds a method returning a LineService through ref coordinates.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface EditorLoader
    {
        void CopyBuilder();
        void JoinControl(double x, double y, ControlDictionary.LineService service);
        void BuildMenuItem(int value);
        ControlDictionary.LineService ShowOptions(ref double x, ref double y);
        CommandFactory ResolveGroup();
        FunctionResolver TestSelection();
        GroupCollection PublishStub();
        void ResolveGroup(CommandFactory value);
        void TestSelection(FunctionResolver value);
        void PublishStub(GroupCollection value);
        void ResolveImage(double value);
        void OpenComponent(double value);
        /// <summary>
        /// AttachXmlFile has a setter form only; the other double members each pair a setter with a
        /// same-named getter.
        /// </summary>
        void AttachXmlFile(double value);
        void AllocateToolbox(double value);
        void InsertDeployment(double value);
        double ResolveImage();
        double OpenComponent();
        double AllocateToolbox();
        double InsertDeployment();
        void ExitReference(bool value);
        bool ExitReference();
        void CopyPane(double value);
        double CopyPane();
    }
}
