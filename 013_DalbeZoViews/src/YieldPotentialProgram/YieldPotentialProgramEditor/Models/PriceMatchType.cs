/*
 * Price match kinds; None and NoMatch are separate members with distinct values.
 */
namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor.Models;

public enum PriceMatchType
{ 
    None,
    IdMatch,
    NameMatch,
    NoMatch
}
