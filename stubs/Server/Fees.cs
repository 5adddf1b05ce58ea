// The school server's answers for a student's fees: the main fee, its installments, misc fees, the payment
// history, the payment links, and the payment gateway's stand-in page (it shows the order and takes no payment).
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
        JObject FeeStudent(long? studentId) => Rows("Students").First(s => (long)s["Student_ID"] == studentId);

        string FeeClassName(long? studentId) =>
            (string)Rows("Classes").First(c => (long)c["Class_ID"] == (long)FeeStudent(studentId)["Class_ID"])["Class_Name"];

        string FeeYear(long? ayId) => (string)Rows("AcademicYears").First(a => (long)a["AY_ID"] == ayId)["Academic_Year_Caption"];

        /// <summary>The sum of the payments made against a fee (key: Fees_Student_Fee_ID or Fees_Misc_Student_ID).</summary>
        decimal FeePaid(string key, long? id) => Rows("FeesPayments").Where(p => (long?)p[key] == id).Sum(p => (decimal)p["Total_Paid"]);

        /// <summary>The student's payments under one head, newest first.</summary>
        IEnumerable<JObject> FeePayments(long? studentId, string head) =>
            Rows("FeesPayments").Where(p => (long)p["Student_ID"] == studentId && (string)p["Head"] == head).OrderByDescending(p => (DateTime)p["Date"]);

        /// <summary>A main fee with what is paid, the scholarship still pending and the student's outstanding share.</summary>
        Custom_Student_Fees FeeCard(JObject row)
        {
            var fee = row.ToObject<Custom_Student_Fees>();
            fee.Total_Paid = FeePaid("Fees_Student_Fee_ID", fee.Fees_Student_Fee_ID);
            fee.Balance_Goverment_Payable = fee.Scholarship_Amount - fee.Scholarhsip_Sanctioned;
            fee.Balance_Amount = fee.Total_Fees - fee.Scholarship_Amount - fee.Total_Paid;
            fee.Student_Name = (string)FeeStudent(fee.Student_ID)["Student_Name"];
            fee.Class_Name = FeeClassName(fee.Student_ID);
            fee.Academic_Year_Caption = FeeYear(fee.AY_ID);
            return fee;
        }

        List<Custom_Student_Fees> MobileApp_Api_Fees_Get_Student_Fees(Call call) =>
            Rows("StudentFees").Where(f => (long)f["Student_ID"] == call.Long("Student_ID")).Select(FeeCard).ToList();

        /// <summary>The installments not yet paid: the payments cover the installments in their order.</summary>
        List<Custom_Fees_Installment> MobileApp_Api_Fees_Get_Student_FeesInstallment(Call call)
        {
            var due = new List<Custom_Fees_Installment>();
            foreach (var fee in Rows("StudentFees").Where(f => (long)f["Student_ID"] == call.Long("Student_ID") && (long)f["AY_ID"] == call.Long("AY_ID")).Select(FeeCard))
            {
                var paid = fee.Total_Paid ?? 0;
                foreach (var row in Rows("FeesInstallments").Where(i => (long)i["Fees_Student_Fee_ID"] == fee.Fees_Student_Fee_ID).OrderBy(i => (long)i["Fees_Installment_Settings_ID"]))
                {
                    var amount = (decimal)row["Amount"];
                    var covered = Math.Min(amount, paid);
                    paid -= covered;
                    if (covered == amount)
                        continue;
                    var installment = row.ToObject<Custom_Fees_Installment>();
                    installment.Installment_Applicable = amount - covered;
                    installment.Student_ID = fee.Student_ID;
                    installment.Student_Name = fee.Student_Name;
                    installment.Class_Name = fee.Class_Name;
                    installment.Academic_Year_Caption = fee.Academic_Year_Caption;
                    due.Add(installment);
                }
            }
            return due;
        }

        /// <summary>The year's misc fees with what is left to pay of each, those paid in full left out.</summary>
        List<Fees_Student_Misc> MobileApp_Api_Fees_GetMiscPayment(Call call)
        {
            var fees = As<Fees_Student_Misc>(Rows("MiscFees").Where(m => (long)m["Student_ID"] == call.Long("Student_ID") && (long)m["AY_ID"] == call.Long("AY_ID")));
            foreach (var fee in fees)
            {
                fee.Amount -= FeePaid("Fees_Misc_Student_ID", fee.Fees_Misc_Student_ID);
                fee.Class_Name = FeeClassName(call.Long("Student_ID"));
            }
            return fees.Where(f => f.Amount > 0).ToList();
        }

        List<Custom_Student_FeesPayment_History> MobileApp_Api_Fees_GetPaymentHistoryMain_Student(Call call)
        {
            var receipts = As<Custom_Student_FeesPayment_History>(FeePayments(call.Long("Student_Id"), "Main"));
            receipts.ForEach(r => r.Class_Name = FeeClassName(r.Student_ID));
            return receipts;
        }

        List<Payment_History_Misc> MobileApp_Api_Fees_GetPaymentHistoryMisc_Student(Call call) =>
            FeePayments(call.Long("Student_Id"), "Misc").Where(p => (long)p["AY_ID"] == call.Long("AY_ID")).Select(p =>
            {
                var receipt = p.ToObject<Payment_History_Misc>();
                receipt.Payment_Mode_Name = (string)p["Payment_Mode"];
                receipt.Date_String = receipt.Date.ToString("dd MMM yyyy", CultureInfo.InvariantCulture);
                receipt.Class_Name = FeeClassName(receipt.Student_ID);
                return receipt;
            }).ToList();

        // The payment links: a path on this server to the gateway's page for the order.

        string MobileApp_Api_Fees_GetMainPaymentURL(Call call) =>
            "/PaymentGateway/Pay?Fees_Student_Fee_ID=" + call["Fees_Student_Fee_ID"] + "&Fees_Installment_Settings_ID=" + call["Fees_Installment_Settings_ID"]
            + "&Amount=" + call["orderAmount"] + "&UserID=" + call["UserID"];

        string MobileApp_Api_Fees_GetMainPaymentRandomURL(Call call) =>
            "/PaymentGateway/Pay?Fees_Student_Fee_ID=" + call["Fees_Student_Fee_ID"] + "&Amount=" + call["orderAmount"] + "&UserID=" + call["UserID"];

        string MobileApp_Api_Fees_PayMisc_URL(Call call)
        {
            var fee = MobileApp_Api_Fees_GetMiscPayment(call).First(m => m.Fees_Misc_Student_ID == call.Long("Fees_Misc_Student_ID"));
            return "/PaymentGateway/Pay?Fees_Misc_Student_ID=" + fee.Fees_Misc_Student_ID + "&Fee_Misc_Structure_ID=" + call["Fee_Misc_Structure_ID"]
                + "&Amount=" + fee.Amount + "&UserID=" + call["UserID"];
        }

        /// <summary>The payment gateway's stand-in: what the order pays, for whom, how much, by which user; nothing is paid.</summary>
        Page PaymentGateway_Pay(Call call)
        {
            JObject fee;
            string order;
            if (call["Fees_Misc_Student_ID"] != null)
            {
                fee = Rows("MiscFees").First(m => (long)m["Fees_Misc_Student_ID"] == call.Long("Fees_Misc_Student_ID"));
                order = fee["Fees_Title_Name"] + " " + FeeYear((long)fee["AY_ID"]) + " (Fees_Misc_Student_ID " + fee["Fees_Misc_Student_ID"] + ", Fee_Misc_Structure_ID " + call["Fee_Misc_Structure_ID"] + ")";
            }
            else
            {
                fee = Rows("StudentFees").First(f => (long)f["Fees_Student_Fee_ID"] == call.Long("Fees_Student_Fee_ID"));
                order = "Main fees " + FeeYear((long)fee["AY_ID"]) + " (Fees_Student_Fee_ID " + fee["Fees_Student_Fee_ID"] + ")";
                var installment = Rows("FeesInstallments").FirstOrDefault(i => (long)i["Fees_Installment_Settings_ID"] == call.Long("Fees_Installment_Settings_ID"));
                if (installment != null)
                    order += ", " + installment["Installment_No"] + " (Fees_Installment_Settings_ID " + installment["Fees_Installment_Settings_ID"] + ")";
            }
            var student = FeeStudent((long)fee["Student_ID"]);
            var user = Rows("Users").FirstOrDefault(u => (long)u["User_Id"] == call.Long("UserID"));
            return new Page("Payment gateway", new[]
            {
                "Order: " + order,
                "Student: " + student["Student_Name"] + " (Student_ID " + student["Student_ID"] + ")",
                "Amount: " + decimal.Parse(call["Amount"], CultureInfo.InvariantCulture).ToString("#,0.00", CultureInfo.InvariantCulture),
                "User: " + user?["User_Name"] + " (User_Id " + call["UserID"] + ")",
                "Status: not paid (this stand-in for the payment gateway takes no payment)"
            });
        }
    }
}
