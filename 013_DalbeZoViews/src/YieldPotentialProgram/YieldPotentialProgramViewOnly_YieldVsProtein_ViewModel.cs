/*
 * Backs the yield versus protein page with five image slots: a protein map legend, a protein map,
 * a yield versus protein map legend, a yield versus protein map, and a yield versus protein by
 * zone chart. The constructor resolves the slots from the current user's service provider and
 * lists them in order. SetCropPlanting loads each slot's summary image and fixed title from the
 * given planting. RefreshChildTabbedViews gives every slot the page's TabbedView before delegating
 * to the base, and Dispose frees the slots ahead of base.Dispose.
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
public class YieldPotentialProgramViewOnly_YieldVsProtein_ViewModel : ViewModelBase
{
	private ICropPlanting? _cropPlanting;

	private readonly ClientDeviceUser? _clientDeviceUser;

	private readonly DelegateCommand_Factory? _delegateCommandFactory;

	private readonly ICurrentUser? _currentUser;

	private readonly IServiceProvider? _serviceProvider;

	private YieldPotentialProgramViewOnlyImage _proteinMapLegend;

	private YieldPotentialProgramViewOnlyImage _proteinMap;

	private YieldPotentialProgramViewOnlyImage _yieldVsProteinMapLegend;

	private YieldPotentialProgramViewOnlyImage _yieldVsProteinMap;

	private YieldPotentialProgramViewOnlyImage _yieldVsProteinMapByZoneChart;

	/// <summary>
	/// Built once in the constructor with all five slots. RefreshChildTabbedViews reads only this
	/// list, so an image assigned through a property setter misses the TabbedView copy.
	/// </summary>
	private readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();

	/// <summary>
	/// Returns the same YieldPotentialProgramViewOnly_View type as the other two view-only view
	/// models in this folder.
	/// </summary>
	public override Type WPFViewType() => typeof(YieldPotentialProgramViewOnly_View);

	public YieldPotentialProgramViewOnlyImage ProteinMapLegend
	{
		get
		{
			return _proteinMapLegend;
		}
		set
		{
			_proteinMapLegend = value;
			RaisePropertyChanged("ProteinMapLegend");
		}
	}

	public YieldPotentialProgramViewOnlyImage ProteinMap
	{
		get
		{
			return _proteinMap;
		}
		set
		{
			_proteinMap = value;
			RaisePropertyChanged("ProteinMap");
		}
	}

	public YieldPotentialProgramViewOnlyImage YieldVsProteinMapLegend
	{
		get
		{
			return _yieldVsProteinMapLegend;
		}
		set
		{
			_yieldVsProteinMapLegend = value;
			RaisePropertyChanged("YieldVsProteinMapLegend");
		}
	}

	public YieldPotentialProgramViewOnlyImage YieldVsProteinMap
	{
		get
		{
			return _yieldVsProteinMap;
		}
		set
		{
			_yieldVsProteinMap = value;
			RaisePropertyChanged("YieldVsProteinMap");
		}
	}

	public YieldPotentialProgramViewOnlyImage YieldVsProteinMapByZoneChart
	{
		get
		{
			return _yieldVsProteinMapByZoneChart;
		}
		set
		{
			_yieldVsProteinMapByZoneChart = value;
			RaisePropertyChanged("YieldVsProteinMapByZoneChart");
		}
	}

	/// <summary>
	/// A separate call is made for each of the five slots; GetRequiredService throws
	/// InvalidOperationException if the image type has no registration.
	/// </summary>
	private YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
	{
		return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
	}

	public YieldPotentialProgramViewOnly_YieldVsProtein_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, DelegateCommand_Factory delegateCommandFactory)
	{
		base.App = app;
		_clientDeviceUser = clientDeviceUser;
		_delegateCommandFactory = delegateCommandFactory;
		_currentUser = clientDeviceUser.CurrentUser;
		// The slot resolution below depends on this provider, so this assignment must come first;
		// it also requires clientDeviceUser.CurrentUser to be set already.
		_serviceProvider = _currentUser.ServiceProvider;
		base.HeaderText = "";
		_proteinMapLegend = GetNewYieldPotentialProgramViewOnlyImage();
		_proteinMap = GetNewYieldPotentialProgramViewOnlyImage();
		_yieldVsProteinMapLegend = GetNewYieldPotentialProgramViewOnlyImage();
		_yieldVsProteinMap = GetNewYieldPotentialProgramViewOnlyImage();
		_yieldVsProteinMapByZoneChart = GetNewYieldPotentialProgramViewOnlyImage();
		YieldPotentialProgramViewOnlyImages.Add(_proteinMapLegend);
		YieldPotentialProgramViewOnlyImages.Add(_proteinMap);
		YieldPotentialProgramViewOnlyImages.Add(_yieldVsProteinMapLegend);
		YieldPotentialProgramViewOnlyImages.Add(_yieldVsProteinMap);
		YieldPotentialProgramViewOnlyImages.Add(_yieldVsProteinMapByZoneChart);
	}

	/// <summary>
	/// Stores the planting and reloads all five slots right away, so a second call with a different
	/// planting swaps every image path and title in the existing slots.
	/// </summary>
	public void SetCropPlanting(ICropPlanting cropPlanting)
	{
		_cropPlanting = cropPlanting;
		LoadNitrogenYieldVsProteinMaps();
	}

	/// <summary>
	/// Each line pairs one manager lookup on the stored planting with a fixed title. Because the
	/// slot setters raise change notifications, the bound view redraws as each slot is filled.
	/// </summary>
	private void LoadNitrogenYieldVsProteinMaps()
	{
		_proteinMapLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPProteinMapLegend(_cropPlanting), "Protein Map Legend");
		_proteinMap.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPProteinMap(_cropPlanting), "Protein Map");
		_yieldVsProteinMapLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPYieldvsProteinMapLegend(_cropPlanting), "Yield vs Protein Map Legend");
		_yieldVsProteinMap.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPYieldvsProteinMap(_cropPlanting), "Yield vs Protein Map");
		_yieldVsProteinMapByZoneChart.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPYieldvsProteinByZoneChart(_cropPlanting), "Yield vs Protein By Zone Chart");
	}

	public override void RefreshChildTabbedViews()
	{
		// Every slot needs the parent's TabbedView for its ViewImageCommand to open the image in
		// the right tab view; the copy finishes before the base refresh runs.
		foreach (YieldPotentialProgramViewOnlyImage yieldPotentialProgramViewOnlyImage in YieldPotentialProgramViewOnlyImages)
		{
			yieldPotentialProgramViewOnlyImage.TabbedView = base.TabbedView;
		}
		base.RefreshChildTabbedViews();
	}

	public override void Dispose()
	{
		// The disposal order does not follow the creation order. An exception from one slot leaves
		// the later ones undisposed, and the empty catch still lets base.Dispose run.
		try
		{
			_yieldVsProteinMapByZoneChart?.Dispose();
			_proteinMap?.Dispose();
			_yieldVsProteinMap?.Dispose();
			_proteinMapLegend?.Dispose();
			_yieldVsProteinMapLegend?.Dispose();
		}
		catch (Exception)
		{
		}
		base.Dispose();
	}
}
