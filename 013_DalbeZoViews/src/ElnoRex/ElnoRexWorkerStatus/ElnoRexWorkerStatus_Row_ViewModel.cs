/*
 * One worker row's display values: status, name, queue length and items per minute, without change
 * notification.
 */
namespace DalbeZo.Views.ElnoRex.ElnoRexWorkerStatus;

public class ElnoRexWorkerStatus_Row_ViewModel : ViewModelBase
{
    public ElnoRexWorkerStatus ElnoRexWorkerStatus { get; set; }
    
    public string Worker { get; set; } = null!;
    
    public int ItemsInQueue { get; set; }
    
    public int ItemsPerMinute { get; set; }
}
