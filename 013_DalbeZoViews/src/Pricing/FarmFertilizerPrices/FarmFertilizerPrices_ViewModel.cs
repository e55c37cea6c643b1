/*
 * Shows a farm's fertilizer prices, blend fertilizer prices and price lists for a chosen price
 * date. SetFarm must be called first: it stores the farm, works out whether the current user is a
 * consultant on it, fills default price list descriptions and loads both price sets and the price
 * lists. The date comes from a mode (Unknown, Date, Fall, Spring or RightNow) plus PriceDate; the
 * date picker and the Fall, Spring and RightNow commands change both and reload prices. Product
 * price and price list events, once subscribed, trigger reloads, and each child row gets the
 * current TabbedView.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Pricing.FarmFertilizerPrices
{
	[CropRecordsPCL.SRDITransient]
	public class FarmFertilizerPrices_ViewModel : ViewModelBase
	{
		private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
		private IServiceProvider _serviceProvider;

		public BindingList<FarmFertilizerPrices_FertilizerPrice_ViewModel> FertilizerPrices { get; set; }
		public BindingList<FarmFertilizerPrices_FertilizerPrice_ViewModel> BlendFertilizerPrices { get; set; }
		public BindingList<FarmFertilizerPrices_PriceList_ViewModel> PriceLists { get; set; }

		private Farm_Desktop _farm1;
		private FarmContact _farmContact;

		/// <summary>
		/// Fields start at neutral values; mode Unknown makes PriceDateString pick Fall or Spring
		/// the first time it is read.
		/// </summary>
		public FarmFertilizerPrices_ViewModel(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider) : base()
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;

			FertilizerPrices = new BindingList<FarmFertilizerPrices_FertilizerPrice_ViewModel>();
			BlendFertilizerPrices = new BindingList<FarmFertilizerPrices_FertilizerPrice_ViewModel>();
			PriceLists = new BindingList<FarmFertilizerPrices_PriceList_ViewModel>();

			_farmName = "";
			_priceDateMode = "Unknown";
			_priceDate = DateTime.Now;
			_newPriceListDescription = "";
			_newPriceListFarmDescription = "";
			_newPriceListConsultantDescription = "";
			_createFarmPriceList = true;
		}
		public override Type WPFViewType()
		{
			return typeof(FarmFertilizerPrices_View);
		}

		private string _farmName;
		public string FarmName
		{
			get
			{
				return _farmName;
			}
			set
			{
				_farmName = value;
				RaisePropertyChanged("FarmName");
			}
		}
		/// <summary>
		/// One of Unknown, Date, Fall, Spring or RightNow; it picks the PriceDateString label and
		/// is set before PriceDate so the label notification raised by PriceDate's setter matches
		/// the new mode.
		/// </summary>
		private string _priceDateMode;
		private DateTime _priceDate;
		/// <summary>
		/// Setting PriceDate only notifies; it does not reload prices, so callers reload
		/// themselves.
		/// </summary>
		public DateTime PriceDate
		{
			get
			{
				return _priceDate;
			}
			set
			{
				_priceDate = value;
				RaisePropertyChanged("PriceDate");
				RaisePropertyChanged("PriceDateString");
				RaisePropertyChanged("PriceDate_Picker");
			}
		}
		/// <summary>
		/// Binding target for the date picker: a pick switches the mode to Date and reloads prices
		/// for the new date.
		/// </summary>
		public DateTime PriceDate_Picker
		{
			get
			{
				return _priceDate;
			}
			set
			{
				_priceDateMode = "Date";
				_priceDate = value;
				RaisePropertyChanged("PriceDate");
				RaisePropertyChanged("PriceDateString");
				RaisePropertyChanged("PriceDate_Picker");
				LoadFertilizerPrices();
			}
		}
		public string PriceDateString
		{
			get
			{
				// The getter resolves Unknown on first read and sets PriceDate, raising
				// notifications: with the month August or later it picks Fall and September 15 of
				// this year, otherwise Spring and May 15; e.g. month 8 gives Fall, month 7 gives
				// Spring.
				if(_priceDateMode == "Unknown")
				{
					if (DateTime.Now.Month >= 8)
					{
						_priceDateMode = "Fall";
						PriceDate = new DateTime(DateTime.Now.Year, 9, 15);
					}
					else
					{
						_priceDateMode = "Spring";
						PriceDate = new DateTime(DateTime.Now.Year, 5, 15);
					}
				}
				string res = "";
				switch (_priceDateMode)
				{
					case "Date":
						res = PriceDate.ToLongDateString();
						break;
					case "Fall":
						res = "July-Dec (" + PriceDate.ToString("MMM d") + ")";
						break;
					case "Spring":
						res = "Jan-Jun (" + PriceDate.ToString("MMM d") + ")";
						break;
					case "RightNow":
						res = "Right Now";
						break;
				}
				return res;
			}
		}

		private bool _isConsultant;
		public bool IsConsultant
		{
			get
			{
				return _isConsultant;
			}
			set
			{
				_isConsultant = value;
				RaisePropertyChanged("IsConsultant");
			}
		}
		private bool _blendFertilizerPricesVisible;
		public bool BlendFertilizerPricesVisible
		{
			get
			{
				return _blendFertilizerPricesVisible;
			}
			set
			{
				_blendFertilizerPricesVisible = value;
				RaisePropertyChanged("BlendFertilizerPricesVisible");
			}
		}
		private bool _addPriceListPopupOpen;
		public bool AddPriceListPopupOpen
		{
			get
			{
				return _addPriceListPopupOpen;
			}
			set
			{
				_addPriceListPopupOpen = value;
				RaisePropertyChanged("AddPriceListPopupOpen");
			}
		}
		private string _newPriceListDescription;
		public string NewPriceListDescription
		{
			get
			{
				return _newPriceListDescription;
			}
			set
			{
				_newPriceListDescription = value;
				RaisePropertyChanged("NewPriceListDescription");
			}
		}
		private string _newPriceListFarmDescription;
		public string NewPriceListFarmDescription
		{
			get
			{
				return _newPriceListFarmDescription;
			}
			set
			{
				_newPriceListFarmDescription = value;
				RaisePropertyChanged("NewPriceListFarmDescription");
			}
		}
		private string _newPriceListConsultantDescription;
		public string NewPriceListConsultantDescription
		{
			get
			{
				return _newPriceListConsultantDescription;
			}
			set
			{
				_newPriceListConsultantDescription = value;
				RaisePropertyChanged("NewPriceListConsultantDescription");
			}
		}
		private bool _createFarmPriceList;
		public bool CreateFarmPriceList
		{
			get
			{
				return _createFarmPriceList;
			}
			set
			{
				_createFarmPriceList = value;
				RaisePropertyChanged("CreateFarmPriceList");
			}
		}
		private bool _createConsultantPriceList;
		public bool CreateConsultantPriceList
		{
			get
			{
				return _createConsultantPriceList;
			}
			set
			{
				_createConsultantPriceList = value;
				RaisePropertyChanged("CreateConsultantPriceList");
			}
		}

		public void SetFarm(CropRecordsApp app, Farm_Desktop farm1)
		{
			App = app;
			_farm1 = farm1;
			FarmName = farm1.FarmName;
			HeaderText = "Fertilizer Prices";
			// The farm contact for the signed-in user's contact supplies IsConsultant and, for
			// company price lists, the owning company.
			_farmContact = Farm_Manager.GetFarmContact(farm1, _clientDeviceUser.Contact);
			IsConsultant = _farmContact.IsConsultant;
			Company c = _clientDeviceUser.Contact.Company;
			NewPriceListFarmDescription = farm1.FarmName + " - Farm Price List";
			NewPriceListConsultantDescription = c.CompanyName + " - Consultant Price List";
			LoadFertilizerPrices();
			LoadPriceLists();
		}

		private void LoadFertilizerPrices()
		{
			ViewModelBase_Manager.ClearBindingList(FertilizerPrices);
			// Rebuilds the whole fertilizer list from the farm's database, then the blend list, so
			// both use the same _priceDate.
			foreach (Fertilizer fertilizer in Common.Fertilizers(_farm1.DBInfo))
			{
				AddFertilizer(fertilizer);
			}
			LoadBlendFertilizerPrices();
		}
		private void LoadBlendFertilizerPrices()
		{
			ViewModelBase_Manager.ClearBindingList(BlendFertilizerPrices);
			// Hidden first so that a farm with no blend fertilizers leaves the section hidden
			// after a reload.
			BlendFertilizerPricesVisible = false;
			List<BlendFertilizer> allBlendFertilizers = new List<BlendFertilizer>();
			foreach (Blend blend in Farm_Manager.Blends(_farm1))
			{
				// Collects blend fertilizers from every blend of the farm before any rows are
				// added.
				allBlendFertilizers.AddRange(Blend_Manager.GetBlendFertilizers(blend));
			}
			foreach (BlendFertilizer blendFertilizer in allBlendFertilizers)
			{
				AddBlendFertilizer(blendFertilizer);
			}
			if(allBlendFertilizers.Count > 0)
			{
				BlendFertilizerPricesVisible = true;
			}
		}
		private void AddFertilizer(Fertilizer fertilizer)
		{
			// The lookup depends on the farm ID and the current _priceDate, so a date change takes
			// effect only after a reload.
			ProductPrice price = Fertilizer_Manager.GetBestCurrentPriceForFarmAndDate(fertilizer, _farm1.FarmID, _priceDate);
			// GetRequiredService throws if the row view model is not registered with the
			// container.
			FarmFertilizerPrices_FertilizerPrice_ViewModel vml = _serviceProvider.GetRequiredService<FarmFertilizerPrices_FertilizerPrice_ViewModel>();
			vml.SetFertilizerPrice(App, _clientDeviceUser, _farm1, fertilizer, price);
			// Rows inherit the current TabbedView; RefreshChildTabbedViews updates them if it
			// changes later.
			vml.TabbedView = TabbedView;
			FertilizerPrices.Add(vml);
		}
		private void AddBlendFertilizer(BlendFertilizer blendFertilizer)
		{
			ProductPrice price = BlendFertilizer_Manager.GetBestCurrentPriceForFarmAndDate(blendFertilizer, _farm1.FarmID, _priceDate);
			FarmFertilizerPrices_FertilizerPrice_ViewModel vml = _serviceProvider.GetRequiredService<FarmFertilizerPrices_FertilizerPrice_ViewModel>();
			vml.SetBlendFertilizerPrice(App, _clientDeviceUser, _farm1, blendFertilizer, price);
			vml.TabbedView = TabbedView;
			BlendFertilizerPrices.Add(vml);
		}
		private void LoadPriceLists()
		{
			ViewModelBase_Manager.ClearBindingList(PriceLists);
			foreach (PriceListPermission pricelistpermission in Farm_Manager.PriceListPermissions(_farm1))
			{
				AddPriceListPermission(pricelistpermission);
			}
		}
		private void AddPriceListPermission(PriceListPermission pricelistpermission)
		{
			FarmFertilizerPrices_PriceList_ViewModel vml = _serviceProvider.GetRequiredService<FarmFertilizerPrices_PriceList_ViewModel>();
			vml.SetPriceListPermission(App, _clientDeviceUser, pricelistpermission);
			vml.TabbedView = TabbedView;
			PriceLists.Add(vml);
		}

		public ICommand RightNowCommand
		{
			get
			{
				// Each date command sets the mode before PriceDate so the label notification
				// raised by PriceDate's setter already reflects the new mode, then reloads prices;
				// Fall uses September 15 and Spring May 15 of the current year. Each get returns a
				// new command object.
				return new DelegateCommand(async () =>
				{
					_priceDateMode = "RightNow";
					PriceDate = DateTime.Now;
					LoadFertilizerPrices();
				});
			}
		}
		public ICommand FallCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					_priceDateMode = "Fall";
					PriceDate = new DateTime(DateTime.Now.Year, 9, 15);
					LoadFertilizerPrices();
				});
			}
		}
		public ICommand SpringCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					_priceDateMode = "Spring";
					PriceDate = new DateTime(DateTime.Now.Year, 5, 15);
					LoadFertilizerPrices();
				});
			}
		}
		public ICommand AddPriceListCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					// Toggles, so the same command opens and closes the popup.
					AddPriceListPopupOpen = !AddPriceListPopupOpen;
				});
			}
		}
		public ICommand AddPriceListNowCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					// An empty description does nothing and leaves the popup open.
					if (_newPriceListDescription != "")
					{
						PriceList pricelist = new PriceList(_farm1.DBInfo);
						pricelist.Description = _newPriceListDescription;
						pricelist.Active = true;
						// A farm price list is tied to the farm; otherwise the list belongs to the
						// contact's company and is flagged as its default.
						if (CreateFarmPriceList)
						{
							pricelist.Farm = _farm1;
						}
						else
						{
							pricelist.Company = _farmContact.Contact.Company;
							pricelist.DefaultPriceList = true;
						}
						// Saved first, then the farm is given permission to the new list whether
						// it is farm- or company-owned.
						pricelist.Save();
						PriceList_Manager.AddFarmPermission(pricelist, _farm1);
						// Only the description is cleared; lists and prices are not reloaded here,
						// which the PriceList_Event handler does when such an event arrives.
						NewPriceListDescription = "";
						AddPriceListPopupOpen = false;
					}
				});
			}
		}
		public override void SubscribeEvents()
		{
			// The SubscribedToEvents check keeps handlers from being added twice; weak handlers
			// keep the notification source from holding this view model alive.
			if(!SubscribedToEvents)
			{
				WeakEventManager<CREventSource, ProductPrice_EventArgs>.AddHandler(App.crNotificationSource, "ProductPrice_Event", On_ProductPrice_Event);
				WeakEventManager<CREventSource, PriceList_EventArgs>.AddHandler(App.crNotificationSource, "PriceList_Event", On_PriceList_Event);
			}
			base.SubscribeEvents();
		}
		public override void UnsubscribeEvents()
		{
			if (SubscribedToEvents)
			{
				WeakEventManager<CREventSource, ProductPrice_EventArgs>.RemoveHandler(App.crNotificationSource, "ProductPrice_Event", On_ProductPrice_Event);
				WeakEventManager<CREventSource, PriceList_EventArgs>.RemoveHandler(App.crNotificationSource, "PriceList_Event", On_PriceList_Event);
			}
			base.UnsubscribeEvents();
		}
		public void On_ProductPrice_Event(object? source, ProductPrice_EventArgs args)
		{
			// Any product price event reloads both fertilizer and blend prices, without looking at
			// the event's arguments.
			LoadFertilizerPrices();
		}
		public void On_PriceList_Event(object? source, PriceList_EventArgs args)
		{
			// Price list changes can alter prices as well as the set of lists, so both are
			// rebuilt.
			LoadFertilizerPrices();
			LoadPriceLists();
		}
		public override void RefreshChildTabbedViews()
		{
			// Pushes the current TabbedView to every child row in all three lists.
			foreach (FarmFertilizerPrices_PriceList_ViewModel pricelist in PriceLists)
			{
				pricelist.TabbedView = TabbedView;
			}
			foreach (FarmFertilizerPrices_FertilizerPrice_ViewModel price in FertilizerPrices)
			{
				price.TabbedView = TabbedView;
			}
			foreach (FarmFertilizerPrices_FertilizerPrice_ViewModel price in BlendFertilizerPrices)
			{
				price.TabbedView = TabbedView;
			}
			base.RefreshChildTabbedViews();
		}
		public override void Dispose()
		{
			// Clears the fertilizer and price list rows; BlendFertilizerPrices is not cleared
			// here.
			ViewModelBase_Manager.ClearBindingList(FertilizerPrices);
			ViewModelBase_Manager.ClearBindingList(PriceLists);
			base.Dispose();
		}
	}
}
