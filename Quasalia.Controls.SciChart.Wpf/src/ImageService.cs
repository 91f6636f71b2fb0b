/*
 * List contract over one type, adding two parameterless getters, methods taking a sequence alone
 * or after an int, a two-int method and an array property.
 */
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface ImageService<uriInstance> : IEnumerable<uriInstance>, System.Collections.IEnumerable, IList<uriInstance>, ICollection<uriInstance>
	{
		uriInstance ViewReference();
		uriInstance SelectClient();
		void SearchOptions(IEnumerable<uriInstance> p0);
		void HideDialog(int p0, IEnumerable<uriInstance> windowCache);
		void DeployToolbar(int p0, int windowCache);
		uriInstance[] HideStore
		{
			get;
		}
	}
}
