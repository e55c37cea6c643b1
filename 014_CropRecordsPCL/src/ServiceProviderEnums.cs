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

    // registers the class as a singleton both as itself and as its interfaces
    [AttributeUsage(AttributeTargets.Class)]
    public class SRDISingletonAndAsInterfaces : Attribute
    {

    }

    // scans the assembly for classes with this attribute and registers them as transient in the service provider
    [AttributeUsage(AttributeTargets.Class)]
    public class SRDITransient : Attribute
    {

    }

    // another name of SRDITransient that screens of the desktop program carry; the scan finds it as SRDITransient
    public class BRAMETORTransient : SRDITransient
    {

    }

    // runs through and registers the the class as the interfaces in the service provider as Transient
    [AttributeUsage(AttributeTargets.Class)]
    public class SRDITransientAsInterfaces : Attribute
    {

    }




    /// <summary>
    /// Only tags a class; the loaders do not read it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SRViewModel : Attribute
    {

    }
    // a repository, registered as a singleton as itself and as its interfaces
    [AttributeUsage(AttributeTargets.Class)]
    public class SRRepo : Attribute
    {

    }
}
