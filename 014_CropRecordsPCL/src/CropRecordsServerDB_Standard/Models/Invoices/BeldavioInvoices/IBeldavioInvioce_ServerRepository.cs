/*
 * Server-side lookup that returns the IBeldavioInvoice records for one farm, selected by the
 * farm's Guid, as a list.
 */
using CropRecordsPCL.Models.Invoices;
using System;
using System.Collections.Generic;

namespace CropRecordsServerDB_Standard.Models.Invoices.BeldavioInvoices;

public interface IBeldavioInvioce_ServerRepository
{
	List<IBeldavioInvoice> GetBeldavioInvoices_ByFarmId(Guid farmId);
}
