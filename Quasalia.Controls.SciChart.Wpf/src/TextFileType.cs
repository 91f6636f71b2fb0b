namespace Quasalia.Controls.SciChart.Wpf
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Every property in this class builds a new SolidColorBrush from the colour of the same name
    /// on BitmapSerializer, so the colour list there and the brush list here must stay paired one
    /// to one. When a colour is added or renamed there, a matching property is needed here, or no
    /// brush exists for it.
    /// </summary>
    internal static class TextFileType
    {
        #region Properties

        /// <summary>
        /// Color is a value type, so the brush takes a copy of the current colour. Later changes to
        /// the BitmapSerializer member are not seen by brushes that already exist, only by brushes
        /// created on later reads.
        /// </summary>
        internal static Brush CopyBuilder
        {
            get
            {
                // A new brush is built on every read. In a property getter that runs often, such
                // as inside a render pass or a data template, this adds one allocation per call.
                return new SolidColorBrush(BitmapSerializer.CopyBuilder);
            }
        }

        /// <summary>
        /// This property follows the same pattern as every other one here: a fresh brush per read,
        /// with the colour copied at the moment of the read.
        /// </summary>
        internal static Brush JoinControl
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.JoinControl);
            }
        }

        internal static Brush BuildMenuItem
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.BuildMenuItem);
            }
        }

        internal static Brush ShowOptions
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ShowOptions);
            }
        }

        internal static Brush ResolveGroup
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ResolveGroup);
            }
        }

        internal static Brush TestSelection
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.TestSelection);
            }
        }

        internal static Brush PublishStub
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PublishStub);
            }
        }

        internal static Brush ResolveImage
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ResolveImage);
            }
        }

        internal static Brush OpenComponent
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.OpenComponent);
            }
        }

        internal static Brush AttachXmlFile
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.AttachXmlFile);
            }
        }
        /// <summary>
        /// The property order here does not follow any order that the shown code depends on.
        /// Lookups are by name only, so properties can be regrouped freely.
        /// </summary>
        internal static Brush AllocateToolbox
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.AllocateToolbox);
            }
        }

        internal static Brush InsertDeployment
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.InsertDeployment);
            }
        }

        internal static Brush ExitReference
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ExitReference);
            }
        }

        internal static Brush CopyPane
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CopyPane);
            }
        }

        internal static Brush SortAspect
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SortAspect);
            }
        }

        internal static Brush ChangeCondition
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ChangeCondition);
            }
        }

        internal static Brush ExtractSolution
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ExtractSolution);
            }
        }

        internal static Brush CloneConnection
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CloneConnection);
            }
        }

        internal static Brush UpdateDialog
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.UpdateDialog);
            }
        }

        internal static Brush ConnectComponent
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ConnectComponent);
            }
        }

        internal static Brush PublishBitmap
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PublishBitmap);
            }
        }

        internal static Brush DisposeQueue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DisposeQueue);
            }
        }

        internal static Brush CloneAddin
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CloneAddin);
            }
        }

        internal static Brush DisconnectBookmark
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DisconnectBookmark);
            }
        }
        internal static Brush FindPartition
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.FindPartition);
            }
        }

        internal static Brush FreeGroup
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.FreeGroup);
            }
        }

        internal static Brush ReduceToolbox
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ReduceToolbox);
            }
        }

        internal static Brush DetachOptions
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DetachOptions);
            }
        }

        internal static Brush RegisterStream
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.RegisterStream);
            }
        }

        internal static Brush SearchAssembly
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SearchAssembly);
            }
        }

        internal static Brush RegisterControl
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.RegisterControl);
            }
        }

        internal static Brush DisableBookmark
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DisableBookmark);
            }
        }

        internal static Brush SortConnection
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SortConnection);
            }
        }

        internal static Brush DetachStub
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DetachStub);
            }
        }

        internal static Brush UpdateOutline
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.UpdateOutline);
            }
        }

        internal static Brush OpenDatabase
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.OpenDatabase);
            }
        }

        internal static Brush ViewDisk
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ViewDisk);
            }
        }

        internal static Brush NavigateAddin
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.NavigateAddin);
            }
        }

        internal static Brush BuildEmulator
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.BuildEmulator);
            }
        }

        internal static Brush CloseFile
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CloseFile);
            }
        }

        internal static Brush JoinPlugin
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.JoinPlugin);
            }
        }

        internal static Brush SelectReference
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SelectReference);
            }
        }

        internal static Brush UpdateDeployment
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.UpdateDeployment);
            }
        }

        internal static Brush ClearToolbox
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ClearToolbox);
            }
        }

        internal static Brush UnregisterPath
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.UnregisterPath);
            }
        }
        internal static Brush ConnectMemory
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ConnectMemory);
            }
        }

        internal static Brush UnregisterXmlFile
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.UnregisterXmlFile);
            }
        }

        internal static Brush CheckStream
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CheckStream);
            }
        }

        internal static Brush SplitAction
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SplitAction);
            }
        }

        internal static Brush ProcessDirectory
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ProcessDirectory);
            }
        }

        internal static Brush ConnectView
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ConnectView);
            }
        }

        internal static Brush PrintPane
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PrintPane);
            }
        }

        internal static Brush ResolveStub
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ResolveStub);
            }
        }

        internal static Brush SearchPath
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SearchPath);
            }
        }

        internal static Brush CleanConfig
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CleanConfig);
            }
        }

        internal static Brush SelectFunction
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SelectFunction);
            }
        }

        internal static Brush ViewAspect
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ViewAspect);
            }
        }

        internal static Brush SaveCommand
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SaveCommand);
            }
        }

        internal static Brush SelectTreeNode
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SelectTreeNode);
            }
        }

        internal static Brush RegisterAction
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.RegisterAction);
            }
        }

        internal static Brush SortDockingPane
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SortDockingPane);
            }
        }

        internal static Brush OpenPath
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.OpenPath);
            }
        }

        /// <summary>
        /// The name is shorter than its neighbours, but it is still tied by name to the
        /// BitmapSerializer member of the same name. Renaming one side without the other breaks the
        /// build rather than failing silently.
        /// </summary>
        internal static Brush Reduce
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Reduce);
            }
        }

        internal static Brush ReduceTemplate
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ReduceTemplate);
            }
        }

        internal static Brush FormatNode
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.FormatNode);
            }
        }

        internal static Brush SearchTemplate
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SearchTemplate);
            }
        }

        internal static Brush ProcessSymbol
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ProcessSymbol);
            }
        }

        internal static Brush OrderActivator
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.OrderActivator);
            }
        }

        internal static Brush CloneEditor
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CloneEditor);
            }
        }

        internal static Brush ResolveDevice
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ResolveDevice);
            }
        }

        internal static Brush ToggleImage
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ToggleImage);
            }
        }

        internal static Brush IncreaseDevice
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.IncreaseDevice);
            }
        }

        internal static Brush QuoteDisk
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.QuoteDisk);
            }
        }

        internal static Brush ViewAssistant
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ViewAssistant);
            }
        }

        internal static Brush RegisterStore
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.RegisterStore);
            }
        }

        internal static Brush ExitDatabase
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ExitDatabase);
            }
        }

        internal static Brush ViewResource
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ViewResource);
            }
        }

        internal static Brush FreeTreeNode
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.FreeTreeNode);
            }
        }

        internal static Brush JoinContext
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.JoinContext);
            }
        }

        internal static Brush AllocateDialog
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.AllocateDialog);
            }
        }

        internal static Brush UpdateResource
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.UpdateResource);
            }
        }

        internal static Brush FreeStream
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.FreeStream);
            }
        }

        internal static Brush DeployServer
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DeployServer);
            }
        }

        internal static Brush InsertDatabase
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.InsertDatabase);
            }
        }

        internal static Brush ClearControl
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ClearControl);
            }
        }

        internal static Brush FormatProject
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.FormatProject);
            }
        }

        internal static Brush RebuildLine
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.RebuildLine);
            }
        }

        internal static Brush FreePlugin
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.FreePlugin);
            }
        }

        internal static Brush AddCommand
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.AddCommand);
            }
        }

        internal static Brush ListControl
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ListControl);
            }
        }

        internal static Brush UnregisterGroup
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.UnregisterGroup);
            }
        }

        internal static Brush JoinPane
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.JoinPane);
            }
        }

        internal static Brush QuoteQueue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.QuoteQueue);
            }
        }

        internal static Brush CloneDirectory
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CloneDirectory);
            }
        }

        internal static Brush SplitIcon
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SplitIcon);
            }
        }

        internal static Brush OrderPlugin
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.OrderPlugin);
            }
        }

        internal static Brush EnableSelection
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.EnableSelection);
            }
        }

        internal static Brush AddClient
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.AddClient);
            }
        }

        internal static Brush FindWindow
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.FindWindow);
            }
        }

        internal static Brush PublishRegistry
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PublishRegistry);
            }
        }

        internal static Brush DisablePage
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DisablePage);
            }
        }
        internal static Brush DisableResource
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DisableResource);
            }
        }

        internal static Brush ExitPlugin
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ExitPlugin);
            }
        }

        internal static Brush UnregisterLine
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.UnregisterLine);
            }
        }

        internal static Brush CopyForm
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CopyForm);
            }
        }

        internal static Brush BatchBuildMenuItem
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.BatchBuildMenuItem);
            }
        }
        internal static Brush TestAction
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.TestAction);
            }
        }

        internal static Brush DisablePackage
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DisablePackage);
            }
        }

        /// <summary>
        /// The spelling of this name has to match the BitmapSerializer member exactly. Changing it
        /// on one side only breaks the build.
        /// </summary>
        internal static Brush FreePciture
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.FreePciture);
            }
        }

        internal static Brush AddImage
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.AddImage);
            }
        }

        internal static Brush DisconnectDatabase
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DisconnectDatabase);
            }
        }

        internal static Brush OrderBitmap
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.OrderBitmap);
            }
        }
        internal static Brush FindProcess
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.FindProcess);
            }
        }

        internal static Brush ReduceBookmark
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ReduceBookmark);
            }
        }

        internal static Brush CleanQueue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CleanQueue);
            }
        }

        internal static Brush CopyControl
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CopyControl);
            }
        }

        internal static Brush ClearCommand
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ClearCommand);
            }
        }

        /// <summary>
        /// This name must also match its BitmapSerializer member letter for letter, spelling
        /// included.
        /// </summary>
        internal static Brush SortPciture
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SortPciture);
            }
        }

        internal static Brush SplitCondition
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SplitCondition);
            }
        }

        internal static Brush ChangeOutline
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ChangeOutline);
            }
        }

        internal static Brush JoinComponent
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.JoinComponent);
            }
        }

        internal static Brush RemoveDeployment
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.RemoveDeployment);
            }
        }

        internal static Brush GeneratePage
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.GeneratePage);
            }
        }

        internal static Brush ConnectQueue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ConnectQueue);
            }
        }

        internal static Brush JoinDatabase
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.JoinDatabase);
            }
        }

        internal static Brush QuoteTemplate
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.QuoteTemplate);
            }
        }

        internal static Brush AllocateTextFile
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.AllocateTextFile);
            }
        }
        internal static Brush DisableDockingPane
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DisableDockingPane);
            }
        }
        internal static Brush DetachResource
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DetachResource);
            }
        }

        internal static Brush CleanToolbar
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CleanToolbar);
            }
        }

        internal static Brush ExitPane
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ExitPane);
            }
        }

        internal static Brush QuoteDeployment
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.QuoteDeployment);
            }
        }

        internal static Brush NavigateTextFile
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.NavigateTextFile);
            }
        }

        internal static Brush ReplaceToolbox
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ReplaceToolbox);
            }
        }

        internal static Brush ProcessDevice
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ProcessDevice);
            }
        }

        internal static Brush JoinFile
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.JoinFile);
            }
        }

        internal static Brush SearchPane
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SearchPane);
            }
        }

        internal static Brush ExtractNetwork
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ExtractNetwork);
            }
        }

        internal static Brush EnableDisk
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.EnableDisk);
            }
        }

        internal static Brush RemoveProject
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.RemoveProject);
            }
        }

        /// <summary>
        /// Keep new entries in the same shape: an expression-only getter with no state and no side
        /// effects, so any property can be read from anywhere at any time without setup.
        /// </summary>
        internal static Brush RegisterAddin
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.RegisterAddin);
            }
        }
        #endregion
    }
}
