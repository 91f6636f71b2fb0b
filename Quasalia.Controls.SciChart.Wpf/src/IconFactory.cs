/*
 * Turns a sequence of input points into the points of a stroked outline and hands them back one at
 * a time. JoinControl collects input into sourceVertices, and BuildMenuItem prepares it once. Each
 * ShowOptions call then steps a state machine held in status. The machine asks stroker for a start
 * cap, a join at each inner vertex, an end cap and joins on the way back. It buffers each piece in
 * outputVertices and returns one buffered point per call. The other public methods forward stroke
 * settings to stroker or keep the shortening value resetMinMax.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class IconFactory : EditorLoader
    {
        /// <summary>
        /// Shortening amount passed to ControlDictionary.CopyBuilder when the input is prepared. It
        /// is set and read only through CopyPane.
        /// </summary>
        private double resetMinMax;

        private SolutionInvoker stroker;
        /// <summary>
        /// Nonzero when the input is treated as a closed path. JoinControl takes it from a command,
        /// and BuildMenuItem clears it when fewer than three points remain.
        /// </summary>
        private int closed;
        /// <summary>
        /// Holds the points of the current cap or join. Each stroker call refills it, and the
        /// points are read out in order through outputVertex.
        /// </summary>
        private FileService outputVertices;
        /// <summary>
        /// Current state of the ShowOptions machine. previousStatus is the state to resume once
        /// outputVertices has been read out.
        /// </summary>
        private SolutionInvoker.PaneInfo status;
        private SolutionInvoker.PaneInfo previousStatus;
        /// <summary>
        /// Index of the vertex whose join comes next. It counts up on the forward pass and down on
        /// the return pass.
        /// </summary>
        private int sourceVertex;
        /// <summary>
        /// Next entry of outputVertices to return. It is zeroed whenever the buffer is refilled.
        /// </summary>
        private int outputVertex;
        private ImageConverter sourceVertices;

        public IconFactory()
        {
            stroker = new SolutionInvoker();
            sourceVertices = new ImageConverter();
            outputVertices = new FileService();
            status = SolutionInvoker.PaneInfo.firstFont;
        }

        public void ResolveGroup(CommandFactory firstFont)
        {
            stroker.CopyBuilder(firstFont);
        }

        public void TestSelection(FunctionResolver firstFont)
        {
            stroker.CopyBuilder(firstFont);
        }

        public void PublishStub(GroupCollection firstFont)
        {
            stroker.CopyBuilder(firstFont);
        }

        public CommandFactory ResolveGroup()
        {
            return stroker.CopyBuilder();
        }

        public FunctionResolver TestSelection()
        {
            return stroker.bvn();
        }

        public GroupCollection PublishStub()
        {
            return stroker.bvo();
        }

        public void ResolveImage(double firstFont)
        {
            stroker.CopyBuilder(firstFont);
        }

        public void OpenComponent(double firstFont)
        {
            stroker.JoinControl(firstFont);
        }

        public void AttachXmlFile(double firstFont)
        {
            stroker.BuildMenuItem(firstFont);
        }

        public void AllocateToolbox(double firstFont)
        {
            stroker.ShowOptions(firstFont);
        }

        public void InsertDeployment(double firstFont)
        {
            stroker.ResolveGroup(firstFont);
        }

        public double ResolveImage()
        {
            return stroker.bvp();
        }

        public double OpenComponent()
        {
            return stroker.JoinControl();
        }

        public double AllocateToolbox()
        {
            return stroker.BuildMenuItem();
        }

        public double InsertDeployment()
        {
            return stroker.ShowOptions();
        }

        public void ExitReference(bool firstFont)
        {
            throw new System.Exception();
        }

        public bool ExitReference()
        {
            throw new System.Exception();
        }

        public void CopyPane(double firstFont)
        {
            resetMinMax = firstFont;
        }

        public double CopyPane()
        {
            return resetMinMax;
        }

        /// <summary>
        /// Clears the collected input and the closed flag, and sends the machine back to its start
        /// so the next read prepares from scratch.
        /// </summary>
        public void CopyBuilder()
        {
            sourceVertices.PublishStub();
            closed = 0;
            status = SolutionInvoker.PaneInfo.firstFont;
        }

        /// <summary>
        /// Records one input command. The two ControlDictionary tests route the point into
        /// sourceVertices through InsertDeployment or ShowOptions. Any other command only sets
        /// closed from ControlDictionary.boy. Resetting status first means the next ShowOptions
        /// call runs BuildMenuItem again over the new input.
        /// </summary>
        public void JoinControl(double firstFont, double currentValues, ControlDictionary.LineService currentId)
        {
            status = SolutionInvoker.PaneInfo.firstFont;
            if (ControlDictionary.ShowOptions(currentId))
            {
                sourceVertices.InsertDeployment(new ControlType(firstFont, currentValues));
            }
            else if (ControlDictionary.CopyBuilder(currentId))
            {
                sourceVertices.ShowOptions(new ControlType(firstFont, currentValues));
            }
            else
            {
                closed = (int) ControlDictionary.boy(currentId);
            }
        }

        public void BuildMenuItem(int firstFont)
        {
            // The input is finalized with the closed flag and shortened by resetMinMax only while
            // status is still at its start value. Repeated calls without new input therefore do
            // not shorten it twice.
            if (status == SolutionInvoker.PaneInfo.firstFont)
            {
                sourceVertices.InsertDeployment(closed != 0);
                ControlDictionary.CopyBuilder(sourceVertices, resetMinMax, closed);
                // Fewer than three points cannot form a closed outline, so the path falls back to
                // open. For example, two points with closed set give an open stroke with two caps.
                if (sourceVertices.ResolveGroup() < 3)
                {
                    closed = 0;
                }
            }
            status = SolutionInvoker.PaneInfo.currentValues;
            sourceVertex = 0;
            outputVertex = 0;
        }

        /// <summary>
        /// Returns the next outline point through the ref arguments, with its command as the
        /// result. command starts as LineService.currentId on every call. Only the first point
        /// after the ready state or the parentQuery state therefore carries
        /// LineService.currentValues. The loop repeats until ControlDictionary.BuildMenuItem
        /// accepts command or a point is returned.
        /// </summary>
        public ControlDictionary.LineService ShowOptions(ref double firstFont, ref double currentValues)
        {
            ControlDictionary.LineService command = ControlDictionary.LineService.currentId;
            while (!ControlDictionary.BuildMenuItem(command))
            {
                ContextStack settingsData;
                switch (status)
                {
                    // First read after new input: prepare the vertices, then fall straight into
                    // the ready check.
                    case SolutionInvoker.PaneInfo.firstFont:
                        BuildMenuItem(0);
                        goto case SolutionInvoker.PaneInfo.currentValues;
                    case SolutionInvoker.PaneInfo.currentValues:
                        // An open path needs two vertices and a closed one needs three. With
                        // fewer, command becomes LineService.firstFont and no outline is produced.
                        if (sourceVertices.ResolveGroup() < 2 + (closed != 0 ? 1 : 0))
                        {
                            command = ControlDictionary.LineService.firstFont;
                            break;
                        }
                        // A closed path skips the start cap and goes directly to joins. The next
                        // point is marked with LineService.currentValues.
                        status = closed != 0 ? SolutionInvoker.PaneInfo.lineList : SolutionInvoker.PaneInfo.currentId;
                        command = ControlDictionary.LineService.currentValues;
                        sourceVertex = 0;
                        outputVertex = 0;
                        break;
                    case SolutionInvoker.PaneInfo.currentId:
                        // Start cap at vertex 0, aimed along the first segment using vertex 0's
                        // stored length. The joins then begin at vertex 1.
                        stroker.CopyBuilder(outputVertices, sourceVertices[0], sourceVertices[1], sourceVertices[0].currentId);
                        sourceVertex = 1;
                        previousStatus = SolutionInvoker.PaneInfo.lineList;
                        status = SolutionInvoker.PaneInfo.logCount;
                        outputVertex = 0;
                        break;
                    case SolutionInvoker.PaneInfo.containerInstance:
                        // End cap at the last vertex, aimed back toward the one before it, using
                        // that earlier vertex's stored length. Afterwards the return pass begins.
                        stroker.CopyBuilder(outputVertices, sourceVertices[sourceVertices.ResolveGroup() - 1], sourceVertices[sourceVertices.ResolveGroup() - 2], sourceVertices[sourceVertices.ResolveGroup() - 2].currentId);
                        previousStatus = SolutionInvoker.PaneInfo.lastNames;
                        status = SolutionInvoker.PaneInfo.logCount;
                        outputVertex = 0;
                        break;
                    case SolutionInvoker.PaneInfo.lineList:
                        // An open path stops the forward pass one short of the last vertex, which
                        // gets a cap instead. A closed path joins at every vertex. For example, an
                        // open path of three vertices gets a start cap at 0, a join at 1 and an
                        // end cap at 2, then the return pass joins at 1 again and stops.
                        if (closed == 0 && sourceVertex >= sourceVertices.ResolveGroup() - 1)
                        {
                            status = SolutionInvoker.PaneInfo.containerInstance;
                            break;
                        }
                        if (closed != 0 && sourceVertex >= sourceVertices.ResolveGroup())
                        {
                            // Closed path: return the end-of-contour flags first, then start the
                            // return contour through parentQuery.
                            previousStatus = SolutionInvoker.PaneInfo.parentQuery;
                            status = SolutionInvoker.PaneInfo.sessionToken;
                            break;
                        }
                        // The join sits at ExitReference(sourceVertex). InsertDeployment and
                        // CopyPane give its neighbours in forward order, and the two lengths come
                        // from the first neighbour and the vertex itself.
                        stroker.CopyBuilder(outputVertices, sourceVertices.InsertDeployment(sourceVertex), sourceVertices.ExitReference(sourceVertex), sourceVertices.CopyPane(sourceVertex), sourceVertices.InsertDeployment(sourceVertex).currentId, sourceVertices.ExitReference(sourceVertex).currentId);
                        sourceVertex++;
                        previousStatus = status;
                        status = SolutionInvoker.PaneInfo.logCount;
                        outputVertex = 0;
                        break;
                    case SolutionInvoker.PaneInfo.parentQuery:
                        // Start of the return contour for a closed path, so its first point is
                        // marked with LineService.currentValues.
                        status = SolutionInvoker.PaneInfo.lastNames;
                        command = ControlDictionary.LineService.currentValues;
                        goto case SolutionInvoker.PaneInfo.lastNames;
                    case SolutionInvoker.PaneInfo.lastNames:
                        // The return pass walks downward. It stops at 0 for a closed path and at 1
                        // for an open one, because vertex 0 of an open path already has the start
                        // cap.
                        if (sourceVertex <= (closed != 0 ? 0 : 1))
                        {
                            status = SolutionInvoker.PaneInfo.colorEnabled;
                            previousStatus = SolutionInvoker.PaneInfo.nextNode;
                            break;
                        }
                        sourceVertex--;
                        // The same join with the neighbours swapped, so the offsets land on the
                        // opposite side of the line.
                        stroker.CopyBuilder(outputVertices, sourceVertices.CopyPane(sourceVertex), sourceVertices.ExitReference(sourceVertex), sourceVertices.InsertDeployment(sourceVertex), sourceVertices.ExitReference(sourceVertex).currentId, sourceVertices.InsertDeployment(sourceVertex).currentId);
                        previousStatus = status;
                        status = SolutionInvoker.PaneInfo.logCount;
                        outputVertex = 0;
                        break;
                    case SolutionInvoker.PaneInfo.logCount:
                        // When the buffer is used up, the state saved in previousStatus resumes
                        // and the loop continues.
                        if (outputVertex >= outputVertices.ResolveGroup())
                        {
                            status = previousStatus;
                            break;
                        }
                        settingsData = outputVertices[outputVertex++];
                        firstFont = settingsData.firstFont;
                        currentValues = settingsData.currentValues;
                        return command;
                    case SolutionInvoker.PaneInfo.sessionToken:
                        status = previousStatus;
                        // An end-of-contour signal with no new coordinates: the ref arguments keep
                        // whatever they held.
                        return ControlDictionary.LineService.parentQuery | ControlDictionary.LineService.sessionToken | ControlDictionary.LineService.nextNode;
                    case SolutionInvoker.PaneInfo.colorEnabled:
                        status = previousStatus;
                        return ControlDictionary.LineService.parentQuery | ControlDictionary.LineService.colorEnabled | ControlDictionary.LineService.nextNode;
                    case SolutionInvoker.PaneInfo.nextNode:
                        // Finished: command becomes LineService.firstFont, the same value the
                        // ready state uses when there are too few vertices.
                        command = ControlDictionary.LineService.firstFont;
                        break;
                }
            }
            return command;
        }
    }
}
