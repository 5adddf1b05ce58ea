// The school server's answers for an employee's HR: leave balances and applications, the month's attendance,
// comp-off, OD requests, payslips, and the report viewer's page for the salary advice and certificate.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using ZensaVik.Models;

namespace ZensaVik.Server
{
    public partial class SchoolServer
    {
        static string HrDate(DateTime? date) => date?.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

        // ---- leaves ----

        decimal LeaveDays(long? allocationId, string status) =>
            Rows("LeaveApplications").Where(a => (long?)a["Leave_Allocation_ID"] == allocationId && (string)a["Status"] == status).Sum(a => (decimal)a["Numberof_Days"]);

        /// <summary>An allocation with its leave type and what is taken (approved), pending and left.</summary>
        LeaveBalanceSummary LeaveBalance(JObject allocation)
        {
            var balance = allocation.ToObject<LeaveBalanceSummary>();
            var type = Rows("LeaveTypes").First(t => (long)t["Leave_Type_ID"] == balance.Leave_Type_ID);
            var employee = Row("Employees", "Employee_ID", balance.Employee_ID);
            balance.Leave_Type = (string)type["Leave_Type"];
            balance.Leave_Type_Short_Name = (string)type["Leave_Type_Short_Name"];
            balance.Employee_Code = (string)employee["Employee_Code"];
            balance.Employee_Name = (string)employee["Employee_Name"];
            balance.From_Date_String = HrDate(balance.From_Date);
            balance.To_Date_String = HrDate(balance.To_Date);
            balance.Taken = LeaveDays(balance.Leave_Allocation_ID, "Approved");
            balance.Pending_ForApproval = LeaveDays(balance.Leave_Allocation_ID, "Pending");
            balance.Balanced = balance.Assigned - balance.Taken - balance.Pending_ForApproval;
            return balance;
        }

        List<LeaveBalanceSummary> MobileApp_Api_HRMS_GetEmpLeaveBalanceSummary(Call call) =>
            Rows("LeaveAllocations").Where(a => (long?)a["Employee_ID"] == call.Long("Employee_ID")).Select(LeaveBalance).ToList();

        List<HR_Custom_LeaveApplications> MobileApp_Api_HRMS_GetEmpLeaveApplications(Call call) =>
            Rows("LeaveApplications").Where(a => (long?)a["Employee_ID"] == call.Long("Employee_ID")).Select(a =>
            {
                var application = a.ToObject<HR_Custom_LeaveApplications>();
                var balance = LeaveBalance(Rows("LeaveAllocations").First(l => (long)l["Leave_Allocation_ID"] == application.Leave_Allocation_ID));
                application.Leave_Type = balance.Leave_Type;
                application.Leave_Type_Short_Name = balance.Leave_Type_Short_Name;
                application.Employee_Code = balance.Employee_Code;
                application.Employee_Name = balance.Employee_Name;
                application.From_Date_String = HrDate(application.From_Date);
                application.To_Date_String = HrDate(application.To_Date);
                return application;
            }).ToList();

        /// <summary>
        /// Counts the days from From_Date to To_Date, less half a day when the leave starts in the second half or
        /// ends in the first, and refuses more than the allocation has left.
        /// </summary>
        Custom_PostStatus MobileApp_Api_HRMS_AddHR_Leave_Application(Call call)
        {
            var allocation = Rows("LeaveAllocations").FirstOrDefault(a => (long)a["Leave_Allocation_ID"] == call.Long("Leave_Allocation_ID"));
            DateTime? from = call.Date("From_Date"), to = call.Date("To_Date");
            if (allocation == null || from == null || to == null || to < from)
                return new Custom_PostStatus { Status = false, Message = "The To date must not be before the From date." };
            var days = (decimal)(to.Value - from.Value).TotalDays + 1
                - (call["Day_Session_From"] == "Second Half" ? 0.5m : 0) - (call["Day_Session_To"] == "First Half" ? 0.5m : 0);
            var balance = LeaveBalance(allocation);
            if (days > balance.Balanced)
                return new Custom_PostStatus { Status = false, Message = "Only " + balance.Balanced.Value.ToString("0.#", CultureInfo.InvariantCulture) + " days of " + balance.Leave_Type + " are left." };
            Add("LeaveApplications", new
            {
                Leave_Application_ID = NextId("LeaveApplications", "Leave_Application_ID"),
                Leave_Allocation_ID = balance.Leave_Allocation_ID,
                Employee_ID = balance.Employee_ID,
                From_Date = from,
                To_Date = to,
                Day_Session_From = call["Day_Session_From"],
                Day_Session_To = call["Day_Session_To"],
                Half_Full_Day = call["Half_Full_Day"],
                Numberof_Days = days,
                Application_Content = call["Application_Content"],
                Application_Date = DateTime.Now,
                Status = "Pending",
                User_ID = call.Long("User_ID")
            });
            return new Custom_PostStatus { Status = true, Message = "Leaves Applied" };
        }

