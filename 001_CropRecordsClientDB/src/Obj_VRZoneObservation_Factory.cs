using CropRecordsPCL;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
	// Please read the documentation before doing any work with the sync system

	// This is a workaround to allowing the Obj_VRZoneObservation_V1_Factory to be created as a singleton object, without marking the object
	// as a singleton, which wont work with the class being added to both platforms. https://forums.xamarin.com/discussion/109820/which-is-best-way-to-differentiate-xamarin-droid-and-xamarin-ios
	// Do not create ANY methods and objects in this object. Instead in anything in the  VRZoneObservation To asf Obj_VRZoneObservation_V1_Factory
	[Attribute_SyncObjectName_Received("vrzoneobservation")]
	[SRDISingleton]
	internal class Obj_VRZoneObservation_Factory : IObj_Factory
	{
		private Obj_VRZoneObservation_V1_Factory asf;

		public Obj_VRZoneObservation_Factory(Obj_VRZoneObservation_V1_Factory obj_VRZoneObservation_V1_Factory)
		{
			asf = obj_VRZoneObservation_V1_Factory;
		}

		/// <summary>
		/// Only forwards to the shared V1 factory, which holds all the conversion logic.
		/// </summary>
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
		{
			return asf.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}
}
