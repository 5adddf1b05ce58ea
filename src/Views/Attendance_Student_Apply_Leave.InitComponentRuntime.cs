/*
 * Builds the leave-application page at runtime by loading its XAML into this instance, then
 * storing the named controls (date pickers, their buttons, combo boxes, an entry and an editor) in
 * the page's fields.
 */
namespace ZensaVik.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    public partial class Attendance_Student_Apply_Leave : global::Xamarin.Forms.ContentPage {
        
        private void __InitComponentRuntime() {
            // This must run first, because the named elements only exist once the XAML is loaded,
            // so the lookups below would otherwise find nothing.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::ZensaVik.Views.Attendance_Student_Apply_Leave));
            FromDatePicker = this.FindByName<global::Syncfusion.XForms.Pickers.SfDatePicker>("FromDatePicker");
            ToDatePicker = this.FindByName<global::Syncfusion.XForms.Pickers.SfDatePicker>("ToDatePicker");
            FromDate_PickerButton = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("FromDate_PickerButton");
            ToDate_PickerButton = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("ToDate_PickerButton");
            LeaveType_Picker = this.FindByName<global::Syncfusion.XForms.ComboBox.SfComboBox>("LeaveType_Picker");
            LeaveDuration_Picker = this.FindByName<global::Syncfusion.XForms.ComboBox.SfComboBox>("LeaveDuration_Picker");
            Reason_Entry = this.FindByName<global::Xamarin.Forms.Entry>("Reason_Entry");
            // Each lookup string must match the element's name in the XAML exactly, spelling
            // included.
            Applicaton_Text_Editor = this.FindByName<global::Xamarin.Forms.Editor>("Applicaton_Text_Editor");
        }
    }
}
