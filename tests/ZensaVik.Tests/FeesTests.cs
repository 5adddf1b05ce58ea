/*
 * Opens the student fees dashboard as asha and checks its tabs and the payment URLs that its Pay
 * buttons open. Each test starts from Fees(), which waits for the dashboard to load. Pay sends a
 * command and returns the screen once the payment page's "web " line shows, and the tests then
 * assert on the query string.
 */
using Xunit;

namespace ZensaVik.Tests
{
    /// <summary>The student's fees dashboard, and paying through the payment gateway's stand-in.</summary>
    public class FeesTests
    {
        /// <summary>
        /// Waits for the receipt "R-9003" so that every tab has loaded before a test reads or taps
        /// it.
        /// </summary>
        static Session Fees()
        {
            var app = Session.As("asha");
            app.Step("tap Fees", "R-9003");
            return app;
        }

        /// <summary>Taps a Pay button and gives the screen once the payment page shows.</summary>
        static string Pay(Session app, string command)
        {
            app.Do(command);
            // WaitFor is called directly, without Sees's check, because the tests assert on the
            // URL in the returned screen.
            return app.Phone.WaitFor("web ");
        }

        [Fact]
        public void DashboardTabsShowTheStudentsFeesInstallmentsAndHistory()
        {
            using var app = Fees();
            var screen = app.Do("show");
            Assert.Contains("Total_Paid_Till_Date: ₹23,000.00", screen);
            Assert.Contains("Pending_Scholarship: ₹2,000.00", screen);
            Assert.Contains("Balance_Current: ₹31,000.00", screen);
            // Carriage returns are removed so that the multi-line expectation matches whatever
            // line endings the screen uses.
            Assert.Contains("Misc_Fees_CollectionView: 2 rows\nExam Form Fee\nGrade 8 - A\nAmount\n₹1,500.00", screen.Replace("\r", ""));
            Assert.Contains("listView_Fees_Installment: 2 rows\nYear : 2026-27\nGrade 8 - A\nInstallment 2\n₹13,000.00", screen.Replace("\r", ""));
            Assert.Contains("listView_Payment_History_Main: 2 rows", screen);
            Assert.Contains("R-9002", screen);
            Assert.Contains("listView_Payment_History_Misc: 1 rows", screen);
            Assert.Contains("Sports Kit", screen);
        }

        [Fact]
        public void PayNowOpensTheGatewayForTheOutstandingMainFee()
        {
            using var app = Fees();
            var screen = Pay(app, "row listView_Student_Fees 0 Pay now");
            // Pay now sends the whole balance of 31000, matching Balance_Current, with an empty
            // installment id.
            Assert.Contains("PaymentGateway/Pay?Fees_Student_Fee_ID=7001&Fees_Installment_Settings_ID=&Amount=31000", screen);
        }

        [Fact]
        public void PayRandomOpensTheGatewayForTheChosenAmount()
        {
            using var app = Fees();
            app.Do("row listView_Student_Fees 0 Pay Random");
            app.Do("type Amount_Entry 2500");
            var screen = Pay(app, "tap Make Payment");
            // Pay Random sends the typed 2500 instead of a balance, and adds the user id.
            Assert.Contains("PaymentGateway/Pay?Fees_Student_Fee_ID=7001&Amount=2500&UserID=101", screen);
        }

        [Fact]
        public void ChosenAmountButtonStaysDisabledForAnEmptyOrZeroAmount()
        {
            using var app = Fees();
            var screen = app.Do("row listView_Student_Fees 0 Pay Random");
            Assert.Contains("(PayButton: Make Payment) disabled", screen);
            screen = app.Do("type Amount_Entry 0");
            Assert.Contains("(PayButton: Make Payment) disabled", screen);
            // Clearing the amount must keep the button disabled as well.
            screen = app.Do("type Amount_Entry ");
            Assert.Contains("(PayButton: Make Payment) disabled", screen);
        }

        [Fact]
        public void PayNowOnAnInstallmentOrAMiscFeeOpensTheGatewayForIt()
        {
            using var app = Fees();
            var screen = Pay(app, "row listView_Fees_Installment 0 Pay now");
            Assert.Contains("Fees_Student_Fee_ID=7001&Fees_Installment_Settings_ID=7102&Amount=13000", screen);
            // Going back from the payment page returns to the dashboard so the second Pay starts
            // there.
            app.Do("back");
            screen = Pay(app, "row Misc_Fees_CollectionView 1 Pay now");
            Assert.Contains("PaymentGateway/Pay?Fees_Misc_Student_ID=7303&Fee_Misc_Structure_ID=7203&Amount=1200&UserID=101", screen);
        }
    }
}
