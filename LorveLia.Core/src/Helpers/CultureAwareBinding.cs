namespace LorveLia.Core.Helpers
{
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	public class CultureAwareBinding : Binding
	{
		/// <summary>
		/// WPF bindings otherwise convert with the element's language, not the thread culture. This
		/// takes the culture current when the binding is created.
		/// </summary>
		public CultureAwareBinding()
		{
			// Make sure the converter is culture-aware
			this.ConverterCulture = CultureInfo.CurrentCulture;
		}
	}
}
