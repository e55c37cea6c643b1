namespace DalbeZo.Views
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using DalbeZo.Views.UserView.UserViewWPF;
    using CropRecordsClientDB;

    public class User_View2 : CRUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private UserView_View_ViewModel? viewModel;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.userView_View1 = new UserView_View();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(52, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 1;
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(998, 539);
            this.elementHost1.TabIndex = 2;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.userView_View1;
            // 
            // User_View2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.label1);
            this.Name = "User_View2";
            this.Size = new System.Drawing.Size(998, 539);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public override void BackButtonPressed()
        {
            App.Display_PickUser_View();
        }

        public override void UpButtonPressed()
        {
            App.SaveNavigationState();
            App.Display_PickUser_View();
        }
        public override void ForwardButtonPressed()
        {
            App.NavigateForward();
        }

        private System.Windows.Forms.Label label1;

        public User_View2()
        {
            InitializeComponent();
        }

        public override FarmAndFieldPicker.FarmAndFieldPickerMode FarmAndFieldPickerMode()
        {
            return FarmAndFieldPicker.FarmAndFieldPickerMode.None;
        }

        public override void RefreshData(string ScreenParameter)
        {
            var clientDeviceUser = App.NavigationState.ClientDeviceUser;
            clientDeviceUser.Reload();

            var currentUser = clientDeviceUser.CurrentUser;
            viewModel = currentUser.ServiceProvider.GetService(typeof(UserView_View_ViewModel)) as UserView_View_ViewModel;
            userView_View1.DataContext = viewModel;

            App.Data.SelectedClientDeviceUser = clientDeviceUser;
            App.NavigationState.ClientDeviceUser = App.NavigationState.ClientDeviceUser;

            viewModel!.SetApp(App);
        }

        public override void CleanUp()
        {
            viewModel?.Dispose();
        }

        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private UserView_View userView_View1;
    }
}
