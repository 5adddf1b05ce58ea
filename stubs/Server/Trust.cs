// The school server's answers for the HR-Head's and the Trust's screens: the institutes a user sees, an institute's
// employee attendance on a day, and the Trust dashboard's figures: the day's fee collections by head and by institute,
// admissions per institute in a year, income and expenses, and the day's table history.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using ZensaVik.Models;

namespace ZensaVik.Server
{
    public partial class SchoolServer
    {
        /// <summary>The institute a student studies at, through the student's class.</summary>
        long TrustInst(long studentId) => (long)Rows("Classes").First(c => (long)c["Class_ID"] == (long)FeeStudent(studentId)["Class_ID"])["Inst_ID"];

        /// <summary>The fee payments made on a day, at every institute or at one.</summary>
        List<JObject> TrustPayments(DateTime? date, long? instId = null) =>
            Rows("FeesPayments").Where(p => ((DateTime)p["Date"]).Date == date && (instId == null || TrustInst((long)p["Student_ID"]) == instId)).ToList();

        /// <summary>The collections of the payments by head; forms sold and registrations are the admission (OA) receipts.</summary>
        static Financial_Statistics_Date TrustFigures(List<JObject> payments)
        {
            decimal Head(string head) => payments.Where(p => (string)p["Head"] == head).Sum(p => (decimal)p["Total_Paid"]);
            var admissions = payments.Where(p => (string)p["Head"] == "OA").ToList();
            return new Financial_Statistics_Date
            {
                Fees_Collection_Main_Date = Head("Main"),
                Fees_Collection_Misc_Date = Head("Misc"),
                Fees_Collection_OA_Date = Head("OA"),
                Fees_Collection_Open_Date = Head("Open"),
                Fees_Collection_Hostel_Date = Head("Hostel"),
                Fees_Collection_Trasnport_Date = Head("Transport"),
                OA_Form_Sold_Date = admissions.Count,
                OA_Registrations_Date = admissions.Select(p => (long)p["Student_ID"]).Distinct().Count(),
                Currency_Symbol = "Rs. "
            };
        }

        /// <summary>A Trust user sees every institute; anyone else only their own.</summary>
        List<InstituteInfo> MobileApp_Api_CMR_GetInsList(Call call)
        {
            var user = Rows("Users").First(u => (long)u["User_Id"] == call.Long("User_ID"));
            var trust = (string)Role((long)user["Role_ID"])["Role_Name"] == "Trust";
            return As<InstituteInfo>(Rows("Institutes").Where(i => trust || (long)i["Inst_ID"] == (long?)user["Inst_ID"]));
        }

        List<CustomEmployeeAttendance> MobileApp_Api_HRMS_GetEmployeeAttendance_Inst(Call call) =>
            Rows("EmployeeAttendance").Select(r => new AttendanceDay(r))
                .Where(d => d.Date == call.Date("Date") && (long)Row("Employees", "Employee_ID", (long)d.Row["Employee_ID"])["Inst_ID"] == call.Long("Inst_ID"))
                .OrderBy(d => (long)d.Row["Employee_ID"])
                .Select(d =>
                {
                    var day = d.Row.ToObject<CustomEmployeeAttendance>();
                    var employee = Row("Employees", "Employee_ID", day.Employee_ID);
                    day.Employee_Name = (string)employee["Employee_Name"];
                    day.Employee_Code = (string)employee["Employee_Code"];
                    day.From_Time_String = d.From?.ToString("HH:mm");
                    day.To_Time_String = d.To?.ToString("HH:mm");
                    day.Total_Hours_Time_Format = d.Worked?.ToString("hh\\:mm");
                    day.Is_Absent = d.Status == "Absent";
                    return day;
                }).ToList();

        Financial_Statistics_Date MobileApp_Api_Trust_Get_Financial_Statistics_Date(Call call)
        {
            var day = TrustFigures(TrustPayments(call.Date("Date")));
            day.Date = call.Date("Date");
            return day;
        }

