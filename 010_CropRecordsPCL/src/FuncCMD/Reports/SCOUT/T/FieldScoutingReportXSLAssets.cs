// ##XML------------------------------------------------------------------------------------##
// ##XML When you change class, change the Resource file used.                             ##
// ##XML When you change class, find and replace FieldScoutingReport in folder             ##
// ##XML                         = FieldScoutingReport/FieldScoutingReport.xsl.xml          ##
// ##XML When you change class, ChangeHistory to track changes in all Reports              ##
// ##XML When you change class, ReplaceHistory to track XSL renames                        ##
// ##XML When you change class, RenameHistory to track XSL renames                         ##
// ##XML-----------------------------------------------------------------------------------##

#if SCOUTINGLocalTest

namespace FuncCMD.Reports.SCOUT.T
{
}
#endif

#if SCOUTINGProductionRelease 

namespace FuncCMD.Reports.SCOUT.R
{
}
#endif
