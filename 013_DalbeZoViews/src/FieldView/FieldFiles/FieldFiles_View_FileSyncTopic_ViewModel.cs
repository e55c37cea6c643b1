/*
 * Wraps one file-sync topic for binding and pairs it with a description string. SetTopic stores
 * the topic that the read-only FileSyncTopic property returns. TopicDescription is assigned
 * separately and raises its own change notification.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsWPF;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using CommunityToolkit.Mvvm.Input;
using OxyPlot.Axes;
using JalmeDor.Core.Blazor;
using ReactiveUI;
using OxyPlot.Series;
using static CropRecordsWPF.ViewModelBase_Manager;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using OxyPlot;
using System.Net.Http;
using System.Windows;
using NLog;
using CropRecordsPCL.Logging;
using System.Windows.Forms.Integration;
using CropRecordsPCL.FileSync;
using FlowDirection = System.Windows.FlowDirection;
using Microsoft.Extensions.Primitives;
using Timer = System.Threading.Timer;
using System.Windows.Forms;
using System.Reflection.Metadata;
using MessageBox = System.Windows.MessageBox;
using System.Collections.Concurrent;
using System.DirectoryServices.ActiveDirectory;

namespace DalbeZo.Views.FieldView.FieldFiles
{
	public class FieldFiles_View_FileSyncTopic_ViewModel: ViewModelBase
	{
		/// <summary>
		/// Starts empty so bindings never read null.
		/// </summary>
		string topicDescription = "";
		public string TopicDescription
		{
			get
			{
				return topicDescription;
			}
			set
			{
				topicDescription = value;
				RaisePropertyChanged(nameof(TopicDescription));
			}
		}

		IFileSyncTopic fileSyncTopic;
		public IFileSyncTopic FileSyncTopic
		{
			get
			{
				return fileSyncTopic;
			}
		}

		/// <summary>
		/// Takes no arguments, so the topic stays null until SetTopic is called.
		/// </summary>
		public FieldFiles_View_FileSyncTopic_ViewModel()
		{

		}

		public void SetTopic(IFileSyncTopic fileSyncTopic)
		{
			// Stores the topic without raising PropertyChanged; only TopicDescription notifies.
			this.fileSyncTopic = fileSyncTopic;
		}

	}
}
