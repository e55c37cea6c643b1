/*
 * Opens the past invoices screen as a tab. If a tab for this client device already exists, it is
 * focused instead. Otherwise a view model is resolved from the service provider, configured and
 * added, and its invoices are then loaded.
 */
using System;
using System.Windows;
using CropRecordsPCL;
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF.TabbedView;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.Invoices;


[SRDISingleton]
public class PastInvoices_TabNavigator {
   private IServiceProvider      _serviceProvider;
   private ClientDeviceUser      _clientDeviceUser;
   
   public PastInvoices_TabNavigator( IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser ) {
      _serviceProvider  = serviceProvider;
      _clientDeviceUser = clientDeviceUser;
   }
   
   public void DisplayPastInvoices( TabbedView_ViewModel tabbedView, bool isBeldavio, Guid? partnerCompanyId = null ) {
      // The key includes the device ID, so each client device user gets at most one past invoices
      // tab.
      string screenID  = $"PastInvoices {_clientDeviceUser.ClientDeviceID}";
      if( tabbedView.ScreenAlreadyExists( screenID ) ) {
         tabbedView.FocusTab( screenID );
         return;
      }

      var vm = _serviceProvider.GetRequiredService<Views.Invoices.EditInvoices.PastInvoices_ViewModel>();
      vm.TabbedView = tabbedView;
      // Runs before the tab is added, so the view model has the company settings before it is
      // shown.
      vm.Navigating( isBeldavio, partnerCompanyId );
      tabbedView.AddDocument( vm, screenID );

      // Called after AddDocument, so loading starts once the tab already exists.
      vm.LoadInvoices();
   }
}
