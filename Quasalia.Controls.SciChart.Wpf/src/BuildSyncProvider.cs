/*
 * Turns a recorded polyline into stroke outline points, one per read. StreamTree gives its base a
 * new ServerLoader and forwards every setting to the object returned by base.PublishPciture().
 * ServerLoader collects vertices through SelectClient and prepares them once in SearchOptions.
 * HideDialog then walks a state machine that asks the shared MethodLoader for the points at each
 * vertex and hands them out one at a time from outVertices. Adding a vertex resets the state, so
 * the next read prepares the path again.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Holds no state and only passes calls through. Several members reach a differently named
    /// member of the inner object: PublishPciture(double) calls GenerateAssembly(double), and
    /// LoadDisk(double) calls PublishPciture(double).
    /// </summary>
    internal sealed class StreamTree : FormDictionary, FunctionManager
    {
        /// <summary>
        /// On a ServerLoader, the default 1.0 passes through GenerateAssembly(double) to
        /// stroker.ViewReference(double).
        /// </summary>
        public StreamTree(FunctionManager source, double value = 1.0) : base(source, new ServerLoader()) => 
            PublishPciture(value);

        public void PublishPciture(PageHelper value) => 
            base.PublishPciture().DeployToolbar(value);

        public void PublishPciture(SolutionResolver value) => 
            base.PublishPciture().HideStore(value);

        public void PublishPciture(NodeResolver value) => 
            base.PublishPciture().EnableStream(value);

        public PageHelper PublishPciture() => 
            base.PublishPciture().DeployToolbar();

        public SolutionResolver bxa() => 
            base.PublishPciture().HideStore();

        public NodeResolver bxb() => 
            base.PublishPciture().EnableStream();

        public void PublishPciture(double value) => 
            base.PublishPciture().GenerateAssembly(value);

        public void DisposeMethod(double value) => 
            base.PublishPciture().CheckGroup(value);

        public void DisposeCondition(double value) => 
            base.PublishPciture().OpenResource(value);

        public void CleanConnection(double value) => 
            base.PublishPciture().DeployReference(value);

        public void LoadDisk(double value) => 
            base.PublishPciture().PublishPciture(value);

        public double bxc() => 
            base.PublishPciture().GenerateAssembly();

        public double DisposeMethod() => 
            base.PublishPciture().CheckGroup();

        public double DisposeCondition() => 
            base.PublishPciture().DeployReference();

        public double CleanConnection() => 
            base.PublishPciture().PublishPciture();

        public void ResolveControl(double value) => 
            base.PublishPciture().DisposeCondition(value);

        public double LoadDisk() => 
            base.PublishPciture().DisposeCondition();
    }
    /// <summary>
    /// sourceVertices holds the input and outVertices the points built for the current step. status
    /// and previousStatus record where HideDialog resumes, so one instance strokes one path at a
    /// time.
    /// </summary>
    internal class ServerLoader : FormSerializer
    {
        private MethodLoader stroker = new MethodLoader();
        private TextFileFactory sourceVertices = new TextFileFactory();
        private BitmapStack outVertices = new BitmapStack();
        /// <summary>
        /// Passed with the vertices to ReferenceOptions.ViewReference when the path is prepared.
        /// </summary>
        private double shorten;
        /// <summary>
        /// Nonzero for a closed path. It is taken from the last non-vertex command and reset to 0
        /// when preparation leaves fewer than three vertices.
        /// </summary>
        private int closed;
        private MethodLoader.LineResolver status = MethodLoader.LineResolver.uriInstance;
        /// <summary>
        /// State to resume once outVertices is drained or an end command has been returned.
        /// </summary>
        private MethodLoader.LineResolver previousStatus;
        /// <summary>
        /// Cursor into sourceVertices: it counts up on the forward side and down on the return
        /// side.
        /// </summary>
        private int sourceVertex;
        private int outVertex;

        /// <summary>
        /// Stroke settings are not stored here; each member forwards to the stroker, and only
        /// shorten is kept locally.
        /// </summary>
        public void DeployToolbar(PageHelper value) => 
            this.stroker.ViewReference(value);

        public void HideStore(SolutionResolver value) => 
            this.stroker.ViewReference(value);

        public void EnableStream(NodeResolver value) => 
            this.stroker.ViewReference(value);

        public PageHelper DeployToolbar() => 
            stroker.ViewReference();

        public SolutionResolver HideStore() => 
            stroker.bxd();

        public NodeResolver EnableStream() => 
            stroker.bxe();

        public void GenerateAssembly(double value) => 
            this.stroker.ViewReference(value);

        public void CheckGroup(double value) => 
            this.stroker.SelectClient(value);

        public void OpenResource(double value) => 
            this.stroker.SearchOptions(value);

        public void DeployReference(double value) => 
            this.stroker.HideDialog(value);

        public void PublishPciture(double value) => 
            this.stroker.DeployToolbar(value);

        public double GenerateAssembly() => 
            stroker.bxf();

        public double CheckGroup() => 
            stroker.SelectClient();

        public double DeployReference() => 
            stroker.SearchOptions();

        public double PublishPciture() => 
            stroker.HideDialog();

        public void DisposeMethod(bool value) => 
            throw new Exception();

        public bool DisposeMethod() => 
            throw new Exception();

        public void DisposeCondition(double value) => 
            this.shorten = value;

        public double DisposeCondition() => 
            this.shorten;

        /// <summary>
        /// Starts a new path: clears the vertices and the closed flag, and forces the next read to
        /// prepare again.
        /// </summary>
        public void ViewReference()
        {
            this.sourceVertices.EnableStream();
            this.closed = 0;
            this.status = MethodLoader.LineResolver.uriInstance;
        }

        public void SelectClient(double x, double y, ReferenceOptions.ControlTable command)
        {
            // Any new command invalidates an outline in progress, so the next HideDialog call runs
            // SearchOptions before it emits anything.
            this.status = MethodLoader.LineResolver.uriInstance;

            if (ReferenceOptions.HideDialog(command))
            {
                this.sourceVertices.PublishPciture(new DriveInvoker(x, y));
                return;
            }

            if (ReferenceOptions.ViewReference(command))
            {
                this.sourceVertices.HideDialog(new DriveInvoker(x, y));
                return;
            }

            // A command that matches neither vertex test only updates closed.
            this.closed = (int) ReferenceOptions.bqo(command);
        }

        /// <summary>
        /// Prepares only when status shows the vertices changed, then rewinds both cursors. A
        /// second call in a row therefore does not prepare twice.
        /// </summary>
        public void SearchOptions(int pathId)
        {
            if (this.status == MethodLoader.LineResolver.uriInstance)
            {
                this.sourceVertices.PublishPciture(this.closed != 0);
                ReferenceOptions.ViewReference(this.sourceVertices, this.shorten, this.closed);
                // A closed outline needs three vertices. With only two, the path is stroked as
                // open.
                if (this.sourceVertices.DeployToolbar() < 3)
                {
                    this.closed = 0;
                }
            }

            this.status = MethodLoader.LineResolver.windowCache;
            this.sourceVertex = 0;
            this.outVertex = 0;
        }

        /// <summary>
        /// Returns the command for the next point and writes its coordinates to x and y. For
        /// example, an open path of three vertices gives: the start built from vertices 0 and 1, a
        /// join at 1, the end built from vertices 2 and 1, a reverse join at 1, the end command,
        /// then uriInstance.
        /// </summary>
        public ReferenceOptions.ControlTable HideDialog(ref double x, ref double y)
        {
            // Each point returned carries this value unless a case replaced it first, as
            // windowCache and addressHandle do for the first point of each side.
            var next = ReferenceOptions.ControlTable.lastKeywords;
            while (!ReferenceOptions.SearchOptions(next))
            {
                switch (this.status)
                {
                    case MethodLoader.LineResolver.uriInstance:
                        this.SearchOptions(0);
                        goto case MethodLoader.LineResolver.windowCache;
                    case MethodLoader.LineResolver.windowCache:
                        // An open path needs two vertices and a closed one needs three. With
                        // fewer, x and y are left unwritten and uriInstance is returned.
                        if (this.sourceVertices.DeployToolbar() < 2 + (this.closed != 0 ? 1 : 0))
                        {
                            next = ReferenceOptions.ControlTable.uriInstance;
                            continue;
                        }
                        // A closed path skips the start and end cases and goes straight to joins.
                        this.status = this.closed != 0 ? MethodLoader.LineResolver.fontSet : MethodLoader.LineResolver.lastKeywords;
                        next = ReferenceOptions.ControlTable.windowCache;
                        this.sourceVertex = 0;
                        this.outVertex = 0;
                        continue;
                    case MethodLoader.LineResolver.lastKeywords:
                        this.stroker.ViewReference(this.outVertices, this.sourceVertices[0], this.sourceVertices[1], this.sourceVertices[0].lastKeywords);
                        this.sourceVertex = 1;
                        this.previousStatus = MethodLoader.LineResolver.fontSet;
                        this.status = MethodLoader.LineResolver.timerPosition;
                        this.outVertex = 0;
                        continue;
                    case MethodLoader.LineResolver.categoryDisposed:
                        this.stroker.ViewReference(this.outVertices, this.sourceVertices[this.sourceVertices.DeployToolbar() - 1], this.sourceVertices[this.sourceVertices.DeployToolbar() - 2], this.sourceVertices[this.sourceVertices.DeployToolbar() - 2].lastKeywords);
                        this.previousStatus = MethodLoader.LineResolver.filterCache;
                        this.status = MethodLoader.LineResolver.timerPosition;
                        this.outVertex = 0;
                        continue;
                    case MethodLoader.LineResolver.fontSet:
                        // A closed path joins vertices 0 to Count-1. An open path joins only 1 to
                        // Count-2, because the start and end cases cover its ends.
                        if (this.closed != 0)
                        {
                            if (this.sourceVertex >= this.sourceVertices.DeployToolbar())
                            {
                                this.previousStatus = MethodLoader.LineResolver.addressHandle;
                                this.status = MethodLoader.LineResolver.childPath;
                                continue;
                            }
                        }
                        else if (this.sourceVertex >= this.sourceVertices.DeployToolbar() - 1)
                        {
                            this.status = MethodLoader.LineResolver.categoryDisposed;
                            continue;
                        }
                        this.stroker.ViewReference(this.outVertices, this.sourceVertices.PublishPciture(this.sourceVertex), this.sourceVertices.DisposeMethod(this.sourceVertex), this.sourceVertices.DisposeCondition(this.sourceVertex), this.sourceVertices.PublishPciture(this.sourceVertex).lastKeywords, this.sourceVertices.DisposeMethod(this.sourceVertex).lastKeywords);
                        this.sourceVertex++;
                        this.previousStatus = this.status;
                        this.status = MethodLoader.LineResolver.timerPosition;
                        this.outVertex = 0;
                        continue;
                    case MethodLoader.LineResolver.timerPosition:
                        // Hands out buffered points one per call, then resumes the state that
                        // filled the buffer.
                        if (this.outVertex < this.outVertices.DeployToolbar())
                        {
                            ConfigTable pair = this.outVertices[this.outVertex++];
                            x = pair.uriInstance;
                            y = pair.windowCache;
                            return next;
                        }
                        this.status = this.previousStatus;
                        continue;
                    case MethodLoader.LineResolver.childPath:
                        this.status = this.previousStatus;
                        // Ends the first side of a closed outline. Status becomes addressHandle,
                        // so the next call starts the return side.
                        return ReferenceOptions.ControlTable.addressHandle | ReferenceOptions.ControlTable.childPath | ReferenceOptions.ControlTable.variableCollection;
                    case MethodLoader.LineResolver.keywordsMap:
                        this.status = this.previousStatus;
                        return ReferenceOptions.ControlTable.addressHandle | ReferenceOptions.ControlTable.keywordsMap | ReferenceOptions.ControlTable.variableCollection;
                    case MethodLoader.LineResolver.addressHandle:
                        this.status = MethodLoader.LineResolver.filterCache;
                        next = ReferenceOptions.ControlTable.windowCache;
                        goto case MethodLoader.LineResolver.filterCache;
                    case MethodLoader.LineResolver.filterCache:
                        // The return side stops at vertex 0 for a closed path and at vertex 1 for
                        // an open one. For example, a closed path of three vertices gets joins at
                        // 2, 1 and 0.
                        if (this.sourceVertex <= (this.closed != 0 ? 0 : 1))
                        {
                            this.status = MethodLoader.LineResolver.keywordsMap;
                            this.previousStatus = MethodLoader.LineResolver.variableCollection;
                            continue;
                        }
                        this.sourceVertex--;
                        // Builds the same join as the forward side, but with the neighbour
                        // vertices passed in reverse order.
                        this.stroker.ViewReference(this.outVertices, this.sourceVertices.DisposeCondition(this.sourceVertex), this.sourceVertices.DisposeMethod(this.sourceVertex), this.sourceVertices.PublishPciture(this.sourceVertex), this.sourceVertices.DisposeMethod(this.sourceVertex).lastKeywords, this.sourceVertices.PublishPciture(this.sourceVertex).lastKeywords);
                        this.previousStatus = this.status;
                        this.status = MethodLoader.LineResolver.timerPosition;
                        this.outVertex = 0;
                        continue;
                    case MethodLoader.LineResolver.variableCollection:
                        // break leaves only the switch; the loop condition then tests uriInstance.
                        next = ReferenceOptions.ControlTable.uriInstance;
                        break;
                }
            }

            return next;
        }
    }
}
