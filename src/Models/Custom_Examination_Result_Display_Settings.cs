/*
 * Describes one result-display entry for a student: identity fields, the institute, program, year,
 * class and semester ids, a Display_From to Display_To window, and ReportURL and
 * Result_ReportName. It carries no JSON attributes, so a serializer binds it by property name.
 */
using System;

namespace ZensaVik.Models
{
    public class Custom_Examination_Result_Display_Settings
    {
        public Int64? Exam_Result_Display_ID { get; set; }
        public string GR_No { get; set; }
        public string Student_Name { get; set; }
        public string Role { get; set; }
        /// <summary>
        /// Both bounds are nullable; nothing here checks that Display_From comes before Display_To.
        /// </summary>
        public DateTime? Display_From { get; set; }
        public DateTime? Display_To { get; set; }
        public Int64? Student_ID { get; set; }
        public Int64? Allocation_ID { get; set; }
        public string Roll_No { get; set; }
        public string Semester_Name { get; set; }
        public Int64? Inst_ID { get; set; }
        public Int64? Program_ID { get; set; }
        public Int64? AY_ID { get; set; }
        public Int64? Class_ID { get; set; }
        public Int64? Semester_ID { get; set; }
        public string Student_Photo { get; set; }
        public string Class_Name { get; set; }
        public string Academic_Year_Caption { get; set; }
        public string ReportURL { get; set; }
        public string Result_ReportName { get; set; }
        public string Subject_Name { get; set; }
        public string ColorScheme_SubjectType { get; set; }
    }
}
