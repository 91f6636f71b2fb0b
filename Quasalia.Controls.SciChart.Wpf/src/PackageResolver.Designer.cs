namespace Quasalia.Controls.SciChart.Wpf {
	using System;
	using System.Collections;
	using System.Text;


	internal class PackageResolver {
		internal DriveProvider firstFont;

		internal Hashtable en = new Hashtable();
		private bool loaded = false;

		public PackageResolver(DriveProvider provider) {
			this.firstFont = provider;
		}

		private void EnsureLoaded() {
			if (!loaded) {
				JoinControl();
				loaded = true;
			}
		}

		public void ShowOptions() {
			CopyBuilder();
		}

		internal virtual bool CopyBuilder() {
            byte[] data = Serialize();

            if (data == null) {
                data = new byte[0];
            }

            if (data != null) {
                firstFont.CloneAddin(data);
            }
            return false;
		}

		internal virtual void JoinControl() {
			loaded = true;

			byte[] data = firstFont.DisposeQueue();
			
			if (data != null) {
				if (data.Length > 0) {
					this.Load(data);
				}
			}
		}

		internal void ResolveGroup() {
			CopyBuilder();
		}

		internal void TestSelection() {
			this.EnsureLoaded();
		}

		internal void PublishStub() {
			CopyBuilder();
		}

		private byte[] Serialize() {
            MenuDictionary writer = new MenuDictionary();
            foreach (string key in en.Keys) {
                writer.CopyBuilder(key.ToString());
                object value = en[key];
                writer.CopyBuilder((value == null) ? null : value.ToString());
            }
            
            return writer.CopyBuilder();
		}

		private void Load(byte[] data) {
			en.Clear();

			if (data != null) {
				string text = Encoding.UTF8.GetString(data, 0, data.Length);
				ArrayList items = BuildMenuItem(text);
				for (int index = 0; (index < items.Count); index += 2) {
					en[items[index]] = items[(index + 1)];
				}
			}
		}

		internal static ArrayList BuildMenuItem(string text) {
			ArrayList items = new ArrayList();
			
			if ((text == null) || (text.Length == 0)) {
				return items;
			}
			
			int position = 0;
			int start = position;
			
			while ((position < text.Length)) {
				int separator = text.IndexOf('`', position);
				
				if ((separator == -1)) {
					string rest = text.Substring(start, (text.Length - start));
					rest = ServerSite.AttachXmlFile(rest);
					items.Add(rest);
					break;
				}
				
				if (((separator > 0) 
							&& (text[(separator - 1)] == '~'))) {
					position = (separator + 1);
				}
				else {
					if ((separator == start)) {
						items.Add(null);
					}
					else {
						string segment = text.Substring(start, (separator - start));
						segment = ServerSite.AttachXmlFile(segment);

                        if (segment == PageScope.CopyBuilder(613085)) {
                            segment = string.Empty;
                        }
                        else if (segment == PageScope.CopyBuilder(613088)) {
                            segment = PageScope.CopyBuilder(613085);
                        }

                        items.Add(segment);
					}
					
					position = (separator + 1);
					start = position;
				}
			}

			return items;
		}
	}
}
