/*
 * Shows a fixed, in-code set of student leave applications in the page's list view. The list is
 * built when the page object is created. The constructor then loads the XAML layout and hands a
 * copy of that list to the view.
 */
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance_Student_Leave : ContentPage
    {
        /// <summary>
        /// Row type for one leave request. Every property is a plain string, so the dates are
        /// display text, not parsed values.
        /// </summary>
        public class Student_Leave_Applications
        {
            public string GRNo { get; set; }

            public string Student_Name { get; set; }

            public string Class { get; set; }

            public string Leave_Type { get; set; }

            /// <summary>
            /// None of the entries in obj sets this property, so it stays null in all six rows.
            /// </summary>
            public string Date_Of_Application { get; set; }

            public string From_Date { get; set; }

            public string To_Date { get; set; }
        }
        /// <summary>
        /// The constructor gives the view a copy of this list, so entries added to it later don't
        /// appear on screen.
        /// </summary>
        public List<Student_Leave_Applications> obj = new List<Student_Leave_Applications>()
                {
                new Student_Leave_Applications {GRNo ="STU202201" , Student_Name = "Albert Einstein" , Leave_Type = "Sick Leave" , Class = "First Year-A" , From_Date = "17 Jan, 2022" , To_Date = "20 Jan, 2022"},
                new Student_Leave_Applications {GRNo ="STU202202" , Student_Name = "Marie Curie" , Leave_Type = "Sick Leave" , Class = "First Year-B" , From_Date = "17 Jan, 2022" , To_Date = "20 Jan, 2022"},
                new Student_Leave_Applications {GRNo ="STU202203" , Student_Name = "Isaac Newton" , Leave_Type = "Casual Leave" , Class = "First Year-C" , From_Date = "17 Jan, 2022" , To_Date = "20 Jan, 2022"},
                new Student_Leave_Applications {GRNo ="STU202204" , Student_Name = "Charles Darwin" , Leave_Type = "Sick Leave" , Class = "Second Year-A" , From_Date = "17 Jan, 2022" , To_Date = "20 Jan, 2022"},
                new Student_Leave_Applications {GRNo ="STU202205" , Student_Name = "Nikola Tesla" , Leave_Type = "Casual Leave" , Class = "Second Year-A" , From_Date = "17 Jan, 2022" , To_Date = "20 Jan, 2022"},
                new Student_Leave_Applications {GRNo ="STU202206" , Student_Name = "Ada Lovelace" , Leave_Type = "Sick Leave" , Class = "Third Year-C" , From_Date = "17 Jan, 2022" , To_Date = "20 Jan, 2022"},

                };
        public Attendance_Student_Leave()    
        {
            InitializeComponent();
            // This must run after InitializeComponent, because lst_Student_Leaves is only set by
            // the generated XAML loading. ToList creates a new list from obj.
            lst_Student_Leaves.ItemsSource = obj.ToList<Student_Leave_Applications>();
            
        }
    }
}
