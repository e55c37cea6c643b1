/*
 * Event arguments that add an address ID, empty by default, to the base arguments.
 */
using System;

namespace CropRecordsClientDB;
public class Address_EventArgs : CR_EventArgs
{
    public Guid AddressID = Guid.Empty;
}
