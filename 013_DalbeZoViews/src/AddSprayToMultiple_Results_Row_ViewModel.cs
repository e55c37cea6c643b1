/*
 * Shows one created field work order as a results row, with field, crop, acreage, priority,
 * approval and a list of product rows. setFieldWorkOrder must run before a binding sets Priority
 * or Approved, because both setters reload and save the stored work order. Loading writes the
 * priority and approval backing fields directly, so change notifications are raised without
 * writing back. Dispose clears the product list before the base dispose.
 */
using DalbeZo.Views;
using CropRecordsPCL;
using CropRecordsClientDB;
using System.ComponentModel;
using DalbeZo.Views.MainWPF.TabbedView;
using System.Windows;
using CropRecordsWPF;
using System.Windows.Controls;

namespace DalbeZo.Views
{
    public class AddSprayToMultiple_Results_Row_ViewModel : ViewModelBase
    {

        public string FieldName { get; set; }
        public string Acres { get; set; }
        public string Crop { get; set; }
        public FieldWorkOrder fieldWorkOrder;


        /// <summary>
        /// The setter reloads the work order before comparing, so it saves only when the stored
        /// priority differs from the new value. A binding that echoes the same value causes no
        /// write.
        /// </summary>
        private string priority;
        public string Priority
        {
            get { return priority; }
            set
            {
                priority = value;
                OnPropertyChanged("Priority");
                fieldWorkOrder.Reload();
                if (fieldWorkOrder.PriorityString != priority)
                {
                    fieldWorkOrder.PriorityString = priority;
                    fieldWorkOrder.Save();
                }
            }
        }
        public BindingList<AddSprayToMultiple_Results_Row_Product_ViewModel> Products {get; set;}

        private bool approved;
        /// <summary>
        /// Approval is written to the consultant flag when the farm contact is a consultant,
        /// otherwise to the farmer flag when the contact is a farmer. Consultant wins if both are
        /// true. A contact that is neither gets no save, although the row value still changes.
        /// </summary>
        public bool Approved
        {
            get { return approved; }
            set
            {
                approved = value; OnPropertyChanged("Approved");
                IsApprovedSave();
                fieldWorkOrder.Reload();
                if (fieldWorkOrder.FarmContact.IsConsultant)
                {
                    if (fieldWorkOrder.ApprovedByConsultant != approved)
                    {
                        fieldWorkOrder.ApprovedByConsultant = approved;
                        fieldWorkOrder.Save();
                    }
                }
                else if (fieldWorkOrder.FarmContact.IsFarmer)
                {
                    if (fieldWorkOrder.ApprovedByFarmer != approved)
                    {
                        fieldWorkOrder.ApprovedByFarmer = approved;
                        fieldWorkOrder.Save();
                    }
                }
            }
        }

        public AddSprayToMultiple_Results_Row_ViewModel()
        {
            Products = new BindingList<AddSprayToMultiple_Results_Row_Product_ViewModel>();
            approved = false;
        }

        /// <summary>
        /// Acres uses one decimal, so 12.46 shows as "12.5 acres". The method adds one product
        /// view-model for each work order product, appending to Products.
        /// </summary>
        public void setFieldWorkOrder( CropRecordsApp app, FieldWorkOrder fieldWorkOrder)
        {
            App = app;
            // save this record
            this.fieldWorkOrder = fieldWorkOrder;

            FieldName = fieldWorkOrder.CropPlanting.Field.FieldName;
            Crop = fieldWorkOrder.CropPlanting.CropsAndVarietiesPlantedString();
            Acres = fieldWorkOrder.Acres.ToString("0.#") + " acres";

            // Assigning the backing field skips the setter's reload and save while the row loads.
            priority = fieldWorkOrder.PriorityString.ToString();
            this.RaisePropertyChanged("Priority");


            foreach(FieldWorkOrderProduct fieldworkorderproduct in FieldWorkOrder_Manager.FieldWorkOrderProducts(fieldWorkOrder))
            {
                AddSprayToMultiple_Results_Row_Product_ViewModel product = new AddSprayToMultiple_Results_Row_Product_ViewModel();
                product.SetFieldWorkOrderProduct(App, fieldworkorderproduct,fieldWorkOrder);
                this.Products.Add(product);
            }
            // The row shows as approved when either flag is set, so a farmer-only approval still
            // shows checked. Writing it back through the setter updates just one flag, chosen by
            // contact type.
            approved = fieldWorkOrder.ApprovedByConsultant || fieldWorkOrder.ApprovedByFarmer;
            this.RaisePropertyChanged("Approved");


        }
        public void IsApprovedSave()
        {
         
                    
        }

        /// <summary>
        /// Product rows are cleared before the base dispose.
        /// </summary>
        public override void Dispose()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<AddSprayToMultiple_Results_Row_Product_ViewModel>(Products);
            base.Dispose();
        }

    }
}
