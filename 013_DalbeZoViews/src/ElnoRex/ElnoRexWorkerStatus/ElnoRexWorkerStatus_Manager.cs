/*
 * Classifies ElnoRex workers from queue length and throughput: EvaluateWorkerStatus rates one
 * worker, and GetSummaryStatus runs it over a list to give one status.
 */
using System.Collections.Generic;

namespace DalbeZo.Views.ElnoRex.ElnoRexWorkerStatus;

public static class ElnorexWorkerStatus_Manager
{
    public static ElnoRexWorkerStatus EvaluateWorkerStatus(CropRecordsPCL.Models.ElnoRex.ElnoRexWorker worker) {
        bool isImageAllocator = worker.Worker == "Image Allocator";
        bool isMapMaker = worker.Worker == "Map Maker";
        int itemsInQueue = worker.ItemsInQueue;
        // An empty queue is Processing. A queue with zero items per minute is Stalled before any
        // size test, so a Map Maker with 131 queued is Stalled at 0 per minute and Overloaded at
        // 5. Limits are 30,000 for "Image Allocator", 130 for "Map Maker" and 100,000 for any
        // other name, matched exactly.
        switch (itemsInQueue) {
            case 0:
                return ElnoRexWorkerStatus.Processing;
            case > 0 when worker.ItemsPerMinute == 0:
                return ElnoRexWorkerStatus.Stalled;
            default: {
                if ((!(isImageAllocator || isMapMaker) && worker.ItemsInQueue > 100_000) ||
                    (isImageAllocator && worker.ItemsInQueue > 30_000) ||
                    (isMapMaker && worker.ItemsInQueue > 130)) {
                    return ElnoRexWorkerStatus.Overloaded;
                }
                if (worker.ItemsInQueue > 0) {
                    _ = worker.ItemsPerMinute;
                    return ElnoRexWorkerStatus.Processing;
                }
                return ElnoRexWorkerStatus.Processing;
            }
        }
    }

    public static ElnoRexWorkerStatus GetSummaryStatus(List<CropRecordsPCL.Models.ElnoRex.ElnoRexWorker> workers) {
        // Each worker overwrites result, so the outcome is the last worker's status: Stalled then
        // Processing gives Processing. An empty list stays Loading.
        ElnoRexWorkerStatus result = ElnoRexWorkerStatus.Loading;
        foreach (CropRecordsPCL.Models.ElnoRex.ElnoRexWorker worker in workers) {
            ElnoRexWorkerStatus status = EvaluateWorkerStatus(worker);
            switch (status) {
                case ElnoRexWorkerStatus.Overloaded:
                case ElnoRexWorkerStatus.Stalled:
                case ElnoRexWorkerStatus.Processing:
                case ElnoRexWorkerStatus.Loading:
                    result = status;
                    break;
                default:
                    result = ElnoRexWorkerStatus.Loading;
                    break;
            }
        }
        return result;
    }

}
