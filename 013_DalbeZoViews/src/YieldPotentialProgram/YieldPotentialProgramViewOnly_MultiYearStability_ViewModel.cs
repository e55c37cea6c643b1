/*
 * Backs the multi-year stability page with four image slots: a legend, a map, a stability versus
 * yield by zone chart, and a field versus farm stability by zone chart. The constructor resolves
 * each slot from the current user's service provider and records the slots in a list.
 * SetCropPlanting then fills every slot with its summary image and a fixed title.
 * RefreshChildTabbedViews pushes this view model's TabbedView down to the slots, which their
 * view-image commands need, and Dispose releases the slots before the base class.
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
public class YieldPotentialProgramViewOnly_MultiYearStability_ViewModel : ViewModelBase
{
	private ICropPlanting? _cropPlanting;

	private readonly ClientDeviceUser? _clientDeviceUser;

	private readonly DelegateCommand_Factory? _delegateCommandFactory;

	private readonly ICurrentUser? _currentUser;

	private readonly IServiceProvider? _serviceProvider;

	private YieldPotentialProgramViewOnlyImage _multiYearStabilityMapLegend;

	private YieldPotentialProgramViewOnlyImage _multiYearStabilityMap;

	private YieldPotentialProgramViewOnlyImage _multiYearStabilityVsYieldByZoneChart;

	private YieldPotentialProgramViewOnlyImage _fieldVsFarmStabilityByZoneChart;

	/// <summary>
	/// The constructor fills this list once, in slot order, and only RefreshChildTabbedViews reads
	/// it, so an image later assigned through a property setter is not in it.
	/// </summary>
	private readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();

	/// <summary>
	/// Returns YieldPotentialProgramViewOnly_View, the same view type the water reference and yield
	/// versus protein view models in this folder return.
	/// </summary>
	public override Type WPFViewType() => typeof(YieldPotentialProgramViewOnly_View);

	public YieldPotentialProgramViewOnlyImage MultiYearStabilityMapLegend
	{
		get
		{
			return _multiYearStabilityMapLegend;
		}
		set
		{
			_multiYearStabilityMapLegend = value;
			RaisePropertyChanged("MultiYearStabilityMapLegend");
		}
	}

	public YieldPotentialProgramViewOnlyImage MultiYearStabilityMap
	{
		get
		{
			return _multiYearStabilityMap;
		}
		set
		{
			_multiYearStabilityMap = value;
			RaisePropertyChanged("MultiYearStabilityMap");
		}
	}

	public YieldPotentialProgramViewOnlyImage MultiYearStabilityVsYieldByZoneChart
	{
		get
		{
			return _multiYearStabilityVsYieldByZoneChart;
		}
		set
		{
			_multiYearStabilityVsYieldByZoneChart = value;
			RaisePropertyChanged("MultiYearStabilityVsYieldByZoneChart");
		}
	}

	public YieldPotentialProgramViewOnlyImage FieldVsFarmStabilityByZoneChart
	{
		get
		{
			return _fieldVsFarmStabilityByZoneChart;
		}
		set
		{
			_fieldVsFarmStabilityByZoneChart = value;
			RaisePropertyChanged("FieldVsFarmStabilityByZoneChart");
		}
	}

	/// <summary>
	/// GetRequiredService throws InvalidOperationException when no
	/// YieldPotentialProgramViewOnlyImage registration exists, so a missing registration makes the
	/// constructor fail.
	/// </summary>
	private YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
	{
		return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
	}

	public YieldPotentialProgramViewOnly_MultiYearStability_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, DelegateCommand_Factory delegateCommandFactory)
	{
		base.App = app;
		_clientDeviceUser = clientDeviceUser;
		_delegateCommandFactory = delegateCommandFactory;
		_currentUser = clientDeviceUser.CurrentUser;
		// This has to be assigned before the four GetNewYieldPotentialProgramViewOnlyImage calls
		// below, because each of them resolves through it.
		_serviceProvider = _currentUser.ServiceProvider;
		base.HeaderText = "";
		_multiYearStabilityMapLegend = GetNewYieldPotentialProgramViewOnlyImage();
		_multiYearStabilityMap = GetNewYieldPotentialProgramViewOnlyImage();
		_multiYearStabilityVsYieldByZoneChart = GetNewYieldPotentialProgramViewOnlyImage();
		_fieldVsFarmStabilityByZoneChart = GetNewYieldPotentialProgramViewOnlyImage();
		YieldPotentialProgramViewOnlyImages.Add(_multiYearStabilityMapLegend);
		YieldPotentialProgramViewOnlyImages.Add(_multiYearStabilityMap);
		YieldPotentialProgramViewOnlyImages.Add(_multiYearStabilityVsYieldByZoneChart);
		YieldPotentialProgramViewOnlyImages.Add(_fieldVsFarmStabilityByZoneChart);
	}

	/// <summary>
	/// Stores the planting and immediately reloads all four slots. Calling it again with another
	/// planting overwrites every path and title in place, and the change notifications from the
	/// slot setters update the bound view.
	/// </summary>
	public void SetCropPlanting(ICropPlanting cropPlanting)
	{
		_cropPlanting = cropPlanting;
		LoadMultiYearStability();
	}

	private void LoadMultiYearStability()
	{
		_multiYearStabilityMapLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPMultiYearStabilityMapLegend(_cropPlanting), "MultiYear Stability Legend");
		_multiYearStabilityMap.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPMultiYearStabilityMap(_cropPlanting), "MultiYear Stability Map");
		_multiYearStabilityVsYieldByZoneChart.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPMultiYearStabilityVsYieldByZoneChart(_cropPlanting), "MultiYear Stability Vs Yield By Zone Chart");
		_fieldVsFarmStabilityByZoneChart.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPFieldVsFarmStabilityByZoneChart(_cropPlanting), "Field vs Farm Stability By Zone");
	}

	public override void RefreshChildTabbedViews()
	{
		// Copies the parent's TabbedView onto every slot so that each slot's ViewImageCommand
		// opens its image in the same tab view as this page; the base refresh runs only after the
		// copy.
		foreach (YieldPotentialProgramViewOnlyImage yieldPotentialProgramViewOnlyImage in YieldPotentialProgramViewOnlyImages)
		{
			yieldPotentialProgramViewOnlyImage.TabbedView = base.TabbedView;
		}
		base.RefreshChildTabbedViews();
	}

	public override void Dispose()
	{
		// If one slot's Dispose throws, the slots after it are skipped, but the empty catch still
		// lets base.Dispose run.
		try
		{
			_multiYearStabilityMapLegend?.Dispose();
			_multiYearStabilityVsYieldByZoneChart?.Dispose();
			_multiYearStabilityMap?.Dispose();
			_fieldVsFarmStabilityByZoneChart?.Dispose();
		}
		catch (Exception)
		{
		}
		base.Dispose();
	}
}
