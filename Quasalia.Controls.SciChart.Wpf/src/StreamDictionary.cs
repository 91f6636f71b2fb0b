/*
 * Turns each colour of the ActivatorCollection palette into a WPF brush when it is asked for.
 * Every property getter takes the Color of the same name from ActivatorCollection, wraps it in a
 * new SolidColorBrush and returns it as the base Brush type. The class has no fields, so there is
 * no shared state, and the properties can be read in any order.
 */
using System.Windows.Media;
using System.Windows.Controls;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Static and stateless, so it cannot be instantiated and keeps nothing between reads; every
    /// read of a property creates one brush, and the caller alone owns it from then on.
    /// </summary>
    internal static class StreamDictionary
    {
        /// <summary>
        /// The colour is read from ActivatorCollection on each call, not once when this class is
        /// first used, so the brush holds whatever value that member has at the moment of the read.
        /// </summary>
        internal static Brush ViewReference
        {
            // Color is a value type, so the constructor stores its own copy in the brush's Color
            // property; changing the brush's Color later leaves ActivatorCollection.ViewReference
            // and every other brush unchanged.
            get { return new SolidColorBrush(ActivatorCollection.ViewReference); }
        }
        internal static Brush SelectClient
        {
            // The new brush keeps the default Opacity of 1, so it paints with exactly the alpha
            // channel of the source colour; if a caller sets Opacity, it is multiplied in, so a
            // colour with alpha 128 and Opacity 0.5 draws at an effective alpha of about 64.
            get { return new SolidColorBrush(ActivatorCollection.SelectClient); }
        }
        internal static Brush SearchOptions
        {
            get { return new SolidColorBrush(ActivatorCollection.SearchOptions); }
        }
        internal static Brush HideDialog
        {
            // Two reads of the same property give two distinct objects, so comparing the results
            // with == or ReferenceEquals yields false; compare ((SolidColorBrush)b).Color instead
            // to check whether two brushes use this palette entry.
            get { return new SolidColorBrush(ActivatorCollection.HideDialog); }
        }
        internal static Brush DeployToolbar
        {
            get { return new SolidColorBrush(ActivatorCollection.DeployToolbar); }
        }
        internal static Brush HideStore
        {
            get { return new SolidColorBrush(ActivatorCollection.HideStore); }
        }
        internal static Brush EnableStream
        {
            get { return new SolidColorBrush(ActivatorCollection.EnableStream); }
        }
        internal static Brush GenerateAssembly
        {
            // The declared type is Brush, but the object is always a SolidColorBrush, so casting
            // to SolidColorBrush to reach its Color always succeeds for this getter and for every
            // other one here.
            get { return new SolidColorBrush(ActivatorCollection.GenerateAssembly); }
        }
        internal static Brush CheckGroup
        {
            get { return new SolidColorBrush(ActivatorCollection.CheckGroup); }
        }
        internal static Brush OpenResource
        {
            get { return new SolidColorBrush(ActivatorCollection.OpenResource); }
        }
        internal static Brush DeployReference
        {
            get { return new SolidColorBrush(ActivatorCollection.DeployReference); }
        }
        internal static Brush PublishPciture
        {
            // The getter and the ActivatorCollection member it reads share the name PublishPciture
            // only through this expression; renaming one side without the other stops the build,
            // which keeps each entry paired with its colour.
            get { return new SolidColorBrush(ActivatorCollection.PublishPciture); }
        }
        internal static Brush DisposeMethod
        {
            get { return new SolidColorBrush(ActivatorCollection.DisposeMethod); }
        }
        internal static Brush DisposeCondition
        {
            get { return new SolidColorBrush(ActivatorCollection.DisposeCondition); }
        }
        internal static Brush CleanConnection
        {
            get { return new SolidColorBrush(ActivatorCollection.CleanConnection); }
        }
        internal static Brush LoadDisk
        {
            get { return new SolidColorBrush(ActivatorCollection.LoadDisk); }
        }
        internal static Brush ResolveControl
        {
            get { return new SolidColorBrush(ActivatorCollection.ResolveControl); }
        }
        /// <summary>
        /// Assigning this property to two elements gives each element its own brush, so animating
        /// Color on one element's brush does not change the other element.
        /// </summary>
        internal static Brush EditDockingPane
        {
            get { return new SolidColorBrush(ActivatorCollection.EditDockingPane); }
        }
        internal static Brush UncheckTemplate
        {
            get { return new SolidColorBrush(ActivatorCollection.UncheckTemplate); }
        }
        internal static Brush RegisterMenu
        {
            get { return new SolidColorBrush(ActivatorCollection.RegisterMenu); }
        }
        internal static Brush OpenDirectory
        {
            get { return new SolidColorBrush(ActivatorCollection.OpenDirectory); }
        }
        internal static Brush DisconnectBuilder
        {
            get { return new SolidColorBrush(ActivatorCollection.DisconnectBuilder); }
        }
        internal static Brush EditTreeNode
        {
            get { return new SolidColorBrush(ActivatorCollection.EditTreeNode); }
        }
        internal static Brush EditMethod
        {
            get { return new SolidColorBrush(ActivatorCollection.EditMethod); }
        }
        internal static Brush ResolveDialog
        {
            // A new brush is not frozen, so WPF ties it to the thread that read the property; if
            // the brush is made on a worker thread, the caller must freeze it before a UI element
            // on another thread can use it.
            get { return new SolidColorBrush(ActivatorCollection.ResolveDialog); }
        }
        internal static Brush IncreaseFile
        {
            get { return new SolidColorBrush(ActivatorCollection.IncreaseFile); }
        }
        internal static Brush DeployMemory
        {
            get { return new SolidColorBrush(ActivatorCollection.DeployMemory); }
        }
        internal static Brush ReplacePath
        {
            get { return new SolidColorBrush(ActivatorCollection.ReplacePath); }
        }
        internal static Brush ReduceControl
        {
            get { return new SolidColorBrush(ActivatorCollection.ReduceControl); }
        }
        internal static Brush ChangeStream
        {
            get { return new SolidColorBrush(ActivatorCollection.ChangeStream); }
        }
        internal static Brush ProcessContext
        {
            // Like its neighbours, this getter has no side effect beyond creating the brush, so
            // reading it before or after any other property yields the same colour.
            get{ return new SolidColorBrush(ActivatorCollection.ProcessContext); }
        }
        internal static Brush SplitAddin
        {
            get { return new SolidColorBrush(ActivatorCollection.SplitAddin); }
        }
        internal static Brush PublishReference
        {
            get { return new SolidColorBrush(ActivatorCollection.PublishReference); }
        }
        internal static Brush AllocateAspect
        {
            get { return new SolidColorBrush(ActivatorCollection.AllocateAspect); }
        }
        internal static Brush DisconnectSelection
        {
            get { return new SolidColorBrush(ActivatorCollection.DisconnectSelection); }
        }
        internal static Brush ExitAssistant
        {
            get { return new SolidColorBrush(ActivatorCollection.ExitAssistant); }
        }
        internal static Brush DisposeCommand
        {
            // The getter never returns null, because a constructor call always yields an object,
            // so callers can assign the result without a null check.
            get { return new SolidColorBrush(ActivatorCollection.DisposeCommand); }
        }
        internal static Brush ConnectContext
        {
            get { return new SolidColorBrush(ActivatorCollection.ConnectContext); }
        }
        internal static Brush OrderDockingPane
        {
            get { return new SolidColorBrush(ActivatorCollection.OrderDockingPane); }
        }
        internal static Brush RegisterControl
        {
            get { return new SolidColorBrush(ActivatorCollection.RegisterControl); }
        }
        internal static Brush ViewIcon
        {
            get { return new SolidColorBrush(ActivatorCollection.ViewIcon); }
        }
        internal static Brush ListGroup
        {
            get { return new SolidColorBrush(ActivatorCollection.ListGroup); }
        }
        internal static Brush PublishWindow
        {
            get { return new SolidColorBrush(ActivatorCollection.PublishWindow); }
        }
        internal static Brush HideAssembly
        {
            get { return new SolidColorBrush(ActivatorCollection.HideAssembly); }
        }
        internal static Brush OpenDatabase
        {
            get { return new SolidColorBrush(ActivatorCollection.OpenDatabase); }
        }
        internal static Brush SelectMenuItem
        {
            get { return new SolidColorBrush(ActivatorCollection.SelectMenuItem); }
        }
        internal static Brush BuildStream
        {
            get { return new SolidColorBrush(ActivatorCollection.BuildStream); }
        }
        /// <summary>
        /// Each read creates a new object, so drawing many items in one colour costs less when the
        /// caller reads this property once and reuses that instance for all of them.
        /// </summary>
        internal static Brush LoadDevice
        {
            get { return new SolidColorBrush(ActivatorCollection.LoadDevice); }
        }
        internal static Brush DisposeResource
        {
            get { return new SolidColorBrush(ActivatorCollection.DisposeResource); }
        }
        internal static Brush RegisterMethod
        {
            get { return new SolidColorBrush(ActivatorCollection.RegisterMethod); }
        }
        internal static Brush DeployPlugin
        {
            get { return new SolidColorBrush(ActivatorCollection.DeployPlugin); }
        }
        internal static Brush OrderNode
        {
            get { return new SolidColorBrush(ActivatorCollection.OrderNode); }
        }
        internal static Brush NavigateToolbar
        {
            get { return new SolidColorBrush(ActivatorCollection.NavigateToolbar); }
        }
        internal static Brush IncreaseStub
        {
            get { return new SolidColorBrush(ActivatorCollection.IncreaseStub); }
        }
        internal static Brush AddOptions
        {
            get { return new SolidColorBrush(ActivatorCollection.AddOptions); }
        }
        internal static Brush JoinPartition
        {
            get { return new SolidColorBrush(ActivatorCollection.JoinPartition); }
        }
        internal static Brush LoadStore
        {
            get { return new SolidColorBrush(ActivatorCollection.LoadStore); }
        }
        internal static Brush ExtractFile
        {
            get { return new SolidColorBrush(ActivatorCollection.ExtractFile); }
        }
        internal static Brush ReduceForm
        {
            get { return new SolidColorBrush(ActivatorCollection.ReduceForm); }
        }
        internal static Brush ReduceGroup
        {
            // Nothing here keeps a reference to the returned brush, so the garbage collector can
            // reclaim it once no element or caller refers to it; Brush is not IDisposable, so
            // there is nothing to release.
            get { return new SolidColorBrush(ActivatorCollection.ReduceGroup); }
        }
        internal static Brush DisableDirectory
        {
            get { return new SolidColorBrush(ActivatorCollection.DisableDirectory); }
        }
        internal static Brush UpdateReference
        {
            get { return new SolidColorBrush(ActivatorCollection.UpdateReference); }
        }
        internal static Brush IncreaseEditor
        {
            get { return new SolidColorBrush(ActivatorCollection.IncreaseEditor); }
        }
        internal static Brush CloneForm
        {
            get { return new SolidColorBrush(ActivatorCollection.CloneForm); }
        }
        internal static Brush BuildOptions
        {
            get { return new SolidColorBrush(ActivatorCollection.BuildOptions); }
        }
        internal static Brush ListNetwork
        {
            get { return new SolidColorBrush(ActivatorCollection.ListNetwork); }
        }
        internal static Brush UncheckXmlFile
        {
            get { return new SolidColorBrush(ActivatorCollection.UncheckXmlFile); }
        }
        internal static Brush CloseDomain
        {
            get { return new SolidColorBrush(ActivatorCollection.CloseDomain); }
        }
        internal static Brush IncreaseSymbol
        {
            get { return new SolidColorBrush(ActivatorCollection.IncreaseSymbol); }
        }
        internal static Brush PrintWindow
        {
            get { return new SolidColorBrush(ActivatorCollection.PrintWindow); }
        }
        internal static Brush ResolveConfig
        {
            get { return new SolidColorBrush(ActivatorCollection.ResolveConfig); }
        }
        internal static Brush FreeProject
        {
            get { return new SolidColorBrush(ActivatorCollection.FreeProject); }
        }
        /// <summary>
        /// Freezing the returned brush, for example to share it across threads or to let WPF skip
        /// change tracking, affects only this instance; the next read of EditStub still yields a
        /// new brush that can be changed.
        /// </summary>
        internal static Brush EditStub
        {
            get { return new SolidColorBrush(ActivatorCollection.EditStub); }
        }
        internal static Brush DetachBitmap
        {
            get { return new SolidColorBrush(ActivatorCollection.DetachBitmap); }
        }
        internal static Brush DisposeConnection
        {
            get { return new SolidColorBrush(ActivatorCollection.DisposeConnection); }
        }
        internal static Brush UpdateConfig
        {
            get { return new SolidColorBrush(ActivatorCollection.UpdateConfig); }
        }
        internal static Brush QuoteQueue
        {
            get { return new SolidColorBrush(ActivatorCollection.QuoteQueue); }
        }
        internal static Brush FindAddin
        {
            get { return new SolidColorBrush(ActivatorCollection.FindAddin); }
        }
        internal static Brush ToggleClient
        {
            get { return new SolidColorBrush(ActivatorCollection.ToggleClient); }
        }
        internal static Brush GenerateActivator
        {
            get { return new SolidColorBrush(ActivatorCollection.GenerateActivator); }
        }
        internal static Brush PublishRegistry
        {
            get { return new SolidColorBrush(ActivatorCollection.PublishRegistry); }
        }
        internal static Brush ResolveGroup
        {
            get { return new SolidColorBrush(ActivatorCollection.ResolveGroup); }
        }
        internal static Brush ClearFile
        {
            get { return new SolidColorBrush(ActivatorCollection.ClearFile); }
        }
        internal static Brush CloneAssembly
        {
            get { return new SolidColorBrush(ActivatorCollection.CloneAssembly); }
        }
        internal static Brush SortDomain
        {
            // Every getter has the same one-line form, so adding a palette entry means adding a
            // Color member to ActivatorCollection and a getter here with the same name; within
            // this class, where a getter sits has no effect on its result.
            get { return new SolidColorBrush(ActivatorCollection.SortDomain); }
        }
        internal static Brush BatchBuildEmulator
        {
            get { return new SolidColorBrush(ActivatorCollection.BatchBuildEmulator); }
        }
        internal static Brush HideComponent
        {
            get { return new SolidColorBrush(ActivatorCollection.HideComponent); }
        }
        internal static Brush UnregisterBookmark
        {
            get { return new SolidColorBrush(ActivatorCollection.UnregisterBookmark); }
        }
        internal static Brush OpenLine
        {
            get { return new SolidColorBrush(ActivatorCollection.OpenLine); }
        }
        internal static Brush CloneNode
        {
            get { return new SolidColorBrush(ActivatorCollection.CloneNode); }
        }
        internal static Brush CleanQueue
        {
            get { return new SolidColorBrush(ActivatorCollection.CleanQueue); }
        }
        internal static Brush CopyDevice
        {
            get { return new SolidColorBrush(ActivatorCollection.CopyDevice); }
        }
        internal static Brush DisconnectForm
        {
            get { return new SolidColorBrush(ActivatorCollection.DisconnectForm); }
        }
        internal static Brush AddPciture
        {
            get { return new SolidColorBrush(ActivatorCollection.AddPciture); }
        }
        internal static Brush InsertReference
        {
            get { return new SolidColorBrush(ActivatorCollection.InsertReference); }
        }
        internal static Brush EnableLine
        {
            get { return new SolidColorBrush(ActivatorCollection.EnableLine); }
        }
        internal static Brush JoinAssistant
        {
            get { return new SolidColorBrush(ActivatorCollection.JoinAssistant); }
        }
        internal static Brush ConnectPlugin
        {
            get { return new SolidColorBrush(ActivatorCollection.ConnectPlugin); }
        }
        internal static Brush CloseGroup
        {
            get { return new SolidColorBrush(ActivatorCollection.CloseGroup); }
        }
        internal static Brush DisposeBuilder
        {
            // Setting Opacity to 0 on the returned brush makes it invisible but keeps its Color;
            // because the brush is new, this hides only what the caller painted with this
            // instance.
            get { return new SolidColorBrush(ActivatorCollection.DisposeBuilder); }
        }
        internal static Brush OrderEditor
        {
            get { return new SolidColorBrush(ActivatorCollection.OrderEditor); }
        }
        internal static Brush ProcessProject
        {
            get { return new SolidColorBrush(ActivatorCollection.ProcessProject); }
        }
        internal static Brush DisablePciture
        {
            get { return new SolidColorBrush(ActivatorCollection.DisablePciture); }
        }
        internal static Brush ExtractAspect
        {
            get { return new SolidColorBrush(ActivatorCollection.ExtractAspect); }
        }
        internal static Brush UncheckEditor
        {
            get { return new SolidColorBrush(ActivatorCollection.UncheckEditor); }
        }
        internal static Brush CloneLine
        {
            get { return new SolidColorBrush(ActivatorCollection.CloneLine); }
        }
        internal static Brush FindBookmark
        {
            get { return new SolidColorBrush(ActivatorCollection.FindBookmark); }
        }
        /// <summary>
        /// Changing a property such as Opacity on this brush raises Changed on this instance only;
        /// elements that use a brush from another read of ResolveServer are not notified.
        /// </summary>
        internal static Brush ResolveServer
        {
            get { return new SolidColorBrush(ActivatorCollection.ResolveServer); }
        }
        internal static Brush RemoveAspect
        {
            get { return new SolidColorBrush(ActivatorCollection.RemoveAspect); }
        }
        internal static Brush AttachTemplate
        {
            get { return new SolidColorBrush(ActivatorCollection.AttachTemplate); }
        }
        internal static Brush CheckComponent
        {
            get { return new SolidColorBrush(ActivatorCollection.CheckComponent); }
        }
        internal static Brush PrintControl
        {
            get { return new SolidColorBrush(ActivatorCollection.PrintControl); }
        }
        internal static Brush DeployProcess
        {
            get { return new SolidColorBrush(ActivatorCollection.DeployProcess); }
        }
        internal static Brush DisposeSelection
        {
            get { return new SolidColorBrush(ActivatorCollection.DisposeSelection); }
        }
        internal static Brush RebuildDatabase
        {
            // The colour is copied when the brush is built, so if
            // ActivatorCollection.GenerateEditor can change, a brush read before the change keeps
            // the old colour, and only brushes read afterwards get the new value.
            get { return new SolidColorBrush(ActivatorCollection.RebuildDatabase); }
        }
        internal static Brush GenerateEditor
        {
            get { return new SolidColorBrush(ActivatorCollection.GenerateEditor); }
        }
        internal static Brush CleanActivator
        {
            get { return new SolidColorBrush(ActivatorCollection.CleanActivator); }
        }
        internal static Brush PrintActivity
        {
            get { return new SolidColorBrush(ActivatorCollection.PrintActivity); }
        }
        internal static Brush PrintContext
        {
            get { return new SolidColorBrush(ActivatorCollection.PrintContext); }
        }
        internal static Brush ExitToolbar
        {
            get { return new SolidColorBrush(ActivatorCollection.ExitToolbar); }
        }
        internal static Brush ChangePage
        {
            get { return new SolidColorBrush(ActivatorCollection.ChangePage); }
        }
        internal static Brush LoadRegistry
        {
            get { return new SolidColorBrush(ActivatorCollection.LoadRegistry); }
        }
        internal static Brush BatchBuildTemplate
        {
            get { return new SolidColorBrush(ActivatorCollection.BatchBuildTemplate); }
        }
        internal static Brush BatchBuildAction
        {
            get { return new SolidColorBrush(ActivatorCollection.BatchBuildAction); }
        }
        internal static Brush CloseStream
        {
            get { return new SolidColorBrush(ActivatorCollection.CloseStream); }
        }
        internal static Brush RebuildQueue
        {
            get { return new SolidColorBrush(ActivatorCollection.RebuildQueue); }
        }
        internal static Brush JoinToolbar
        {
            get { return new SolidColorBrush(ActivatorCollection.JoinToolbar); }
        }
        internal static Brush PublishMethod
        {
            get { return new SolidColorBrush(ActivatorCollection.PublishMethod); }
        }
        internal static Brush LoadPackage
        {
            get { return new SolidColorBrush(ActivatorCollection.LoadPackage); }
        }
        internal static Brush ReplaceEmulator
        {
            // Changing the Color of the returned brush cannot alter
            // ActivatorCollection.ReplaceEmulator, because the brush holds only a copy; the
            // palette itself can be changed only in ActivatorCollection.
            get { return new SolidColorBrush(ActivatorCollection.ReplaceEmulator); }
        }
        internal static Brush ViewResource
        {
            get { return new SolidColorBrush(ActivatorCollection.ViewResource); }
        }
        internal static Brush TestWindow
        {
            get { return new SolidColorBrush(ActivatorCollection.TestWindow); }
        }
        internal static Brush ViewFunction
        {
            get { return new SolidColorBrush(ActivatorCollection.ViewFunction); }
        }
        internal static Brush JoinDeployment
        {
            get { return new SolidColorBrush(ActivatorCollection.JoinDeployment); }
        }
        internal static Brush FormatPage
        {
            get { return new SolidColorBrush(ActivatorCollection.FormatPage); }
        }
        internal static Brush DetachAssembly
        {
            get { return new SolidColorBrush(ActivatorCollection.DetachAssembly); }
        }
        internal static Brush FormatIcon
        {
            get { return new SolidColorBrush(ActivatorCollection.FormatIcon); }
        }
        internal static Brush SortDrive
        {
            get { return new SolidColorBrush(ActivatorCollection.SortDrive); }
        }
        internal static Brush DisconnectFunction
        {
            get { return new SolidColorBrush(ActivatorCollection.DisconnectFunction); }
        }
        internal static Brush BatchBuildBitmap
        {
            get { return new SolidColorBrush(ActivatorCollection.BatchBuildBitmap); }
        }
        internal static Brush CopyVector
        {
            // As with every entry above, two reads of CopyVector give different brush objects
            // whose Color values are equal, as long as ActivatorCollection.CopyVector does not
            // change between the reads.
            get { return new SolidColorBrush(ActivatorCollection.CopyVector); }
        }
        
    }
}
