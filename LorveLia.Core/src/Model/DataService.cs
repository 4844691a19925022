using System;

namespace LorveLia.Core.Model
{
	/// <summary>
	/// You can use the DataItem class to encapsulate the data that is coming from 
	/// your service.
	/// </summary>
	public class DataItem
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the DataItem class.
		/// </summary>
		public DataItem(string title)
		{
			this.Title = title;
		}
		#endregion
		#region Properties
		public string Title { get; private set; }
		#endregion
	}


	public class DataService : IDataService
	{
		#region IDataService
		/// <summary>
		/// The callback runs synchronously with a fixed item and never receives an exception.
		/// </summary>
		public void GetData(Action<DataItem, Exception> callback)
		{
			var item = new DataItem("Welcome to MVVM Light");
			callback(item, null);
		}
		#endregion
	}
}
