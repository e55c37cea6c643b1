namespace CropRecordsPCL.Models.Spraying;

/// <summary>
/// Pairs a rate with the total it implies, so one object can carry both sides of the conversion.
/// </summary>
public class RateAndTotal
{
    public StandardRateStub Rate = new StandardRateStub();
    public RateTotal Total = new RateTotal();
}

/// <summary>
/// Unit and quantity are kept separate so totals can be converted back to a rate by unit name.
/// </summary>
public class RateTotal
{
    public string TotalQuantityUnit = "";
    public double TotalQuantityOfProduct = 0;
}

// use this instead of MaxRate so that we can properly split the rates and units
public class StandardRateStub
{
    public string RateUnit = "";
    public double Rate = 0;
}
