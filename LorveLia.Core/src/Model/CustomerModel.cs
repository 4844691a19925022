/*
 * Wraps a customer record and exposes its name, street, city and id with change notification, plus
 * a cursor over a copied list of its fireplaces. The copying constructor builds the list and moves
 * the cursor onto the first fireplace. CurrentFireplace and the MRU_* properties read whichever
 * fireplace the cursor is on. They fall back to the customer's own address when that fireplace has
 * none. MoveNextFireplace advances the cursor and ResetFireplace rewinds it, so after a reset
 * MoveNextFireplace has to run before the current fireplace is read again.
 */
using LorveLia.Core.Interface;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace LorveLia.Core.Model
{
	public sealed class CustomerModel : CustomerType, ICustomerModel, IEnumerable<FireplaceType>, INotifyPropertyChanged
	{
		#region FireplaceEnumerator
		public event PropertyChangedEventHandler PropertyChanged;
		private void RaisePropertyChanged(string property)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
		}
		/// <summary>
		/// Copy of the record's fireplaces; enumerating the model and FireplaceMruId both walk this
		/// list in order.
		/// </summary>
		private List<FireplaceType> _fireplaces;
		/// <summary>
		/// Cursor shared by CurrentFireplace and the MRU_* properties; only the copying constructor
		/// creates it.
		/// </summary>
		private IEnumerator<FireplaceType> _fpEnum;

		IEnumerator<FireplaceType> IEnumerable<FireplaceType>.GetEnumerator()
		{
			return _fireplaces.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _fireplaces.GetEnumerator();
		}
		public List<string> FireplaceMruId
		{
			get
			{
				List<string> ids = new List<string>();
				// One label per fireplace in list order, built independently of the cursor.
				foreach(FireplaceType fp in _fireplaces)
				{
					AddressType addr;
					if (fp.Address != null)
					{
						addr = fp.Address;
					} else
					{
						addr = Address;
					}
					// A fireplace without its own address uses the customer's, and one without a
					// name the customer's name. Example: "K1@2", name, street, "12345 City" on
					// separate lines.
					ids.Add(CustomerId + "@" + fp.FireplaceNumber + System.Environment.NewLine + (addr.Name ?? Name) + System.Environment.NewLine + addr.Street + System.Environment.NewLine + addr.Postcode + " " + addr.City);
				}
				return ids;
			}
		}

		# endregion

		#region Properties

		// Cust.Id
		public string Id
		{
			get { return CustomerId; }
			set {
				// Notification fires only on an actual change, so assigning the same id raises
				// nothing.
				if (CustomerId != value)
				{
					CustomerId = value;
					RaisePropertyChanged("Id");
				}
			}
		}

		//Cust.Name
		public string Name
		{
			// Name, Street and City read and write the base record's Address, which has to be
			// non-null.
			get { return Address.Name; }
			set
			{
				if(Address.Name != value)
				{
					Address.Name = value;
					RaisePropertyChanged("Name");
				}
			}
		}

		//Cust.Street
		public string Street
		{
			get { return Address.Street; }
			set {
				if (Address.Street != value)
				{
					Address.Street = value;
					RaisePropertyChanged("Street");
				}
			}
		// Cust.City
		}
		public string City
		{
			get { return Address.City; }
			set {
				if (Address.City != value)
				{
					Address.City = value;
					RaisePropertyChanged("City");
				}
			}
		}

		#endregion
		//Cust.Firepl.Id
		private AddressType _getAddress
		{
			// The whole address is swapped, not field by field: a fireplace address with a null
			// Street yields a null street here.
			get { return _fpEnum.Current.Address ?? Address; }
		}
		public string MRU_ANLAGE_ID
		{
			// KUNDENNUMMER@ANLAGENNUMMER
			get { return (CustomerId + "@" + _fpEnum.Current.FireplaceNumber).Trim(); }
		}

		//Cust.Firepl.Adr.Name
		public string MRU_ANLAGE_NAME
		{

			// Name alone gets a second fallback to the customer's name when the chosen address has
			// none.
			get { return _getAddress.Name ?? Name; }
		}

		//Cust.Firepl.Adr.Street
		public string MRU_ANLAGE_STREET
		{
			get {  return _getAddress.Street; }
		}

		//Cust.Firepl.Adr.City
		public string MRU_ANLAGE_CITY
		{
			get
			{
				// Postcode and city are joined by a space, e.g. "12345" and "City" give "12345
				// City".
				return _getAddress.Postcode + " " + _getAddress.City;
			}
		}

		public FireplaceType CurrentFireplace
		{
			get { return _fpEnum.Current; }
		}

		#region Constructor / Destructor
		public CustomerModel() : base()
		{
			_fireplaces = new List<FireplaceType>();
		}

		public CustomerModel(CustomerType customer) : base(customer)
		{
			// Copies the fireplace array into a new list, so the model's order and contents are
			// fixed at construction.
			_fireplaces = new List<FireplaceType>(customer.Fireplace);
			_fpEnum = _fireplaces.GetEnumerator();
			// Puts the cursor on the first fireplace so CurrentFireplace is readable straight
			// after construction.
			MoveNextFireplace();
		}
		#endregion

		#region Fireplace Interface
		public void MoveNextFireplace()
		{
			_fpEnum.MoveNext();
		}

		public void ResetFireplace()
		{
			_fpEnum.Reset();
		}
		#endregion
	}
}
