/*
 * Opens the yield default editor in a new tab. The view model comes from the injected service
 * provider, and the contact comes from the injected ClientDeviceUser, so the editor is set up with
 * that user's contact. The tab is added with a null screen ID.
 */
using DalbeZo.Views.VariableRate.YieldDefaultEditorWPF;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class YieldDefaultWPFView_TabNavigator
    {
        IServiceProvider serviceProvider;
        ClientDeviceUser clientDeviceUser;
        
        public YieldDefaultWPFView_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            this.serviceProvider = serviceProvider;
            this.clientDeviceUser = clientDeviceUser;
        }
        
        public void DisplayYieldDefaultEditorWPF(TabbedView_ViewModel tabbedView)
        {
            YieldDefaultEditorWPFView_ViewModel viewModel = this.serviceProvider.GetRequiredService<YieldDefaultEditorWPFView_ViewModel>();

            viewModel.TabbedView = tabbedView;

            // Contact is read at call time, so a change to the user's Contact between calls is
            // picked up by the next tab.
            Contact contact = this.clientDeviceUser.Contact;
            viewModel.SetContact(tabbedView.App, contact);

            tabbedView.AddDocument(viewModel, null);
        }
    }
}
