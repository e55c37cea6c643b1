/*
 * Code-behind for the calculator user control; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using CropRecordsPCL.Models.Spraying;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DalbeZo.Views
{
    public partial class RecommandedHerbicidesTotalCalculator : UserControl
    {
        public RecommandedHerbicidesTotalCalculator()
        {
            InitializeComponent();    
        }
        
    }
}
