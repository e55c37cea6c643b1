/*
 * Hosts the swat map observation screen for one field, acting as a shell that builds and owns the
 * inner view model. SetApp reads the crop planting ID, database info, current user and farm
 * contact from the app's navigation state, then loads the CropPlanting and sets the header. It
 * then resolves the inner view model from the current user's service provider, initialises it and
 * subscribes its events, in that order. Dispose releases the inner view model before the base.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Data.SQLite;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using Microsoft.Win32;

using System.Windows.Controls.Primitives;
using JalmeDor.Core.Reports;
using DalbeZo.Services;
using CropRecordsPCL.Services;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.Admin;
using DalbeZo.Views.SwatMapObservation;

namespace DalbeZo.Views
{
    public partial class SwatMapObservationsWrapperView : UserControl
    {
#pragma warning restore 1591

        public SwatMapObservationsWrapperView()
        {
            InitializeComponent();
        }
    }

    public class SwatMapObservationsWrapperViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(SwatMapObservationsWrapperView);
        }
        CropRecordsApp _app = null;


        private SwatMapObservationMainView_ViewModel _innerViewModel;
        private CropPlanting _cropPlanting;

        public SwatMapObservationMainView_ViewModel InnerViewModel
        {
            get { return _innerViewModel; }
            set { SetProperty(ref _innerViewModel, value); }
        }

        public void SetApp(CropRecordsApp app, Farm_Desktop farm, Field field)
        {
            App = app;

            _app = app;

            var cropPlantingID = app.NavigationState.CropPlantingID;
            // The planting is loaded before the null-user check, so it is built even when SetApp
            // then throws.
            _cropPlanting = new CropPlanting(app.NavigationState.dbinfo, cropPlantingID);

            var currentUser = app.NavigationState.ClientDeviceUser.CurrentUser;

            var farmContactID = app.NavigationState.FarmContactID;

            HeaderText = "Swat Maps - " + field.FieldName;

            // With no current user there is no service provider to resolve the inner view model
            // from, so setup stops with an exception. App and the header are already set by then.
            if (currentUser == null)
                throw new InvalidOperationException("Cannot initialize SwatMapObservations view: CurrentUser is null");

            var serviceProvider = currentUser.ServiceProvider;
            var innerVM = serviceProvider.GetRequiredService<SwatMapObservationMainView_ViewModel>();
            InnerViewModel = innerVM;
            // Initialisation happens before SubscribeEvents is called on the inner view model.
            innerVM.SetApp(app, _cropPlanting, farmContactID);

            innerVM.SubscribeEvents();

        }

        public override void Dispose()
        {
            // The inner view model is null if SetApp never reached the point of resolving it.
            if (_innerViewModel is not null)
                _innerViewModel.Dispose();

            base.Dispose();
        }

    }


}
