/*
 * Forwards each stroke setting to the object returned by base.InsertDeployment(), which is fetched
 * afresh on every call, and passes arguments and results through unchanged. The constructor gives
 * the base class the MenuProvider it receives plus a new IconFactory. It then applies
 * currentValues, which is 1 unless another value is given, through InsertDeployment(double), which
 * calls ResolveImage on that object. The enum-typed settings travel through ResolveGroup,
 * TestSelection and PublishStub. The double-valued settings travel through ResolveImage,
 * OpenComponent, AttachXmlFile, AllocateToolbox, InsertDeployment and CopyPane.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Mime;
using System.Security;
using System.Windows;
using System.Windows.Media.Effects;
using Quasalia.Controls.SciChart.Services;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class ConditionService : ViewHelper,MenuProvider
    {
        /// <summary>
        /// The body runs after the base constructor has finished with firstFont and the new
        /// IconFactory. The initial value therefore goes to whatever base.InsertDeployment()
        /// returns at that point.
        /// </summary>
        public ConditionService(MenuProvider firstFont, double currentValues = 1) : base(firstFont, new IconFactory())
        {
            InsertDeployment(currentValues);
        }

        public void InsertDeployment(CommandFactory firstFont)
        {
            base.InsertDeployment().ResolveGroup(firstFont);
        }

        public void InsertDeployment(FunctionResolver firstFont)
        {
            base.InsertDeployment().TestSelection(firstFont);
        }

        public void InsertDeployment(GroupCollection firstFont)
        {
            base.InsertDeployment().PublishStub(firstFont);
        }

        public CommandFactory InsertDeployment()
        {
            return base.InsertDeployment().ResolveGroup();
        }

        /// <summary>
        /// bvk and bvl are the getters for the FunctionResolver and GroupCollection settings, as
        /// InsertDeployment() is for CommandFactory.
        /// </summary>
        public FunctionResolver bvk()
        {
            return base.InsertDeployment().TestSelection();
        }

        public GroupCollection bvl()
        {
            return base.InsertDeployment().PublishStub();
        }

        public void InsertDeployment(double firstFont)
        {
            base.InsertDeployment().ResolveImage(firstFont);
        }

        public void ExitReference(double firstFont)
        {
            base.InsertDeployment().OpenComponent(firstFont);
        }

        public void CopyPane(double firstFont)
        {
            base.InsertDeployment().AttachXmlFile(firstFont);
        }

        public void SortAspect(double firstFont)
        {
            base.InsertDeployment().AllocateToolbox(firstFont);
        }

        public void ChangeCondition(double firstFont)
        {
            base.InsertDeployment().InsertDeployment(firstFont);
        }

        public double bvm()
        {
            return base.InsertDeployment().ResolveImage();
        }

        public double ExitReference()
        {
            return base.InsertDeployment().OpenComponent();
        }

        public double CopyPane()
        {
            return base.InsertDeployment().AllocateToolbox();
        }

        public double SortAspect()
        {
            return base.InsertDeployment().InsertDeployment();
        }

        public void ExtractSolution(double firstFont)
        {
            base.InsertDeployment().CopyPane(firstFont);
        }

        public double ChangeCondition()
        {
            return base.InsertDeployment().CopyPane();
        }
    }
}
