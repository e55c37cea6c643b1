/*
 * Wraps one user awaiting deletion approval so it can be shown as a list row. The constructor
 * keeps the user object and builds one contact row model for each of the user's contacts, in their
 * given order. ErrorMsg starts empty, and the approve command writes to it when the server rejects
 * the approval.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsCore;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.AdminApproveUserDeletion
{
    public class ApproveUserDeletion_Row_View_ViewModel : ViewModelBase
    {
        public UserDeletionApproval_DataObj UserForDeletion{ get; set; }
        public BindingList<ContactRow_ViewModel> ContactRowViewModels { get; set; } = new BindingList<ContactRow_ViewModel>();
        public string ErrorMsg { get; set; } = "";

        public ApproveUserDeletion_Row_View_ViewModel(UserDeletionApproval_DataObj user)
        {
            UserForDeletion = user;

            // The loop reads user.Contacts without a null check, so callers must supply a non-null
            // contact list.
            foreach(userDeletionContact d in user.Contacts)
            {
                ContactRowViewModels.Add(new ContactRow_ViewModel(d));
            }

        }
    }    
}