        List<Financial_Statistics_Date_Inst> MobileApp_Api_Trust_Get_Financial_Statistics_Date_Inst(Call call) =>
            Rows("Institutes").Select(i =>
            {
                var day = TrustFigures(TrustPayments(call.Date("Date"), (long)i["Inst_ID"]));
                return new Financial_Statistics_Date_Inst
                {
                    Inst_FullName = (string)i["Inst_FullName"],
                    Inst_Title = (string)i["Inst_ShortName"],
                    Fees_Collection_Main_Date_Inst = day.Fees_Collection_Main_Date,
                    Fees_Collection_Misc_Date_Inst = day.Fees_Collection_Misc_Date,
                    Fees_Collection_OA_Date_Inst = day.Fees_Collection_OA_Date,
                    Fees_Collection_Open_Date_Inst = day.Fees_Collection_Open_Date,
                    Fees_Collection_Hostel_Date_Inst = day.Fees_Collection_Hostel_Date,
                    Fees_Collection_Trasnport_Date_Inst = day.Fees_Collection_Trasnport_Date,
                    OA_Form_Sold_Date_Inst = day.OA_Form_Sold_Date,
                    OA_Registrations_Date_Inst = day.OA_Registrations_Date,
                    Currency_Symbol = day.Currency_Symbol
                };
            }).ToList();

        /// <summary>The students admitted in the year, counted per institute; none for a year not held.</summary>
        List<Custom_Inst_AY_Student_Count> MobileApp_Api_Trust_Get_Inst_AY_STudent_Count(Call call)
        {
            if (Row("AcademicYears", "AY_ID", call.Long("AY_ID")) == null)
                return new List<Custom_Inst_AY_Student_Count>();
            return Rows("Institutes").Select(i => new Custom_Inst_AY_Student_Count
            {
                Inst_FullName = (string)i["Inst_FullName"],
                Inst_Title = (string)i["Inst_ShortName"],
                AY_Caption = FeeYear(call.Long("AY_ID")),
                Count = Rows("Students").Count(s => (long)s["AY_ID"] == call.Long("AY_ID") && TrustInst((long)s["Student_ID"]) == (long)i["Inst_ID"])
            }).ToList();
        }

        /// <summary>
        /// The day's income (the fees collected and the approved receipt vouchers) and expenses (the approved payment vouchers).
        /// </summary>
        Financial_Statistics_Date MobileApp_Api_Trust_Get_FA_Statistics(Call call)
        {
            var day = TrustFigures(TrustPayments(call.Date("Date")));
            var vouchers = Rows("AccountVouchers").Where(v => ((DateTime)v["Date"]).Date == call.Date("Date") && (string)v["Status"] == "Approved").ToList();
            decimal Vouchers(string type) => vouchers.Where(v => (string)v["Voucher_Type"] == type).Sum(v => (decimal)v["Amount"]);
            day.Date = call.Date("Date");
            day.Income_FA = Vouchers("Receipt");
            day.Expense_FA = Vouchers("Payment");
            day.Total_Income = day.Fees_Collection_Main_Date + day.Fees_Collection_Misc_Date + day.Fees_Collection_OA_Date + day.Fees_Collection_Open_Date
                + day.Fees_Collection_Hostel_Date + day.Fees_Collection_Trasnport_Date + day.Income_FA;
            return day;
        }

        /// <summary>The tables the day's history counts: table, name shown, key, date column, status column.</summary>
        static readonly string[][] HistoryTables =
        {
            new[] { "FeesPayments", "Fees Receipts", "Fee_Receipt_ID", "Date", "Voucher_Status" },
            new[] { "AccountVouchers", "Account Vouchers", "Voucher_ID", "Date", "Status" },
            new[] { "EmployeeAttendance", "Employee Attendance", "Att_Employee_ID", "Attendance_Date", "Status" },
            new[] { "LeaveApplications", "Leave Applications", "Leave_Application_ID", "Application_Date", "Status" },
            new[] { "CompOffApplications", "Comp. Off Applications", "Comp_Off_ID", "Application_Date", "Status" },
            new[] { "ODRequests", "OD Requests", "HR_OD_Duty_ID", "Request_Date", "Status" }
        };

        /// <summary>Per table, the rows entered on the day, and of those the ones since deleted or cancelled.</summary>
        List<Custom_Table_History> MobileApp_Api_Trust_Get_Transation_History(Call call) =>
            HistoryTables.Select((t, i) =>
            {
                var rows = Rows(t[0]).Where(r => ((DateTime?)r[t[3]])?.Date == call.Date("Date")).ToList();
                return new Custom_Table_History
                {
                    Sr_No = i + 1,
                    Table_Name = t[0],
                    User_Friendly_Name = t[1],
                    PK_Field = t[2],
                    AddCount = rows.Count,
                    DeleteCount = rows.Count(r => (string)r[t[4]] == "Deleted"),
                    CancelCount = rows.Count(r => (string)r[t[4]] == "Cancelled")
                };
            }).ToList();
    }
}
