/*
 * Seven navigator classes, each marked SRDISingleton, each open one kind of screen as a tab in a
 * TabbedView_ViewModel. They follow one path: resolve the screen's view model from the injected
 * service provider, set its TabbedView, pass it the tab view's App plus the caller's arguments
 * through SetApp or SetContact, then hand it to AddDocument, which appends it, selects it and
 * calls FinishLoading. Two navigators differ. The setup navigator does nothing without a current
 * user. The farm-responsibilities navigator focuses an existing tab for the same user and company
 * instead of opening a second one.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.JD;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class JDMapView_TabNavigator
{
    private IServiceProvider _serviceProvider;
    
    public JDMapView_TabNavigator(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public void DisplayJDMapView(TabbedView_ViewModel tabbedView, String mapLayerName, double minimumLatitude, double maximumLatitude, double minimumLongitude, double maximumLongitude, String filePath)
    {
        // GetRequiredService throws if this view model type is not registered; whether each call
        // yields a fresh instance depends on how the type was registered.
        var viewModel = _serviceProvider.GetRequiredService<Views.JohnDeere.JDMapView_ViewModel>();

        // TabbedView is assigned before SetApp, so SetApp already runs with its host tab view in
        // place.
        viewModel.TabbedView = tabbedView;
        // The four bounds and the file path are passed on unchanged; nothing here checks that a
        // minimum is below its maximum.
        viewModel.SetApp(tabbedView.App, mapLayerName, minimumLatitude, maximumLatitude, minimumLongitude, maximumLongitude, filePath);
        tabbedView.AddDocument(viewModel);
    }
}

[SRDISingleton]

public class MyJohnDeereBrowserView_TabNavigator
{
    private IServiceProvider _serviceProvider;

    public MyJohnDeereBrowserView_TabNavigator(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public void DisplayMyJohnDeereBrowserView(TabbedView_ViewModel tabbedView, Company company)
    {
        var viewModel = _serviceProvider.GetRequiredService<Views.JD.MyJohnDeereBrowser.MyJohnDeere_Browser_View_ViewModel>();

        viewModel.TabbedView = tabbedView;
        viewModel.SetApp(tabbedView.App, company);
        tabbedView.AddDocument(viewModel);
    }
}

[SRDISingleton]
public class MyJohnDeereSetupView_TabNavigator
{
    private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
    private IServiceProvider _serviceProvider;

    public MyJohnDeereSetupView_TabNavigator(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
    {
        _clientDeviceUser = clientDeviceUser;
        _serviceProvider = serviceProvider;
    }

    public void DisplayMyJohnDeereSetupView(TabbedView_ViewModel tabbedView, Company company)
    {
        // Without a signed-in user the request is dropped silently: no tab opens and the caller
        // gets no signal.
        if(_clientDeviceUser.CurrentUser == null)
        {
            return;
        }

        var viewModel = _serviceProvider.GetRequiredService<Views.JD.MyJohnDeereSetup.MyJohnDeere_Setup_ViewModel>();

        viewModel.TabbedView = tabbedView;
        viewModel.SetApp(tabbedView.App, company);
        tabbedView.AddDocument(viewModel);
    }
}

[SRDISingleton]
public class Logging_TabNavigator
{
    private IServiceProvider _serviceProvider;

    public Logging_TabNavigator(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public void DisplayLoggingView(TabbedView_ViewModel tabbedView)
    {
        var viewModel = _serviceProvider.GetRequiredService<Views.Logging.Logging_ViewModel>();

        // The logging view receives no app or arguments; only its host tab view is set before it
        // is added.
        viewModel.TabbedView = tabbedView;
        tabbedView.AddDocument(viewModel);
    }
}

[SRDISingleton]
public class ContactInfoView_TabNavigator
{
    private IServiceProvider _serviceProvider;

    public ContactInfoView_TabNavigator(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public void DisplayContactInfoView(TabbedView_ViewModel tabbedView, Contact contact)
    {
        var viewModel = _serviceProvider.GetRequiredService< Views.Login.ContactInfo.ContactInfo_View_ViewModel>();
        
        viewModel.TabbedView = tabbedView;
        // This screen is set up through SetContact, which takes the app together with the contact.
        viewModel.SetContact(tabbedView.App, contact);
        tabbedView.AddDocument(viewModel);
    }
}

[SRDISingleton]
public class CompanyFarmResponsibilitiesView_TabNavigator
{
    private IServiceProvider _serviceProvider;
    private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;

    public CompanyFarmResponsibilitiesView_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
    {
        _serviceProvider = serviceProvider;
        _clientDeviceUser = clientDeviceUser;
    }

    public void DisplayCompanyFarmResponsibilitiesView(TabbedView_ViewModel tabbedView, Company company)
    {
        // The ID joins the screen name, the device user's ID and the company ID, e.g. user 7 and
        // company 42 give "CompanyFarmResponsibilitiesView 7 42", so reopening for the same pair
        // produces the same ID.
        string screenID = $"CompanyFarmResponsibilitiesView {_clientDeviceUser.ClientDeviceUserID} {company.CompanyID}";

        // If a tab with this ID is already open it is brought to the front and no new view model
        // is resolved; the check goes through the tab view's Tab_Navigator, which must be set.
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
            return;
        }

        var viewModel = _serviceProvider.GetRequiredService<Views.Logistics.CompanyFarmResponsibilitiesView_ViewModel>();

        viewModel.TabbedView = tabbedView;
        viewModel.SetApp(tabbedView.App, company);
        // Passing the ID stores it as the view model's ScreenID, which later ScreenAlreadyExists
        // and FocusTab lookups can match.
        tabbedView.AddDocument(viewModel, screenID);
    }
}

[SRDISingleton]
public class LogisticsTasksView_TabNavigator
{
    private IServiceProvider _serviceProvider;

    public LogisticsTasksView_TabNavigator(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public void DisplayLogisticsTasksView(TabbedView_ViewModel tabbedView, Company company)
    {
        var viewModel = _serviceProvider.GetRequiredService<Views.Logistics.LogisticsTasks_View_ViewModel>();

        viewModel.TabbedView = tabbedView;
        viewModel.SetApp(tabbedView.App, company);
        tabbedView.AddDocument(viewModel);
    }
}
