/*
 * Declares income and expense rates for one farm and crop year, stored as a JSON string, with
 * creating and modifying user Guids and long created and updated dates. IYppIncomeExpenseRates
 * adds a read-only ExistsInDatabase flag.
 */
using System;

namespace CropRecordsPCL.Models;

public interface IYppIncomeExpenseRatesProperties
{
    public Guid YppIncomeExpenseRatesId { get; set; }
    public Guid FarmId { get; set; }
    public int CropYear { get; set; }
    public string Description { get; set; }
    public string YppIncomeExpenseRatesJson { get; set; }
    public Guid CreatedByUserId { get; set; }
    public Guid ModifiedByUserId { get; set; }
    public long CreatedDate { get; set; }
    public long UpdatedDate { get; set; }
}

public interface IYppIncomeExpenseRates : IYppIncomeExpenseRatesProperties
{
    public bool ExistsInDatabase { get; }
}
