/*
 * Lists the column layout of a soil test import format chosen by its display name. SetField maps
 * the name to one SoilTestFormat subclass and clears Rows. It then adds one row view model per
 * entry in that format's ColumnHeaderList, in list order, so the bound view shows each column's
 * name, its spreadsheet column letter and its target database column. The user, repository and
 * service provider arrive through the constructor. Only the service provider is used after
 * construction, to resolve a SoilTestImporter on each SetField call.
 */
using System;
using System.ComponentModel;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.SoilTest.Formats;

using Microsoft.Extensions.DependencyInjection;
using CropRecordsClientDB;
using System.Collections.Concurrent;

namespace DalbeZo.Views.SoilTests.SoilTestFormatDetails
{
    [CropRecordsPCL.SRDITransient]
    public class SoilTestFormatDetails_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(SoilTestFormatDetails_View);
        }
        CropRecordsPCL.Models.IClientDeviceUser _clientDeviceUser;
        readonly CropRecordsPCL.Models.ISoilTestSampleNameRepository _soilTestSampleNameRepository;
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// BindingList raises ListChanged on each Add and Remove, so a bound grid follows the
        /// rebuild in SetField one row at a time.
        /// </summary>
        public BindingList<SoilTestFormatDetails_Row_ViewModel> Rows { get; set; } = new();

        public SoilTestFormatDetails_ViewModel(CropRecordsApp app, CropRecordsPCL.Models.IClientDeviceUser clientDeviceUser, CropRecordsPCL.Models.ISoilTestSampleNameRepository soilTestSampleNameRepository,
            IServiceProvider serviceProvider)
        {
            this.App = app;

            _clientDeviceUser = clientDeviceUser;
            _soilTestSampleNameRepository = soilTestSampleNameRepository;
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// May be called more than once; every call rebuilds Rows from scratch for the named
        /// format.
        /// </summary>
        public void SetField(string soilTestFormatType)
        {
            this.HeaderText = soilTestFormatType;


            // GetRequiredService throws if SoilTestImporter is not registered, so SetField fails
            // before Rows is touched. The importer gets null sources, empty strings, the current
            // UTC time and the current local time.
            var soilTestImporter = _serviceProvider.GetRequiredService<SoilTestImporter>();
            soilTestImporter.SetImportDetails(null, null, "", "", "", DateTime.UtcNow, DateTime.Now);

            SoilTestFormat soilTestFormat = null;

            // Matching is exact and case-sensitive on the display string. For example, "APAL 2"
            // with a space matches no case, while "APAL2" does. An unmatched name, or null, leaves
            // soilTestFormat null.
            switch (soilTestFormatType)
            {
                case "A and L 1":
                    soilTestFormat = new SoilTestFormat_AandL();
                    break;
                case "A and L 2":
                    soilTestFormat = new SoilTestFormat_AandL2();
                    break;
                case "A and L 3":
                    soilTestFormat = new SoilTestFormat_AandL3();
                    break;
                case "A and L 4":
                    soilTestFormat = new SoilTestFormat_AandL4();
                    break;
                case "Ag Source":
                    soilTestFormat = new SoilTestFormat_AgSource();
                    break;
                case "Ag Source2":
                    soilTestFormat = new SoilTestFormat_AgSource2();
                    break;
                case "EldafenWDepth":
                    soilTestFormat = new SoilTestFormat_EldafenWDepth();
                    break;
                case "Eldafen":
                    soilTestFormat = new SoilTestFormat_Eldafen();
                    break;
                case "APAL":
                    soilTestFormat = new SoilTestFormat_APAL();
                    break;
                case "APAL2":
                    soilTestFormat = new SoilTestFormat_APAL2();
                    break;
                case "APAL3":
                    soilTestFormat = new SoilTestFormat_APAL3();
                    break;
                case "APAL4":
                    soilTestFormat = new SoilTestFormat_APAL4();
                    break;
                case "APAL5":
                    soilTestFormat = new SoilTestFormat_APAL5();
                    break;
                case "CSBP":
                    soilTestFormat = new SoilTestFormat_CSBP();
                    break;
                case "E Farming Solutions":
                    soilTestFormat = new SoilTestFormat_EFarmingSolutions();
                    break;
                case "Element":
                    soilTestFormat = new SoilTestFormat_Element();
                    break;
                case "Element 2":
                    soilTestFormat = new SoilTestFormat_Element2();
                    break;
                case "Midwest Laboratories":
                    soilTestFormat = new SoilTestFormat_MidwestLaboratories();
                    break;
                case "NutriScan":
                    soilTestFormat = new SoilTestFormat_NutriScan();
                    break;
                case "NutriScan2":
                    soilTestFormat = new SoilTestFormat_NutriScan2();
                    break;
                case "NutriScan3":
                    soilTestFormat = new SoilTestFormat_NutriScan3();
                    break;
                case "NviroTek":
                    soilTestFormat = new SoilTestFormat_NviroTek();
                    break;
                case "PEI Analytical":
                    soilTestFormat = new SoilTestFormat_PEIAnalytical();
                    break;
                case "Radicle Agronomics":
                    soilTestFormat = new SoilTestFormat_RadicleAgronomics();
                    break;
                case "SASRI A1":
                    soilTestFormat = new SoilTestFormat_SASRI_A1();
                    break;
                case "SASRI B1":
                    soilTestFormat = new SoilTestFormat_SASRI_B1();
                    break;
                case "ServiTech":
                    soilTestFormat = new SoilTestFormat_ServiTech();
                    break;
                case "ServiTech 2":
                    soilTestFormat = new SoilTestFormat_ServiTech2();
                    break;
                case "SGS Agrifood 1":
                    soilTestFormat = new SoilTestFormat_SGSAgrifood1();
                    break;
                case "SGS Agrifood 2":
                    soilTestFormat = new SoilTestFormat_SGSAgrifood2();
                    break;
                case "SGS Agrifood 3":
                    soilTestFormat = new SoilTestFormat_SGSAgrifood3();
                    break;
                case "SGS Nitrate Test":
                    soilTestFormat = new SoilTestFormat_SGSNitrateTest();
                    break;
                case "SGS South Africa":
                    soilTestFormat = new SoilTestFormat_SGSSouthAfrica();
                    break;
                case "Synergy AG 1":
                    soilTestFormat = new SoilTestFormat_SynergyAG();
                    break;
                case "Synergy AG 2":
                    soilTestFormat = new SoilTestFormat_SynergyAG2();
                    break;
                case "Synergy AG 3":
                    soilTestFormat = new SoilTestFormat_SynergyAG3();
                    break;
                case "Waypoint":
                    soilTestFormat = new SoilTestFormat_Waypoint();
                    break;
                case "Ward Laboratories":
                    soilTestFormat = new SoilTestFormat_WardLaboratories();
                    break;
                case "Ward Laboratories V2":
                    soilTestFormat = new SoilTestFormat_WardLaboratories_V2();
                    break;
                case "Nutrient Advantage":
                    soilTestFormat = new SoilTestFormat_NutrientAdvantage();
                    break;
                case "Harris Laboratories":
                    soilTestFormat = new SoilTestFormat_Harris();
                    break;
                case "Great Soils Agri":
                    soilTestFormat = new SoilTestFormat_GreatSoilsAgri();
                    break;
            }

            // Runs whether or not a format matched. An unknown name therefore ends with the list
            // as this call leaves it, and no rows from an earlier call are kept alongside new
            // ones.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(this.Rows);

            if (soilTestFormat != null)
            {
                // Numbering starts at 1 and goes up once per header, so the third column header is
                // passed rowNumber 3.
                int rowNumber = 1;

                foreach (var ch in soilTestFormat.ColumnHeaderList)
                {
                    var svm = new SoilTestFormatDetails_Row_ViewModel();
                    // The database column is stored as its ToString text, so the row shows
                    // whatever string form that value gives.
                    svm.SetField(ch.ColumnName, ch.SoilTestDBColumn.ToString(), rowNumber);

                    this.Rows.Add(svm);
                    rowNumber++;
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
