using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CropRecordsPCL.GIS.MultiKMZExport {
	
	// NOTE: Generated code may require at least .NET Framework 4.5 or .NET Core/Standard 2.0.
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
	public partial class PAMDataset {
		
		private string sRSField;
		
		private string geoTransformField;
		
		private PAMDatasetMetadata[] metadataField;
		
		/// <remarks/>
		public string SRS {
			get {
				return this.sRSField;
			}
			set {
				this.sRSField = value;
			}
		}
		
		/// <remarks/>
		public string GeoTransform {
			get {
				return this.geoTransformField;
			}
			set {
				this.geoTransformField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Metadata")]
		public PAMDatasetMetadata[] Metadata {
			get {
				return this.metadataField;
			}
			set {
				this.metadataField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public partial class PAMDatasetMetadata {
		
		private PAMDatasetMetadataMDI _mDIField;
		
		private string _domainField;
		
		/// <remarks/>
		public PAMDatasetMetadataMDI MDI {
			get {
				return this._mDIField;
			}
			set {
				this._mDIField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string domain {
			get {
				return this._domainField;
			}
			set {
				this._domainField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public partial class PAMDatasetMetadataMDI {
		
		private string _keyField;
		
		private string _valueField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string key {
			get {
				return this._keyField;
			}
			set {
				this._keyField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value {
			get {
				return this._valueField;
			}
			set {
				this._valueField = value;
			}
		}
	}
}
