/*
 * Holds one titled image for a bound view. SetCropPlantingSummaryImage takes a crop planting
 * summary image, asks ICropPlantingSummaryImagesManager for its file path, and stores that path
 * with the title; each property setter raises PropertyChanged so bindings refresh.
 * ViewImageCommand passes the current MapPath and the inherited TabbedView to the image viewer
 * navigator, so the owner must assign TabbedView before the command runs.
 */
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;

namespace DalbeZo.Views.YieldPotentialProgram;

[SRDITransient]
public class YieldPotentialProgramViewOnlyImage : ViewModelBase
{
	private readonly ImageViewer_TabNavigator? _imageViewerTabNavigator;

	private ClientDeviceUser _clientDeviceUser;

	private ICropPlantingSummaryImage? _cropPlantingSummaryImage;

	private string? _mapTitle = "";

	private string? _mapPath = "aaa";

	public string? MapTitle
	{
		get
		{
			return _mapTitle;
		}
		set
		{
			_mapTitle = value;
			RaisePropertyChanged("MapTitle");
		}
	}

	public string? MapPath
	{
		get
		{
			return _mapPath;
		}
		set
		{
			_mapPath = value;
			RaisePropertyChanged("MapPath");
		}
	}

	/// <summary>
	/// The expression body builds a new DelegateCommand every time the property is read, and that
	/// command captures this instance.
	/// </summary>
	public ICommand ViewImageCommand => new DelegateCommand(async delegate
	{
		_imageViewerTabNavigator.DisplayImage(TabbedView, MapPath);
	});

	public YieldPotentialProgramViewOnlyImage(ClientDeviceUser clientDeviceUser, ImageViewer_TabNavigator imageViewerTabNavigator)
	{
		_imageViewerTabNavigator = imageViewerTabNavigator;
		_clientDeviceUser = clientDeviceUser;
	}

	public void SetCropPlantingSummaryImage(ICropPlantingSummaryImage cropPlantingSummaryImage, string mapTitle)
	{
		_cropPlantingSummaryImage = cropPlantingSummaryImage;
		// MapPath is derived from the stored image before MapTitle is set, so a bound view sees
		// the path change first.
		MapPath = ICropPlantingSummaryImagesManager.GetImagePathFromCropPlantingSummaryImage(_cropPlantingSummaryImage);
		MapTitle = mapTitle;
	}
}
