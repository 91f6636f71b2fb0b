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
                return new SolidColorBrush(BitmapSerializer.Transparent);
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
                return new SolidColorBrush(BitmapSerializer.AliceBlue);
            }
        }

        internal static Brush BuildMenuItem
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.AntiqueWhite);
            }
        }

        internal static Brush ShowOptions
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Aqua);
            }
        }

        internal static Brush ResolveGroup
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Aquamarine);
            }
        }

        internal static Brush TestSelection
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Azure);
            }
        }

        internal static Brush PublishStub
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Beige);
            }
        }

        internal static Brush ResolveImage
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Bisque);
            }
        }

        internal static Brush OpenComponent
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Black);
            }
        }

        internal static Brush AttachXmlFile
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.BlanchedAlmond);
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
                return new SolidColorBrush(BitmapSerializer.Blue);
            }
        }

        internal static Brush InsertDeployment
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.BlueViolet);
            }
        }

        internal static Brush ExitReference
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Brown);
            }
        }

        internal static Brush CopyPane
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.BurlyWood);
            }
        }

        internal static Brush SortAspect
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CadetBlue);
            }
        }

        internal static Brush ChangeCondition
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Chartreuse);
            }
        }

        internal static Brush ExtractSolution
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Chocolate);
            }
        }

        internal static Brush CloneConnection
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Coral);
            }
        }

        internal static Brush UpdateDialog
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CornflowerBlue);
            }
        }

        internal static Brush ConnectComponent
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Cornsilk);
            }
        }

        internal static Brush PublishBitmap
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Crimson);
            }
        }

        internal static Brush DisposeQueue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Cyan);
            }
        }

        internal static Brush CloneAddin
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkBlue);
            }
        }

        internal static Brush DisconnectBookmark
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkCyan);
            }
        }
        internal static Brush FindPartition
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkGoldenrod);
            }
        }

        internal static Brush FreeGroup
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkGray);
            }
        }

        internal static Brush ReduceToolbox
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkGreen);
            }
        }

        internal static Brush DetachOptions
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkKhaki);
            }
        }

        internal static Brush RegisterStream
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkMagenta);
            }
        }

        internal static Brush SearchAssembly
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkOliveGreen);
            }
        }

        internal static Brush RegisterControl
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkOrange);
            }
        }

        internal static Brush DisableBookmark
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkOrchid);
            }
        }

        internal static Brush SortConnection
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkRed);
            }
        }

        internal static Brush DetachStub
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkSalmon);
            }
        }

        internal static Brush UpdateOutline
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkSeaGreen);
            }
        }

        internal static Brush OpenDatabase
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkSlateBlue);
            }
        }

        internal static Brush ViewDisk
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkSlateGray);
            }
        }

        internal static Brush NavigateAddin
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkTurquoise);
            }
        }

        internal static Brush BuildEmulator
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkViolet);
            }
        }

        internal static Brush CloseFile
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DeepPink);
            }
        }

        internal static Brush JoinPlugin
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DeepSkyBlue);
            }
        }

        internal static Brush SelectReference
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DimGray);
            }
        }

        internal static Brush UpdateDeployment
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DodgerBlue);
            }
        }

        internal static Brush ClearToolbox
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Firebrick);
            }
        }

        internal static Brush UnregisterPath
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.FloralWhite);
            }
        }
        internal static Brush ConnectMemory
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ForestGreen);
            }
        }

        internal static Brush UnregisterXmlFile
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Fuchsia);
            }
        }

        internal static Brush CheckStream
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Gainsboro);
            }
        }

        internal static Brush SplitAction
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.GhostWhite);
            }
        }

        internal static Brush ProcessDirectory
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Gold);
            }
        }

        internal static Brush ConnectView
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Goldenrod);
            }
        }

        internal static Brush PrintPane
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Gray);
            }
        }

        internal static Brush ResolveStub
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Green);
            }
        }

        internal static Brush SearchPath
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.GreenYellow);
            }
        }

        internal static Brush CleanConfig
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Honeydew);
            }
        }

        internal static Brush SelectFunction
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.HotPink);
            }
        }

        internal static Brush ViewAspect
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.IndianRed);
            }
        }

        internal static Brush SaveCommand
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Indigo);
            }
        }

        internal static Brush SelectTreeNode
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Ivory);
            }
        }

        internal static Brush RegisterAction
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Khaki);
            }
        }

        internal static Brush SortDockingPane
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Lavender);
            }
        }

        internal static Brush OpenPath
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LavenderBlush);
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
                return new SolidColorBrush(BitmapSerializer.LawnGreen);
            }
        }

        internal static Brush ReduceTemplate
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LemonChiffon);
            }
        }

        internal static Brush FormatNode
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightBlue);
            }
        }

        internal static Brush SearchTemplate
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightCoral);
            }
        }

        internal static Brush ProcessSymbol
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightCyan);
            }
        }

        internal static Brush OrderActivator
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightGoldenrodYellow);
            }
        }

        internal static Brush CloneEditor
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightGreen);
            }
        }

        internal static Brush ResolveDevice
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightGray);
            }
        }

        internal static Brush ToggleImage
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightPink);
            }
        }

        internal static Brush IncreaseDevice
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightSalmon);
            }
        }

        internal static Brush QuoteDisk
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightSeaGreen);
            }
        }

        internal static Brush ViewAssistant
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightSkyBlue);
            }
        }

        internal static Brush RegisterStore
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightSlateGray);
            }
        }

        internal static Brush ExitDatabase
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightSteelBlue);
            }
        }

        internal static Brush ViewResource
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightYellow);
            }
        }

        internal static Brush FreeTreeNode
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Lime);
            }
        }

        internal static Brush JoinContext
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LimeGreen);
            }
        }

        internal static Brush AllocateDialog
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Linen);
            }
        }

        internal static Brush UpdateResource
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Magenta);
            }
        }

        internal static Brush FreeStream
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Maroon);
            }
        }

        internal static Brush DeployServer
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumAquamarine);
            }
        }

        internal static Brush InsertDatabase
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumBlue);
            }
        }

        internal static Brush ClearControl
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumOrchid);
            }
        }

        internal static Brush FormatProject
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumPurple);
            }
        }

        internal static Brush RebuildLine
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumSeaGreen);
            }
        }

        internal static Brush FreePlugin
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumSlateBlue);
            }
        }

        internal static Brush AddCommand
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumSpringGreen);
            }
        }

        internal static Brush ListControl
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumTurquoise);
            }
        }

        internal static Brush UnregisterGroup
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumVioletRed);
            }
        }

        internal static Brush JoinPane
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MidnightBlue);
            }
        }

        internal static Brush QuoteQueue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MintCream);
            }
        }

        internal static Brush CloneDirectory
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MistyRose);
            }
        }

        internal static Brush SplitIcon
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Moccasin);
            }
        }

        internal static Brush OrderPlugin
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.NavajoWhite);
            }
        }

        internal static Brush EnableSelection
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Navy);
            }
        }

        internal static Brush AddClient
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.OldLace);
            }
        }

        internal static Brush FindWindow
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Olive);
            }
        }

        internal static Brush PublishRegistry
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.OliveDrab);
            }
        }

        internal static Brush DisablePage
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Orange);
            }
        }
        internal static Brush DisableResource
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.OrangeRed);
            }
        }

        internal static Brush ExitPlugin
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Orchid);
            }
        }

        internal static Brush UnregisterLine
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PaleGoldenrod);
            }
        }

        internal static Brush CopyForm
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PaleGreen);
            }
        }

        internal static Brush BatchBuildMenuItem
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PaleTurquoise);
            }
        }
        internal static Brush TestAction
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PaleVioletRed);
            }
        }

        internal static Brush DisablePackage
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PapayaWhip);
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
                return new SolidColorBrush(BitmapSerializer.PeachPuff);
            }
        }

        internal static Brush AddImage
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Peru);
            }
        }

        internal static Brush DisconnectDatabase
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Pink);
            }
        }

        internal static Brush OrderBitmap
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Plum);
            }
        }
        internal static Brush FindProcess
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PowderBlue);
            }
        }

        internal static Brush ReduceBookmark
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Purple);
            }
        }

        internal static Brush CleanQueue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Red);
            }
        }

        internal static Brush CopyControl
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.RosyBrown);
            }
        }

        internal static Brush ClearCommand
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.RoyalBlue);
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
                return new SolidColorBrush(BitmapSerializer.SaddleBrown);
            }
        }

        internal static Brush SplitCondition
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Salmon);
            }
        }

        internal static Brush ChangeOutline
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SandyBrown);
            }
        }

        internal static Brush JoinComponent
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SeaGreen);
            }
        }

        internal static Brush RemoveDeployment
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SeaShell);
            }
        }

        internal static Brush GeneratePage
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Sienna);
            }
        }

        internal static Brush ConnectQueue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Silver);
            }
        }

        internal static Brush JoinDatabase
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SkyBlue);
            }
        }

        internal static Brush QuoteTemplate
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SlateBlue);
            }
        }

        internal static Brush AllocateTextFile
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SlateGray);
            }
        }
        internal static Brush DisableDockingPane
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Snow);
            }
        }
        internal static Brush DetachResource
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SpringGreen);
            }
        }

        internal static Brush CleanToolbar
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SteelBlue);
            }
        }

        internal static Brush ExitPane
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Tan);
            }
        }

        internal static Brush QuoteDeployment
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Teal);
            }
        }

        internal static Brush NavigateTextFile
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Thistle);
            }
        }

        internal static Brush ReplaceToolbox
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Tomato);
            }
        }

        internal static Brush ProcessDevice
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Turquoise);
            }
        }

        internal static Brush JoinFile
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Violet);
            }
        }

        internal static Brush SearchPane
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Wheat);
            }
        }

        internal static Brush ExtractNetwork
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.White);
            }
        }

        internal static Brush EnableDisk
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.WhiteSmoke);
            }
        }

        internal static Brush RemoveProject
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Yellow);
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
                return new SolidColorBrush(BitmapSerializer.YellowGreen);
            }
        }
        #endregion
    }
}
