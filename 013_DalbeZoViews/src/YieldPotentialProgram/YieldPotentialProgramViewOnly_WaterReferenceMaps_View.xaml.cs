/*
 * Backs the water reference maps page with four image slots: a legend and the wilting point, field
 * capacity and saturation point maps. When the view model is built, each slot is resolved through
 * the service provider of the device user's current user and appended to a list. A later
 * SetCropPlanting call loads the matching summary image and a fixed title into each slot. Before
 * the base refresh, RefreshChildTabbedViews hands the page's TabbedView to every slot so its
 * view-image command has a target. Dispose releases the four slots, then the base.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.YieldPotentialProgram;

[SRDITransient]
public class YieldPotentialProgramViewOnly_WaterReferenceMaps_ViewModel : ViewModelBase
{
	private ICropPlanting? _cropPlanting;

	private readonly ClientDeviceUser? _clientDeviceUser;

	private readonly DelegateCommand_Factory? _delegateCommandFactory;

	private readonly ICurrentUser? _currentUser;

	private readonly IServiceProvider? _serviceProvider;

	private YieldPotentialProgramViewOnlyImage _qualeVexReferenceMapLegend;

	private YieldPotentialProgramViewOnlyImage _qualeVexReferenceMapWiltingPoint;

	private YieldPotentialProgramViewOnlyImage _qualeVexReferenceMapFieldCapacity;

	private YieldPotentialProgramViewOnlyImage _qualeVexReferenceMapSaturationPoint;

	/// <summary>
	/// Holds the same four instances as the fields, in creation order. RefreshChildTabbedViews
	/// iterates this list rather than the fields, so a slot replaced through a property setter
	/// keeps no TabbedView from here.
	/// </summary>
	private readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();

	/// <summary>
	/// Uses the shared YieldPotentialProgramViewOnly_View type, which the multi-year stability and
	/// yield versus protein view models also return.
	/// </summary>
	public override Type WPFViewType() => typeof(YieldPotentialProgramViewOnly_View);

	public YieldPotentialProgramViewOnlyImage QualeVexReferenceMapLegend
	{
		get
		{
			return _qualeVexReferenceMapLegend;
		}
		set
		{
			_qualeVexReferenceMapLegend = value;
			RaisePropertyChanged("QualeVexReferenceMapLegend");
		}
	}

	public YieldPotentialProgramViewOnlyImage QualeVexReferenceMapWiltingPoint
	{
		get
		{
			return _qualeVexReferenceMapWiltingPoint;
		}
		set
		{
			_qualeVexReferenceMapWiltingPoint = value;
			RaisePropertyChanged("QualeVexReferenceMapWiltingPoint");
		}
	}

	public YieldPotentialProgramViewOnlyImage QualeVexReferenceMapFieldCapacity
	{
		get
		{
			return _qualeVexReferenceMapFieldCapacity;
		}
		set
		{
			_qualeVexReferenceMapFieldCapacity = value;
			RaisePropertyChanged("QualeVexReferenceMapFieldCapacity");
		}
	}

	public YieldPotentialProgramViewOnlyImage QualeVexReferenceMapSaturationPoint
	{
		get
		{
			return _qualeVexReferenceMapSaturationPoint;
		}
		set
		{
			_qualeVexReferenceMapSaturationPoint = value;
			RaisePropertyChanged("QualeVexReferenceMapSaturationPoint");
		}
	}

	/// <summary>
	/// Resolves one slot from the current user's provider; GetRequiredService throws rather than
	/// returning null when the type is not registered.
	/// </summary>
	private YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
	{
		return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
	}

	public YieldPotentialProgramViewOnly_WaterReferenceMaps_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, DelegateCommand_Factory delegateCommandFactory)
	{
		base.App = app;
		_clientDeviceUser = clientDeviceUser;
		_delegateCommandFactory = delegateCommandFactory;
		_currentUser = clientDeviceUser.CurrentUser;
		// The provider comes from clientDeviceUser.CurrentUser, so that user must be set before
		// this view model is constructed, and this line must stay ahead of the slot resolution
		// below.
		_serviceProvider = _currentUser.ServiceProvider;
		base.HeaderText = "";
		_qualeVexReferenceMapLegend = GetNewYieldPotentialProgramViewOnlyImage();
		_qualeVexReferenceMapWiltingPoint = GetNewYieldPotentialProgramViewOnlyImage();
		_qualeVexReferenceMapFieldCapacity = GetNewYieldPotentialProgramViewOnlyImage();
		_qualeVexReferenceMapSaturationPoint = GetNewYieldPotentialProgramViewOnlyImage();
		YieldPotentialProgramViewOnlyImages.Add(_qualeVexReferenceMapLegend);
		YieldPotentialProgramViewOnlyImages.Add(_qualeVexReferenceMapWiltingPoint);
		YieldPotentialProgramViewOnlyImages.Add(_qualeVexReferenceMapFieldCapacity);
		YieldPotentialProgramViewOnlyImages.Add(_qualeVexReferenceMapSaturationPoint);
	}

	/// <summary>
	/// Saves the planting and rebuilds all four slots from it at once. A repeat call with another
	/// planting overwrites each slot's path and title rather than creating new slots.
	/// </summary>
	public void SetCropPlanting(ICropPlanting cropPlanting)
	{
		_cropPlanting = cropPlanting;
		LoadWaterReferenceMaps();
	}

	/// <summary>
	/// Each manager call selects one image kind from the stored planting. The title passed
	/// alongside it is a fixed label shown with that slot.
	/// </summary>
	private void LoadWaterReferenceMaps()
	{
		_qualeVexReferenceMapLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPQualeVexReferenceMapsLegend(_cropPlanting), "Water Reference Maps Legend");
		_qualeVexReferenceMapWiltingPoint.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPQualeVexReferenceMapWiltingPoint(_cropPlanting), "Wilting Point");
		_qualeVexReferenceMapFieldCapacity.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPQualeVexReferenceMapFieldCapacity(_cropPlanting), "Field Capacity");
		_qualeVexReferenceMapSaturationPoint.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPQualeVexReferenceMapSaturationPoint(_cropPlanting), "Saturation Point");
	}

	public override void RefreshChildTabbedViews()
	{
		// Without this copy, a slot's ViewImageCommand would pass its own unassigned TabbedView to
		// the image viewer navigator.
		foreach (YieldPotentialProgramViewOnlyImage yieldPotentialProgramViewOnlyImage in YieldPotentialProgramViewOnlyImages)
		{
			yieldPotentialProgramViewOnlyImage.TabbedView = base.TabbedView;
		}
		base.RefreshChildTabbedViews();
	}

	public override void Dispose()
	{
		// The slots are disposed in an order different from their creation order. A throw from any
		// one of them skips the rest, and the empty catch still lets base.Dispose run.
		try
		{
			_qualeVexReferenceMapSaturationPoint?.Dispose();
			_qualeVexReferenceMapWiltingPoint?.Dispose();
			_qualeVexReferenceMapFieldCapacity?.Dispose();
			_qualeVexReferenceMapLegend?.Dispose();
		}
		catch (Exception)
		{
		}
		base.Dispose();
	}
}
