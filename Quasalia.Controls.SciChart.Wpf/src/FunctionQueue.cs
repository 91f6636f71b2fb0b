/*
 * Extends ToolbarInfo with int-driven operations over ResourceResolver values and float arrays.
 * Several pairs of methods have identical parameter lists under different names, so only the name
 * selects between them and the compiler cannot catch a swap.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface FunctionQueue : ToolbarInfo
	{
		int SplitAddin();
		int PublishReference();
		/// <summary>
		/// PublishPciture and DisposeMethod form a getter-and-setter-shaped pair over
		/// ViewEventArgs.
		/// </summary>
		ViewEventArgs PublishPciture();
		void DisposeMethod(ViewEventArgs uriInstance);
		int AllocateAspect();
		float[] CleanConnection();
		ResourceResolver LoadDisk(int uriInstance, int windowCache);
		void ResolveControl(int uriInstance, int windowCache, float[] lastKeywords, int categoryDisposed);
		/// <summary>
		/// One overload takes only another FunctionQueue; the other adds a ConditionFactory and two
		/// ints.
		/// </summary>
		void EditDockingPane(FunctionQueue uriInstance);
		void EditDockingPane(FunctionQueue uriInstance, ConditionFactory windowCache, int lastKeywords, int categoryDisposed);
		void UncheckTemplate(int uriInstance, int windowCache, ResourceResolver lastKeywords);
		void RegisterMenu(int uriInstance, int windowCache, ResourceResolver lastKeywords, byte categoryDisposed);
		/// <summary>
		/// OpenDirectory and DisconnectBuilder, and each following pair down to ReduceControl and
		/// ChangeStream, take identical parameter lists.
		/// </summary>
		void OpenDirectory(int uriInstance, int windowCache, int lastKeywords, ResourceResolver categoryDisposed);
		void DisconnectBuilder(int uriInstance, int windowCache, int lastKeywords, ResourceResolver categoryDisposed);
		void EditTreeNode(int uriInstance, int windowCache, int lastKeywords, ResourceResolver categoryDisposed, byte fontSet);
		void EditMethod(int uriInstance, int windowCache, int lastKeywords, ResourceResolver categoryDisposed, byte fontSet);
		void ResolveDialog(int uriInstance, int windowCache, int lastKeywords, ResourceResolver[] categoryDisposed, int fontSet);
		void IncreaseFile(int uriInstance, int windowCache, int lastKeywords, ResourceResolver[] categoryDisposed, int fontSet);
		void DeployMemory(int uriInstance, int windowCache, int lastKeywords, ResourceResolver categoryDisposed, byte[] fontSet, int addressHandle);
		void ReplacePath(int uriInstance, int windowCache, int lastKeywords, ResourceResolver categoryDisposed, byte[] fontSet, int addressHandle);
		/// <summary>
		/// The longest overloads take eight arguments, ending in a byte array, an int and a bool.
		/// </summary>
		void ReduceControl(int uriInstance, int windowCache, int lastKeywords, ResourceResolver[] categoryDisposed, int fontSet, byte[] addressHandle, int filterCache, bool timerPosition);
		void ChangeStream(int uriInstance, int windowCache, int lastKeywords, ResourceResolver[] categoryDisposed, int fontSet, byte[] addressHandle, int filterCache, bool timerPosition);
	}
}
