namespace DalbeZo.Views;

/// <summary>
/// The steps of the fertility plan's create work orders wizard, in order.
/// </summary>
public enum CreateWorkOrdersMode
{
    PickFields,
    SelectBlends,
    SelectDefaults,
    Completed
}
