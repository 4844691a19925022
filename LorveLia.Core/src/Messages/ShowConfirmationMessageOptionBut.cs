/*
 * Supplies a shared DoNothing command, built once in the static constructor, that does nothing
 * when executed.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows.Input;

namespace LorveLia.Core.Messages
{
	public static class ShowConfirmationMessageOptionBut
	{
		static ShowConfirmationMessageOptionBut()
		{
			DoNothing = new RelayCommand(NullAction);
		}
		public static ICommand DoNothing { get; set; }
		private static void NullAction() { }
	}

}