        // ---- attendance ----

        /// <summary>Badge background and text colour of each attendance status.</summary>
        static readonly Dictionary<string, string[]> AttendanceColours = new Dictionary<string, string[]>
        {
            ["Ontime"] = new[] { "#E3F6E3", "#46BF43" },
            ["Late"] = new[] { "#FFF4E0", "#FFA100" },
            ["Absent"] = new[] { "#FDECEA", "#E53935" },
            ["Leave"] = new[] { "#EDE7F6", "#7E57C2" },
            ["Weekly Off"] = new[] { "#E8F1F8", "#6AB0D1" },
            ["Holiday"] = new[] { "#E8F1F8", "#4A8DAE" }
        };

        /// <summary>One day of an employee's attendance, with its in- and out-times and hours worked.</summary>
        class AttendanceDay
        {
            public readonly JObject Row;
            public readonly DateTime Date;
            public readonly DateTime? From, To;
            public readonly string Status;

            public AttendanceDay(JObject row)
            {
                Row = row;
                Date = (DateTime)row["Attendance_Date"];
                From = (DateTime?)row["From_Time"];
                To = (DateTime?)row["To_Time"];
                Status = (string)row["Status"];
            }

            public TimeSpan? Worked => To - From;
        }

        /// <summary>The employee's attendance in the month and year named, or this month when none is named.</summary>
        List<Custom_Attendance_Employee> MobileApp_Api_HRMS_GetEmployeeAttendance_CurrentMonth(Call call)
        {
            var year = call.Long("Year") ?? 0;
            var month = DateTime.TryParseExact(call["Month"], "MMMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out var named) ? named.Month : 0;
            if (year == 0 || month == 0)
            {
                year = Today.Year;
                month = Today.Month;
            }
            var employee = Row("Employees", "Employee_ID", call.Long("Employee_ID"));
            return Rows("EmployeeAttendance").Select(r => new AttendanceDay(r))
                .Where(d => (long?)d.Row["Employee_ID"] == call.Long("Employee_ID") && d.Date.Year == year && d.Date.Month == month)
                .OrderByDescending(d => d.Date)
                .Select(d =>
                {
                    var day = d.Row.ToObject<Custom_Attendance_Employee>();
                    day.Employee_Name = (string)employee["Employee_Name"];
                    day.Date_String = HrDate(d.Date);
                    day.Date_Only = d.Date.Day;
                    day.Month = d.Date.ToString("MMMM", CultureInfo.InvariantCulture);
                    day.Year = d.Date.Year;
                    day.From_Time_String = d.From?.ToString("HH:mm");
                    day.To_Time_String = d.To?.ToString("HH:mm");
                    day.Total_Hours_Time_Format = d.Worked?.ToString("hh\\:mm");
                    day.FirstPunchoftheDay = d.From;
                    day.LastPunchoftheDay = d.To;
                    day.Status_Color = AttendanceColours[d.Status][0];
                    day.ForeColor = AttendanceColours[d.Status][1];
                    day.Is_Absent = d.Status == "Absent";
                    day.Is_Holiday = d.Status == "Holiday";
                    return day;
                }).ToList();
        }

        // ---- comp-off ----

        List<CompOffApplications> MobileApp_Api_HRMS_GetEmpCompOffApplications(Call call)
        {
            var applications = As<CompOffApplications>(Rows("CompOffApplications").Where(c => (long?)c["Employee_ID"] == call.Long("Employee_ID")));
            var employee = Row("Employees", "Employee_ID", call.Long("Employee_ID"));
            applications.ForEach(c =>
            {
                c.Employee_Code = (string)employee["Employee_Code"];
                c.Employee_Name = (string)employee["Employee_Name"];
            });
            return applications;
        }

        /// <summary>
        /// The weekly offs and holidays the employee worked on, long enough for a half or full day off by the
        /// institute's rule, and not applied for yet.
        /// </summary>
        List<ApplicableCompOff> MobileApp_Api_HRMS_GetEmpCompOffApplicable(Call call)
        {
            var employee = Row("Employees", "Employee_ID", call.Long("Employee_ID"));
            var rule = Rows("CompOffRules").First(r => (long)r["Inst_ID"] == (long)employee["Inst_ID"]);
            int full = (int)rule["COFF_Applicable_Hours"], half = (int)rule["COFF_Applicable_Hours_Half_Day"];
            var applied = Rows("CompOffApplications").Select(c => (long?)c["Att_Employee_ID"]).ToList();
            return Rows("EmployeeAttendance").Select(r => new AttendanceDay(r))
                .Where(d => (long?)d.Row["Employee_ID"] == call.Long("Employee_ID") && (d.Status == "Weekly Off" || d.Status == "Holiday")
                    && d.Worked?.TotalHours >= half && !applied.Contains((long)d.Row["Att_Employee_ID"]))
                .OrderByDescending(d => d.Date)
                .Select(d => new ApplicableCompOff
                {
                    Employee_ID = call.Long("Employee_ID"),
                    Att_Employee_ID = (long)d.Row["Att_Employee_ID"],
                    Attendance_Status = d.Status,
                    Attendance_Date = HrDate(d.Date),
                    From_Date = d.From,
                    To_Date = d.To,
                    FromDate = d.From?.ToString("HH:mm"),
                    ToDate = d.To?.ToString("HH:mm"),
                    Total_Hours = Math.Round((decimal)d.Worked.Value.TotalHours, 2),
                    COFF_Applicable_Hours = full,
                    COFF_Applicable_Hours_Half_Day = half,
                    Half_Full_Day = d.Worked.Value.TotalHours >= full ? "Full Day" : "Half Day"
                }).ToList();
        }

        Custom_PostStatus MobileApp_Api_HRMS_AddCompOff(Call call)
        {
            if (Rows("CompOffApplications").Any(c => (long?)c["Att_Employee_ID"] == call.Long("Att_Employee_ID")))
                return new Custom_PostStatus { Status = false, Message = "A Comp. Off is already applied for " + call["Attendance_Date"] + "." };
            var days = decimal.Parse(call["Numberof_Days"], CultureInfo.InvariantCulture);
            Add("CompOffApplications", new
            {
                Comp_Off_ID = NextId("CompOffApplications", "Comp_Off_ID"),
                Inst_ID = call.Long("Inst_ID"),
                Employee_ID = call.Long("Employee_ID"),
                Att_Employee_ID = call.Long("Att_Employee_ID"),
                Attendance_Date = call.Date("Attendance_Date"),
                Attendance_Status = call["Attendance_Status"],
                Half_Full_Day = days >= 1 ? "Full Day" : "Half Day",
                Day_Session = call["Day_Session"],
                Numberof_Days = days,
                Application_Content = call["Application_Content"],
                Application_Date = call.Date("Application_Date"),
                From_Date = call.Date("From_Date"),
                To_Date = call.Date("To_Date"),
                Status = "Pending",
                Created_By = call.Long("Created_By")
            });
            return new Custom_PostStatus { Status = true, Message = "Record Saved" };
        }

        // ---- OD requests ----

        List<Custom_HR_OD_Requests> MobileApp_Api_HRMS_GetEmpODApplications(Call call) =>
            Rows("ODRequests").Where(r => (long?)r["Employee_ID"] == call.Long("Employee_ID")).OrderByDescending(r => (long)r["HR_OD_Duty_ID"]).Select(r =>
            {
                var request = r.ToObject<Custom_HR_OD_Requests>();
                request.From_Date_String = HrDate((DateTime?)r["From_Date"]);
                request.To_Date_String = HrDate((DateTime?)r["To_Date"]);
                request.From_Time24 = (string)r["From_Time"];
                request.To_Time24 = (string)r["To_Time"];
                request.Approved_By_Name = (string)Row("Employees", "Employee_ID", (long?)r["Approved_By"])?["Employee_Name"];
                return request;
            }).ToList();

        Custom_PostStatus MobileApp_Api_HRMS_AddOD(Call call)
        {
            Add("ODRequests", new
            {
                HR_OD_Duty_ID = NextId("ODRequests", "HR_OD_Duty_ID"),
                Inst_ID = call.Long("Inst_ID"),
                Employee_ID = call.Long("Employee_ID"),
                Designation = call["Designation"],
                From_Date = call.Date("From_Date"),
                To_Date = call.Date("To_Date"),
                From_Time = call["From_Time"],
                To_Time = call["To_Time"],
                Request_Date = call.Date("Request_Date"),
                Purpose = call["Purpose"],
                Organization_Name = call["Organization_Name"],
                Contact_Name = call["Contact_Name"],
                Contact_Designation = call["Contact_Designation"],
                Contact_Person_Mobile_No = call["Contact_Person_Mobile_No"],
                Building_Name = call["Building_Name"],
                Street_One = call["Street_One"],
                Street_Two = call["Street_Two"],
                Status = call["Status"],
                Approved_By = call.Long("Approved_By"),
                Created_By = call.Long("Created_By")
            });
            return new Custom_PostStatus { Status = true, Message = "Record Saved" };
        }

        // ---- payslips and their reports ----

        /// <summary>The first day of the month a payslip pays: Months_Back months before the server started.</summary>
        DateTime PayMonth(JObject payslip) => new DateTime(Today.Year, Today.Month, 1).AddMonths(-(int)payslip["Months_Back"]);

        decimal NetPay(JObject p) => (decimal)p["Basic"] + (decimal)p["HRA"] + (decimal)p["Allowances"] - (decimal)p["PF"] - (decimal)p["Professional_Tax"];

        JObject Payslip(long? employeeId, string month, long? year) =>
            Rows("Payslips").FirstOrDefault(p => (long)p["Employee_ID"] == employeeId
                && PayMonth(p).ToString("MMMM", CultureInfo.InvariantCulture) == month && PayMonth(p).Year == year);

        /// <summary>The payslip of the month and year named; one with no PaySlip_ID when there is none.</summary>
        Payroll_PaySlip_Info MobileApp_Api_HRMS_Get_EmpPaySlip(Call call)
        {
            var payslip = Payslip(call.Long("Employee_ID"), call["Month"], call.Long("Year"));
            if (payslip == null)
                return new Payroll_PaySlip_Info();
            var info = payslip.ToObject<Payroll_PaySlip_Info>();
            var employee = Row("Employees", "Employee_ID", info.Employee_ID);
            var month = PayMonth(payslip);
            info.Employee_Code = (string)employee["Employee_Code"];
            info.Employee_Name = (string)employee["Employee_Name"];
            info.Month = month.ToString("MMMM", CultureInfo.InvariantCulture);
            info.Year = month.Year;
            info.Issue_Date = month.AddMonths(1);
            info.Days_InMonth = DateTime.DaysInMonth(month.Year, month.Month);
            info.Total_Days = info.Days_InMonth;
            info.NetPay = NetPay(payslip);
            return info;
        }

        /// <summary>
        /// The report viewer: the report's name, its parameters and the rows it prints, from the payslip that
        /// RPT_Payroll_PaySlip_Certificate names by PaySlip_ID and RPT_Payroll_Salary_Advice_Self by month and year;
        /// an examination result (RPT_Exam_Result_Student) from ExamResultReport.
        /// </summary>
        Page ReportViewer_ViewReport(Call call)
        {
            if (call["ReportName"] == "RPT_Exam_Result_Student")
                return ExamResultReport(call);
            var parameters = (call["ParameterList"] ?? "").Split(',').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
            string Parameter(string key) => parameters.TryGetValue(key, out var value) ? value : null;
            var employeeId = long.TryParse(Parameter("Employee_ID"), out var id) ? id : (long?)null;
            var payslip = call["ReportName"] == "RPT_Payroll_PaySlip_Certificate"
                ? Rows("Payslips").FirstOrDefault(p => (string)p["PaySlip_ID"] == Parameter("PaySlip_ID") && (long)p["Employee_ID"] == employeeId)
                : call["ReportName"] == "RPT_Payroll_Salary_Advice_Self"
                    ? Payslip(employeeId, Parameter("Month"), long.TryParse(Parameter("Year"), out var year) ? year : (long?)null)
                    : null;
            var lines = new List<string> { "Parameters: " + call["ParameterList"] };
            if (payslip == null)
            {
                lines.Add("No rows to print.");
                return new Page(call["ReportName"], lines);
            }
            var employee = Row("Employees", "Employee_ID", employeeId);
            var institute = Rows("Institutes").First(i => (long)i["Inst_ID"] == (long)employee["Inst_ID"]);
            var month = PayMonth(payslip);
            lines.Add("Institute: " + institute["Inst_FullName"]);
            lines.Add("Employee: " + employee["Employee_Code"] + " " + employee["Employee_Name"] + ", " + employee["Designation"] + ", " + employee["Department_Name"]);
            lines.Add("Pay month: " + month.ToString("MMMM yyyy", CultureInfo.InvariantCulture) + ", " + DateTime.DaysInMonth(month.Year, month.Month) + " days");
            foreach (var part in new[] { "Basic", "HRA", "Allowances", "PF", "Professional_Tax" })
                lines.Add(part.Replace('_', ' ') + ": " + ((decimal)payslip[part]).ToString("0.00", CultureInfo.InvariantCulture));
            lines.Add("Net pay: " + NetPay(payslip).ToString("0.00", CultureInfo.InvariantCulture));
            return new Page(call["ReportName"], lines);
        }
    }
}
