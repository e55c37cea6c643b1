/*
 * Declares two class-level attributes that each store one object name string given to the
 * constructor and differ only in their type names. Each may appear at most once on a class, and
 * neither is inherited by subclasses.
 */
using System;


using CropRecordsPCL;
using CropRecordsClientDB;
using CropRecordsClientDB.Models;

using CropRecordsPCL.Models;

using CropRecordsPCL.ServerConnection;

namespace CropRecordsClientDB
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class Attribute_SyncObjectName_Received : Attribute
    {
        public Attribute_SyncObjectName_Received(string objectName)
        {
            ObjectName = objectName;
        }
        /// <summary>
        /// Read-only after construction, holding whatever string was passed, null included.
        /// </summary>
        public string ObjectName { get; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class Attribute_SyncObjectName_Revision : Attribute
    {
        public Attribute_SyncObjectName_Revision(string objectName)
        {
            ObjectName = objectName;
        }
        public string ObjectName { get; }
    }



}
