/*
 * Abstract machine CSV row: subclasses supply MachineValue and ApplyTo, and CanApply lets them
 * skip values the parser marks as ignorable.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.TelveVex.Data.Parser;
using ValueOf;

namespace CropRecordsPCL.TelveVex.Data.Machine.Base;

public abstract class TelveVexMachineOutput : SampleOutput
{
    public abstract int                    MachineValue { get; }
    public abstract ISoilTestProperties    ApplyTo(ISoilTestProperties target);

    protected bool CanApply(double value)
    {
        return !TelveVexMachineDataParser.IsIgnorableMachineValue(value);
    }
}
