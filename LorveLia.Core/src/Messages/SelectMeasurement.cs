/*
 * Message carrying Yes, No and Cancel commands that the receiver can bind to or invoke.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Input;

namespace LorveLia.Core.Messages
{
	public class SelectMeasurement : MessageBase
	{
		#region Properties
		public ICommand Yes { get; set; }
		public ICommand No { get; set; }
		public ICommand Cancel { get; set; }
		#endregion
	}


}
