using System.Windows.Media;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// A fixed table of colours, each exposed as a read-only static property. Every property builds
    /// its value with Color.FromArgb(alpha, red, green, blue), and each channel is a byte from 0 to
    /// 255. Color is a value type, so each read hands the caller its own copy. Changing a returned
    /// Color never alters what the next caller of the same property receives. Some entries share
    /// identical channel values, so two names here can produce equal colours.
    /// </summary>
    internal class BitmapSerializer
    {
        #region CopyBuilder

        /// <summary>
        /// This is the only entry with alpha 0, which makes it fully transparent. Its red, green
        /// and blue channels are all 255, but with zero alpha they have no visible effect when
        /// alpha blending is applied. If code picks entries from this table and expects an opaque
        /// colour, it must treat this entry as the exception. Every other entry uses alpha 255.
        /// </summary>
        internal static Color CopyBuilder
        {
            get
            {
                // The first argument is alpha. Changing it from 0 to 255 would turn this from
                // transparent into opaque white, the same value that ExtractNetwork returns.
                return Color.FromArgb(0, 255, 255, 255);
            }
        }

        /// <summary>
        /// Every entry from here on uses alpha 255, so it is fully opaque and covers whatever lies
        /// beneath it.
        /// </summary>
        internal static Color JoinControl
        {
            get
            {
                return Color.FromArgb(255, 240, 248, 255);
            }
        }

        internal static Color BuildMenuItem
        {
            get
            {
                return Color.FromArgb(255, 250, 235, 215);
            }
        }

        /// <summary>
        /// This entry returns the same ARGB value as DisposeQueue (255, 0, 255, 255). The two
        /// compare equal with ==, so code cannot tell them apart by value. If one of them is
        /// edited, the other will no longer match it.
        /// </summary>
        internal static Color ShowOptions
        {
            get
            {
                return Color.FromArgb(255, 0, 255, 255);
            }
        }

        internal static Color ResolveGroup
        {
            get
            {
                return Color.FromArgb(255, 127, 255, 212);
            }
        }

        internal static Color TestSelection
        {
            get
            {
                return Color.FromArgb(255, 240, 255, 255);
            }
        }

        internal static Color PublishStub
        {
            get
            {
                return Color.FromArgb(255, 245, 245, 220);
            }
        }

        internal static Color ResolveImage
        {
            get
            {
                return Color.FromArgb(255, 255, 228, 196);
            }
        }

        /// <summary>
        /// All three colour channels are 0 and alpha is 255. This is the darkest opaque value in
        /// the table.
        /// </summary>
        internal static Color OpenComponent
        {
            get
            {
                // Red, green and blue are all zero here. The other entries whose three channels
                // are equal (FreeGroup, PrintPane, SelectReference, CheckStream, ResolveDevice,
                // ConnectQueue, EnableDisk, ExtractNetwork) are greys of different lightness along
                // the same scale.
                return Color.FromArgb(255, 0, 0, 0);
            }
        }

        internal static Color AttachXmlFile
        {
            get
            {
                return Color.FromArgb(255, 255, 235, 205);
            }
        }

        internal static Color AllocateToolbox
        {
            get
            {
                return Color.FromArgb(255, 0, 0, 255);
            }
        }

        internal static Color InsertDeployment
        {
            get
            {
                return Color.FromArgb(255, 138, 43, 226);
            }
        }

        internal static Color ExitReference
        {
            get
            {
                return Color.FromArgb(255, 165, 42, 42);
            }
        }

        internal static Color CopyPane
        {
            get
            {
                return Color.FromArgb(255, 222, 184, 135);
            }
        }

        internal static Color SortAspect
        {
            get
            {
                return Color.FromArgb(255, 95, 158, 160);
            }
        }

        internal static Color ChangeCondition
        {
            get
            {
                return Color.FromArgb(255, 127, 255, 0);
            }
        }

        internal static Color ExtractSolution
        {
            get
            {
                return Color.FromArgb(255, 210, 105, 30);
            }
        }

        internal static Color CloneConnection
        {
            get
            {
                return Color.FromArgb(255, 255, 127, 80);
            }
        }

        internal static Color UpdateDialog
        {
            get
            {
                return Color.FromArgb(255, 100, 149, 237);
            }
        }

        internal static Color ConnectComponent
        {
            get
            {
                return Color.FromArgb(255, 255, 248, 220);
            }
        }

        internal static Color PublishBitmap
        {
            get
            {
                return Color.FromArgb(255, 220, 20, 60);
            }
        }

        /// <summary>
        /// This entry is a duplicate of ShowOptions, with the same channel values (255, 0, 255,
        /// 255). If the colour is used as a key in a dictionary or a set, both entries fall into
        /// the same slot.
        /// </summary>
        internal static Color DisposeQueue
        {
            get
            {
                return Color.FromArgb(255, 0, 255, 255);
            }
        }

        internal static Color CloneAddin
        {
            get
            {
                return Color.FromArgb(255, 0, 0, 139);
            }
        }

        internal static Color DisconnectBookmark
        {
            get
            {
                return Color.FromArgb(255, 0, 139, 139);
            }
        }

        internal static Color FindPartition
        {
            get
            {
                return Color.FromArgb(255, 184, 134, 11);
            }
        }

        /// <summary>
        /// The three channels are equal at 169, so this is a neutral grey. PrintPane uses 128 on
        /// every channel and is therefore darker than this entry.
        /// </summary>
        internal static Color FreeGroup
        {
            get
            {
                return Color.FromArgb(255, 169, 169, 169);
            }
        }

        internal static Color ReduceToolbox
        {
            get
            {
                return Color.FromArgb(255, 0, 100, 0);
            }
        }

        internal static Color DetachOptions
        {
            get
            {
                return Color.FromArgb(255, 189, 183, 107);
            }
        }

        internal static Color RegisterStream
        {
            get
            {
                return Color.FromArgb(255, 139, 0, 139);
            }
        }

        internal static Color SearchAssembly
        {
            get
            {
                return Color.FromArgb(255, 85, 107, 47);
            }
        }

        internal static Color RegisterControl
        {
            get
            {
                return Color.FromArgb(255, 255, 140, 0);
            }
        }

        internal static Color DisableBookmark
        {
            get
            {
                return Color.FromArgb(255, 153, 50, 204);
            }
        }

        internal static Color SortConnection
        {
            get
            {
                return Color.FromArgb(255, 139, 0, 0);
            }
        }

        internal static Color DetachStub
        {
            get
            {
                return Color.FromArgb(255, 233, 150, 122);
            }
        }

        internal static Color UpdateOutline
        {
            get
            {
                return Color.FromArgb(255, 143, 188, 139);
            }
        }

        internal static Color OpenDatabase
        {
            get
            {
                return Color.FromArgb(255, 72, 61, 139);
            }
        }

        internal static Color ViewDisk
        {
            get
            {
                return Color.FromArgb(255, 47, 79, 79);
            }
        }

        internal static Color NavigateAddin
        {
            get
            {
                return Color.FromArgb(255, 0, 206, 209);
            }
        }

        internal static Color BuildEmulator
        {
            get
            {
                return Color.FromArgb(255, 148, 0, 211);
            }
        }

        internal static Color CloseFile
        {
            get
            {
                return Color.FromArgb(255, 255, 20, 147);
            }
        }

        internal static Color JoinPlugin
        {
            get
            {
                return Color.FromArgb(255, 0, 191, 255);
            }
        }

        /// <summary>
        /// All channels are 105, which makes this grey darker than PrintPane (128) and FreeGroup
        /// (169).
        /// </summary>
        internal static Color SelectReference
        {
            get
            {
                return Color.FromArgb(255, 105, 105, 105);
            }
        }

        internal static Color UpdateDeployment
        {
            get
            {
                return Color.FromArgb(255, 30, 144, 255);
            }
        }

        internal static Color ClearToolbox
        {
            get
            {
                return Color.FromArgb(255, 178, 34, 34);
            }
        }

        internal static Color UnregisterPath
        {
            get
            {
                return Color.FromArgb(255, 255, 250, 240);
            }
        }

        internal static Color ConnectMemory
        {
            get
            {
                return Color.FromArgb(255, 34, 139, 34);
            }
        }

        /// <summary>
        /// This entry returns the same ARGB value as UpdateResource (255, 255, 0, 255). A
        /// comparison by value treats the two as one colour.
        /// </summary>
        internal static Color UnregisterXmlFile
        {
            get
            {
                return Color.FromArgb(255, 255, 0, 255);
            }
        }

        /// <summary>
        /// All channels are 220. Only EnableDisk (245) and ExtractNetwork (255) are lighter among
        /// the neutral greys.
        /// </summary>
        internal static Color CheckStream
        {
            get
            {
                return Color.FromArgb(255, 220, 220, 220);
            }
        }

        internal static Color SplitAction
        {
            get
            {
                return Color.FromArgb(255, 248, 248, 255);
            }
        }

        internal static Color ProcessDirectory
        {
            get
            {
                return Color.FromArgb(255, 255, 215, 0);
            }
        }

        internal static Color ConnectView
        {
            get
            {
                return Color.FromArgb(255, 218, 165, 32);
            }
        }

        /// <summary>
        /// All channels are 128, the midpoint of the 0 to 255 byte range.
        /// </summary>
        internal static Color PrintPane
        {
            get
            {
                return Color.FromArgb(255, 128, 128, 128);
            }
        }

        internal static Color ResolveStub
        {
            get
            {
                return Color.FromArgb(255, 0, 128, 0);
            }
        }

        internal static Color SearchPath
        {
            get
            {
                return Color.FromArgb(255, 173, 255, 47);
            }
        }

        internal static Color CleanConfig
        {
            get
            {
                return Color.FromArgb(255, 240, 255, 240);
            }
        }

        internal static Color SelectFunction
        {
            get
            {
                return Color.FromArgb(255, 255, 105, 180);
            }
        }

        internal static Color ViewAspect
        {
            get
            {
                return Color.FromArgb(255, 205, 92, 92);
            }
        }

        internal static Color SaveCommand
        {
            get
            {
                return Color.FromArgb(255, 75, 0, 130);
            }
        }

        internal static Color SelectTreeNode
        {
            get
            {
                return Color.FromArgb(255, 255, 255, 240);
            }
        }

        internal static Color RegisterAction
        {
            get
            {
                return Color.FromArgb(255, 240, 230, 140);
            }
        }

        internal static Color SortDockingPane
        {
            get
            {
                return Color.FromArgb(255, 230, 230, 250);
            }
        }

        internal static Color OpenPath
        {
            get
            {
                return Color.FromArgb(255, 255, 240, 245);
            }
        }

        internal static Color Reduce
        {
            get
            {
                return Color.FromArgb(255, 124, 252, 0);
            }
        }

        internal static Color ReduceTemplate
        {
            get
            {
                return Color.FromArgb(255, 255, 250, 205);
            }
        }

        internal static Color FormatNode
        {
            get
            {
                return Color.FromArgb(255, 173, 216, 230);
            }
        }

        internal static Color SearchTemplate
        {
            get
            {
                return Color.FromArgb(255, 240, 128, 128);
            }
        }

        internal static Color ProcessSymbol
        {
            get
            {
                return Color.FromArgb(255, 224, 255, 255);
            }
        }

        internal static Color OrderActivator
        {
            get
            {
                return Color.FromArgb(255, 250, 250, 210);
            }
        }

        internal static Color CloneEditor
        {
            get
            {
                return Color.FromArgb(255, 144, 238, 144);
            }
        }

        /// <summary>
        /// All channels are 211. This entry sits between FreeGroup (169) and CheckStream (220) in
        /// lightness.
        /// </summary>
        internal static Color ResolveDevice
        {
            get
            {
                return Color.FromArgb(255, 211, 211, 211);
            }
        }

        internal static Color ToggleImage
        {
            get
            {
                return Color.FromArgb(255, 255, 182, 193);
            }
        }

        internal static Color IncreaseDevice
        {
            get
            {
                return Color.FromArgb(255, 255, 160, 122);
            }
        }

        internal static Color QuoteDisk
        {
            get
            {
                return Color.FromArgb(255, 32, 178, 170);
            }
        }

        internal static Color ViewAssistant
        {
            get
            {
                return Color.FromArgb(255, 135, 206, 250);
            }
        }

        internal static Color RegisterStore
        {
            get
            {
                return Color.FromArgb(255, 119, 136, 153);
            }
        }

        internal static Color ExitDatabase
        {
            get
            {
                return Color.FromArgb(255, 176, 196, 222);
            }
        }

        internal static Color ViewResource
        {
            get
            {
                return Color.FromArgb(255, 255, 255, 224);
            }
        }

        internal static Color FreeTreeNode
        {
            get
            {
                return Color.FromArgb(255, 0, 255, 0);
            }
        }

        internal static Color JoinContext
        {
            get
            {
                return Color.FromArgb(255, 50, 205, 50);
            }
        }

        internal static Color AllocateDialog
        {
            get
            {
                return Color.FromArgb(255, 250, 240, 230);
            }
        }

        /// <summary>
        /// This is a duplicate of UnregisterXmlFile (255, 255, 0, 255). If this entry is changed,
        /// the other is not affected, because each getter builds its own value.
        /// </summary>
        internal static Color UpdateResource
        {
            get
            {
                return Color.FromArgb(255, 255, 0, 255);
            }
        }

        internal static Color FreeStream
        {
            get
            {
                return Color.FromArgb(255, 128, 0, 0);
            }
        }

        internal static Color DeployServer
        {
            get
            {
                return Color.FromArgb(255, 102, 205, 170);
            }
        }

        internal static Color InsertDatabase
        {
            get
            {
                return Color.FromArgb(255, 0, 0, 205);
            }
        }

        internal static Color ClearControl
        {
            get
            {
                return Color.FromArgb(255, 186, 85, 211);
            }
        }

        internal static Color FormatProject
        {
            get
            {
                return Color.FromArgb(255, 147, 112, 219);
            }
        }

        internal static Color RebuildLine
        {
            get
            {
                return Color.FromArgb(255, 60, 179, 113);
            }
        }

        internal static Color FreePlugin
        {
            get
            {
                return Color.FromArgb(255, 123, 104, 238);
            }
        }

        internal static Color AddCommand
        {
            get
            {
                return Color.FromArgb(255, 0, 250, 154);
            }
        }

        internal static Color ListControl
        {
            get
            {
                return Color.FromArgb(255, 72, 209, 204);
            }
        }

        internal static Color UnregisterGroup
        {
            get
            {
                return Color.FromArgb(255, 199, 21, 133);
            }
        }

        internal static Color JoinPane
        {
            get
            {
                return Color.FromArgb(255, 25, 25, 112);
            }
        }

        internal static Color QuoteQueue
        {
            get
            {
                return Color.FromArgb(255, 245, 255, 250);
            }
        }

        internal static Color CloneDirectory
        {
            get
            {
                return Color.FromArgb(255, 255, 228, 225);
            }
        }

        internal static Color SplitIcon
        {
            get
            {
                return Color.FromArgb(255, 255, 228, 181);
            }
        }

        internal static Color OrderPlugin
        {
            get
            {
                return Color.FromArgb(255, 255, 222, 173);
            }
        }

        internal static Color EnableSelection
        {
            get
            {
                return Color.FromArgb(255, 0, 0, 128);
            }
        }

        internal static Color AddClient
        {
            get
            {
                return Color.FromArgb(255, 253, 245, 230);
            }
        }

        internal static Color FindWindow
        {
            get
            {
                return Color.FromArgb(255, 128, 128, 0);
            }
        }

        internal static Color PublishRegistry
        {
            get
            {
                return Color.FromArgb(255, 107, 142, 35);
            }
        }

        internal static Color DisablePage
        {
            get
            {
                return Color.FromArgb(255, 255, 165, 0);
            }
        }

        internal static Color DisableResource
        {
            get
            {
                return Color.FromArgb(255, 255, 69, 0);
            }
        }

        internal static Color ExitPlugin
        {
            get
            {
                return Color.FromArgb(255, 218, 112, 214);
            }
        }

        internal static Color UnregisterLine
        {
            get
            {
                return Color.FromArgb(255, 238, 232, 170);
            }
        }

        internal static Color CopyForm
        {
            get
            {
                return Color.FromArgb(255, 152, 251, 152);
            }
        }

        internal static Color BatchBuildMenuItem
        {
            get
            {
                return Color.FromArgb(255, 175, 238, 238);
            }
        }

        internal static Color TestAction
        {
            get
            {
                return Color.FromArgb(255, 219, 112, 147);
            }
        }

        internal static Color DisablePackage
        {
            get
            {
                return Color.FromArgb(255, 255, 239, 213);
            }
        }

        internal static Color FreePciture
        {
            get
            {
                return Color.FromArgb(255, 255, 218, 185);
            }
        }

        internal static Color AddImage
        {
            get
            {
                return Color.FromArgb(255, 205, 133, 63);
            }
        }

        internal static Color DisconnectDatabase
        {
            get
            {
                return Color.FromArgb(255, 255, 192, 203);
            }
        }

        internal static Color OrderBitmap
        {
            get
            {
                return Color.FromArgb(255, 221, 160, 221);
            }
        }

        internal static Color FindProcess
        {
            get
            {
                return Color.FromArgb(255, 176, 224, 230);
            }
        }

        internal static Color ReduceBookmark
        {
            get
            {
                return Color.FromArgb(255, 128, 0, 128);
            }
        }

        internal static Color CleanQueue
        {
            get
            {
                return Color.FromArgb(255, 255, 0, 0);
            }
        }

        internal static Color CopyControl
        {
            get
            {
                return Color.FromArgb(255, 188, 143, 143);
            }
        }

        internal static Color ClearCommand
        {
            get
            {
                return Color.FromArgb(255, 65, 105, 225);
            }
        }

        internal static Color SortPciture
        {
            get
            {
                return Color.FromArgb(255, 139, 69, 19);
            }
        }

        internal static Color SplitCondition
        {
            get
            {
                return Color.FromArgb(255, 250, 128, 114);
            }
        }

        internal static Color ChangeOutline
        {
            get
            {
                return Color.FromArgb(255, 244, 164, 96);
            }
        }

        internal static Color JoinComponent
        {
            get
            {
                return Color.FromArgb(255, 46, 139, 87);
            }
        }

        internal static Color RemoveDeployment
        {
            get
            {
                return Color.FromArgb(255, 255, 245, 238);
            }
        }

        internal static Color GeneratePage
        {
            get
            {
                return Color.FromArgb(255, 160, 82, 45);
            }
        }

        /// <summary>
        /// All channels are 192. This entry sits between FreeGroup (169) and ResolveDevice (211).
        /// </summary>
        internal static Color ConnectQueue
        {
            get
            {
                return Color.FromArgb(255, 192, 192, 192);
            }
        }

        internal static Color JoinDatabase
        {
            get
            {
                return Color.FromArgb(255, 135, 206, 235);
            }
        }

        internal static Color QuoteTemplate
        {
            get
            {
                return Color.FromArgb(255, 106, 90, 205);
            }
        }

        internal static Color AllocateTextFile
        {
            get
            {
                return Color.FromArgb(255, 112, 128, 144);
            }
        }

        internal static Color DisableDockingPane
        {
            get
            {
                return Color.FromArgb(255, 255, 250, 250);
            }
        }

        internal static Color DetachResource
        {
            get
            {
                return Color.FromArgb(255, 0, 255, 127);
            }
        }

        internal static Color CleanToolbar
        {
            get
            {
                return Color.FromArgb(255, 70, 130, 180);
            }
        }

        internal static Color ExitPane
        {
            get
            {
                return Color.FromArgb(255, 210, 180, 140);
            }
        }

        internal static Color QuoteDeployment
        {
            get
            {
                return Color.FromArgb(255, 0, 128, 128);
            }
        }

        internal static Color NavigateTextFile
        {
            get
            {
                return Color.FromArgb(255, 216, 191, 216);
            }
        }

        internal static Color ReplaceToolbox
        {
            get
            {
                return Color.FromArgb(255, 255, 99, 71);
            }
        }

        internal static Color ProcessDevice
        {
            get
            {
                return Color.FromArgb(255, 64, 224, 208);
            }
        }

        internal static Color JoinFile
        {
            get
            {
                return Color.FromArgb(255, 238, 130, 238);
            }
        }

        internal static Color SearchPane
        {
            get
            {
                return Color.FromArgb(255, 245, 222, 179);
            }
        }

        /// <summary>
        /// Every channel, including alpha, is 255, so this is opaque white. It differs from
        /// CopyBuilder only in its alpha channel.
        /// </summary>
        internal static Color ExtractNetwork
        {
            get
            {
                return Color.FromArgb(255, 255, 255, 255);
            }
        }

        /// <summary>
        /// All channels are 245. Among the neutral greys, only ExtractNetwork at 255 is lighter.
        /// </summary>
        internal static Color EnableDisk
        {
            get
            {
                return Color.FromArgb(255, 245, 245, 245);
            }
        }

        internal static Color RemoveProject
        {
            get
            {
                return Color.FromArgb(255, 255, 255, 0);
            }
        }

        internal static Color RegisterAddin
        {
            get
            {
                return Color.FromArgb(255, 154, 205, 50);
            }
        }

        #endregion
    }
}
