/*
 * Contract for adding or removing a land form, each identified by a string id.
 */
namespace DalbeZo.Views.VariableRate.LandForms;

public interface ILandFormModifier
{
    void RemoveLandForm(string id);
    void AddLandForm(string id);
}
