/*
 * Prepares and writes an instrument-to-PC result file. Decode runs first. It works out the output
 * path and mode from the command line or a save dialog, reads transmission info through the
 * registered decoder, and keeps the object to write. CreateOutput then merges the selected oil/gas
 * measurements per fireplace, or CreateErrorOutput empties the customers. Both stamp the
 * transmission id and version. WritetoDisk hands the object, mode and path to the registered
 * encoder and copies its outcome into SaveSuccess.
 */
using LorveLia.Core.Interface;
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Windows;

namespace LorveLia.Core.Service
{
	public class WriteToDiskService
	{
		#region Properties
		private InstrumentToPcType _instrumentToPc;
		private string _transmissionId;
		private string _filename;
		private string _type;
		public InstrumentToPcType InstrumentToPc
		{
			get { return _instrumentToPc ?? (_instrumentToPc = new InstrumentToPcType()); }
			set { _instrumentToPc = value; }
		}
		public Boolean SaveSuccess { get; internal set; }

		#endregion

		#region Constructor
		public WriteToDiskService()
		{
			SaveSuccess = false;
		}
		#endregion

		#region Interface
		internal Boolean Decode(InstrumentToPcType instrumentToPc, Boolean showDialog = true)
		{
			string[] args = Environment.GetCommandLineArgs(); //string datatype....
			string initDir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			string id = null;

			// args[0] is the program and args[1] the mode. With four or more args, args[2] is the
			// file the decoder reads and args[3] the output; with exactly three, args[2] is the
			// output. With fewer than three, the path comes from a save dialog, and false is
			// returned if no dialog is allowed or it is cancelled.
			if (args.Length < 3) //no files given, new File
			{
				if (showDialog)
				{
					SaveFileDialog dlg = new SaveFileDialog
					{
						InitialDirectory = initDir,
						Filter = "XML (*.xml)|*.xml",
						FileName = "Result.xml"
					};

					try
					{
						if (dlg.ShowDialog().Value)
							_filename = dlg.FileName;
						else
							return false;
					}
					catch { return false; }
				}
				else
				{
					return false;
				}

				_type = "-r";
			}
			//filename given	 
			if (args.Length > 3){ _filename = args[3]; id = args[2]; _type = args[1]; }
			else if (args.Length > 2) { _filename = args[2]; _type = args[1]; }
			// The extension check ignores case, so "A.XML" is kept and "out" becomes "out.xml".
			if(!_filename.ToLower().EndsWith(".xml"))
				_filename += ".xml";

		IXmlDecoderService decoder = SimpleIoc.Default.GetInstance<IXmlDecoderService>();
		// The id is passed as the decoder's file name; with three args it stays null and the
		// decoder reads nothing.
		decoder.Decode(_type, id);

		if (decoder.TransmissionInfo!= null)
			_transmissionId = decoder.TransmissionInfo.TransmissionId;

		InstrumentToPc = instrumentToPc;

		return true;
		}
		internal void CreateOutput()
		{
			InstrumentToPc.TransmissionState = TransmissionStateType.STATE_OK;

			var customers = InstrumentToPc.Customer;

			var cAmount = customers.Count;

			// Walks by index so a customer slot can be overwritten with null in place.
			for (var cPos = 0; cPos < cAmount; ++cPos)
			{
				var deleteCustomer = false;

				foreach (var fireplace in customers[cPos].Fireplace)
				{
					var newItems = new List<object>();

					// Each selected measurement absorbs the one kept before it: the older
					// measurement's values, minus Date and Time, are appended after its own. It
					// then replaces the older one. Selecting A then B leaves B followed by A's
					// values; unselected measurements are dropped.
					foreach (OilGasMeasType oilMeas in fireplace.Items)
					{
						if (oilMeas.IsSelected)
						{
							if (newItems.Count > 0)
							{
								var newOilMeas = (OilGasMeasType)newItems.FirstOrDefault();
								var newItemsList = new List<object>(newOilMeas.Items);
								var newElementList = new List<ItemsChoiceType>(newOilMeas.ItemsElementName);
								var itemsList = new List<object>(oilMeas.Items);
								var elementList = new List<ItemsChoiceType>(oilMeas.ItemsElementName);

								// Items and ItemsElementName are parallel arrays, so each index is
								// copied from both together.
								for (var i = 0; i < newElementList.Count; ++i)
								{
									if (newElementList[i].Equals(ItemsChoiceType.Date))
										continue;
									if (newElementList[i].Equals(ItemsChoiceType.Time))
										continue;
									itemsList.Add(newItemsList[i]);
									elementList.Add(newElementList[i]);
								}

								oilMeas.Items = itemsList.ToArray();
								oilMeas.ItemsElementName = elementList.ToArray();

								newItems.Remove(newOilMeas);
							}

							newItems.Add(oilMeas);
						}
					}
					
					fireplace.Items = newItems.ToArray();

					// One fireplace left without any selected measurement marks the whole customer
					// for removal, even if its other fireplaces kept one.
					if (fireplace.Items.Count() == 0)
					{
						deleteCustomer = true;
					}

				}
				if (deleteCustomer)
				{
					customers[cPos].Fireplace = null;
					// The slot is nulled rather than removed, so the count and the indices of
					// later customers stay the same.
					customers[cPos] = null;
				}
			}
			InsertTransmissionId();
		}
		internal void CreateErrorOutput()
		{
			// Error output keeps no customers, only the state, id and version.
			InstrumentToPc.Customer = null;

			InstrumentToPc.TransmissionState = TransmissionStateType.STATE_ERROR;
			InsertTransmissionId();
		}
		private void InsertTransmissionId()
		{
			// An id already present wins; otherwise the decoder's id; otherwise the local time as
			// year_month_day_hour_minute.
			if (InstrumentToPc.TransmissionId == null)
			{
				if (_transmissionId != null)
					InstrumentToPc.TransmissionId = _transmissionId;
				else
					InstrumentToPc.TransmissionId = DateTime.Now.ToString("yyyy_MM_dd_HH_mm");
			}

			InstrumentToPc.Version = VersionType.Item200;
		}
		internal void WritetoDisk()
		{
			var encoder = SimpleIoc.Default.GetInstance<IXmlEncoderService>();
			encoder.InstrumentToPc = InstrumentToPc;
			// The mode decides which encoder property is written; mode "-r" writes the
			// InstrumentToPc set just above.
			encoder.Encode(_type, _filename);
			SaveSuccess = encoder.Success;
		}
		#endregion

	}
}
