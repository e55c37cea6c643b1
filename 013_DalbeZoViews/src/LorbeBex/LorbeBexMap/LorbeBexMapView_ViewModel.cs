/*
 * Shows a list of LorbeBex positions as markers on a shared map control view model. The
 * constructor receives the map view model and sets the header text. SetApp stores the app and the
 * list and then redraws the map. The redraw clears existing map data, adds one fixed marker
 * labelled with the name for each entry, and zooms so all markers fit. SetApp must run before any
 * redraw, since the list is null until then.
 */
using System;
using System.Collections.Generic;
using DalbeZo.Maps;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.LorbeBex.LorbeBexMap
{
	[SRDITransient]
	public class LorbeBexMapView_ViewModel : ViewModelBase
	{
		public override Type WPFViewType()
		{
			return typeof(LorbeBexMapView);
		}

		private List<LorbeBexMap_LorbeBex> _lorbeBexes;

		public CropRecordsMapControl2_ViewModel CropRecordsMapControl2ViewModel { get; set; }

		public LorbeBexMapView_ViewModel(CropRecordsMapControl2_ViewModel cropRecordsMapControl2ViewModel)
		{
			HeaderText = "LORBEBEX Map";
			CropRecordsMapControl2ViewModel = cropRecordsMapControl2ViewModel;
		}

		public void SetApp(CropRecordsApp app, List<LorbeBexMap_LorbeBex> lorbeBexes)
		{
			App = app;
			_lorbeBexes = lorbeBexes;
			LoadMap();
		}

		private void LoadMap()
		{
			// Clearing first means that a repeated SetApp call replaces the markers instead of
			// adding to them.
			CropRecordsMapControl2ViewModel.ClearData();

			foreach (var lorbeBex in _lorbeBexes)
			{
				var marker = new CRMap_Marker(lorbeBex.Latitude, lorbeBex.Longitude, lorbeBex.LorbeBexName);
				marker.Moveable = false;
				CropRecordsMapControl2ViewModel.Markers.Add(marker);
			}

			// Zooming runs after every marker is added, so the extents cover the whole list.
			CropRecordsMapControl2ViewModel.ZoomExtents();
		}
	}

	/// <summary>
	/// Position record used to pass map input. The name defaults to empty, and the coordinates
	/// default to 0 unless they are set.
	/// </summary>
	public class LorbeBexMap_LorbeBex
	{
		public string LorbeBexName { get; set; } = "";
		public double Latitude { get; set; }
		public double Longitude { get; set; }

		public LorbeBexMap_LorbeBex()
		{
		}

		public LorbeBexMap_LorbeBex(string lorbeBexName, double latitude, double longitude)
		{
			LorbeBexName = lorbeBexName;
			Latitude = latitude;
			Longitude = longitude;
		}
	}
}
