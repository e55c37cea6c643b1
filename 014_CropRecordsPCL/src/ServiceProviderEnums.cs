namespace CropRecordsPCL
{
    // scans the assembly for classes with this attribute and registers them as a singleton in the service provider
    [AttributeUsage(AttributeTargets.Class)]
    public class SRDISingleton : Attribute
    {

    }

    // runs through and registers the the class as the interfaces in the service provider
    [AttributeUsage(AttributeTargets.Class)]
    public class SRDISingletonAsInterfaces : Attribute
    {

    }

    /// <summary>
    /// None of the four scans in GenericServiceProviderLoader looks for this attribute, so it adds
    /// no registration there.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SRDISingletonAndAsInterfaces : Attribute
    {

    }

    // scans the assembly for classes with this attribute and registers them as transient in the service provider
    [AttributeUsage(AttributeTargets.Class)]
    public class SRDITransient : Attribute
    {

    }

    // runs through and registers the the class as the interfaces in the service provider as Transient
    [AttributeUsage(AttributeTargets.Class)]
    public class SRDITransientAsInterfaces : Attribute
    {

    }




    /// <summary>
    /// These two markers are not read by the loaders here; they only tag classes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SRViewModel : Attribute
    {

    }
    [AttributeUsage(AttributeTargets.Class)]
    public class SRRepo : Attribute
    {

    }
}
