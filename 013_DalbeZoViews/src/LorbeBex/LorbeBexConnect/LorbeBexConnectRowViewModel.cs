/*
 * Bindable data for one LorbeBex row. It holds the name and number, the last known date, location
 * and position as text, coordinates, connection status, notes, the owning company, candidate
 * companies and viewer companies. Most properties go through SetProperty for change notification.
 * Viewers is a plain list, and ViewersText is its display form. The edit flyout reads these values
 * and, after a successful save, writes the owner, notes, viewers and ViewersText back.
 */
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.ObjectModel;
using CropRecordsPCL;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
	[SRDITransient]
	public class LorbeBexConnectRowViewModel : ViewModelBase
	{
		private string _lorbeBexName;
		/// <summary>
		/// The text fields start empty, but _lorbeBexName starts null until it is set.
		/// </summary>
		private string _lastKnownDate = "";
		private string _lastKnownLocation = "";
		private string _lastKnownPosition = "";
		private string _connectionStatus = "";
		private string _viewersText = "";
		private string _notes = "";
		private double _latitude;
		private double _longitude;
		private int _lorbeBexNumber;
		private bool _editToggle;

		public string LorbeBexName
		{
			get => _lorbeBexName;
			set => SetProperty(ref _lorbeBexName, value);
		}

		public string LastKnownDate
		{
			get => _lastKnownDate;
			set => SetProperty(ref _lastKnownDate, value);
		}

		public string LastKnownLocation
		{
			get => _lastKnownLocation;
			set => SetProperty(ref _lastKnownLocation, value);
		}

		public string LastKnownPosition
		{
			get => _lastKnownPosition;
			set => SetProperty(ref _lastKnownPosition, value);
		}

		public string Notes
		{
			get => _notes;
			set => SetProperty(ref _notes, value);
		}

		public string ConnectionStatus
		{
			get => _connectionStatus;
			set => SetProperty(ref _connectionStatus, value);
		}

		public string ViewersText
		{
			get => _viewersText;
			set => SetProperty(ref _viewersText, value);
		}

		public double Latitude
		{
			get => _latitude;
			set => SetProperty(ref _latitude, value);
		}

		public double Longitude
		{
			get => _longitude;
			set => SetProperty(ref _longitude, value);
		}

		public int LorbeBexNumber
		{
			get => _lorbeBexNumber;
			set => SetProperty(ref _lorbeBexNumber, value);
		}

		public bool EditToggle
		{
			get => _editToggle;
			set => SetProperty(ref _editToggle, value);
		}

		/// <summary>
		/// Computed on each read, this is true only when LastKnownLocation holds non-whitespace
		/// text.
		/// </summary>
		public bool MapButtonVisible => !string.IsNullOrWhiteSpace(LastKnownLocation);

		/// <summary>
		/// Holds the candidate companies. The edit flyout copies them into its own list for the
		/// owner choice and for the viewer items.
		/// </summary>
		private ObservableCollection<CompanySummary> _companies;
		public ObservableCollection<CompanySummary> Companies
		{
			get => _companies;
			set => SetProperty(ref _companies, value);
		}

		public CompanySummary LorbeBexOwner
		{
			get => _lorbeBexOwner;
			set => SetProperty(ref _lorbeBexOwner, value);
		}

		private CompanySummary _lorbeBexOwner;

		public override Type WPFViewType() => typeof(LorbeBexConnectRowView);

		/// <summary>
		/// This list raises no change events. The edit flyout clears and refills it in place and
		/// sets ViewersText separately.
		/// </summary>
		public List<CompanySummary> Viewers { get; set; } = new List<CompanySummary>();
	}
}
