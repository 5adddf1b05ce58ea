/*
 * Submits a quiz as soon as the page is built, by sending the quiz, user and AY_ID values plus a
 * status to the web API in a GET request. The JSON reply is read as a list of QuizResult rows,
 * shown in the list view and summarised in labels. Any failure is shown as an error message
 * instead.
 */
using ZensaVik.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitQuiz : ContentPage
    {
        public SubmitQuiz(long? Quiz_ID, long? User_Id, long? AY_ID, string Quiz_Status)
        {
            InitializeComponent();
            // The async void call is not awaited, so the constructor returns first and the labels
            // fill in once the reply arrives.
            SubmitQuizStudent(Quiz_ID, User_Id, AY_ID, Quiz_Status);
        }

        public async void SubmitQuizStudent(long? Quiz_ID, long? User_Id, long? AY_ID, string Quiz_Status)
        {
            try
            {
                HttpClient c = new HttpClient();
                // A null ID becomes an empty parameter value, and Quiz_Status is sent under the
                // name Message.
                string url = App.ApiUrl + "API/MobileApp_Api_Quiz/SubmitQuiz?Quiz_ID=" + Quiz_ID + "&User_Id=" + User_Id + "&AY_ID=" + AY_ID + "&Message=" + Quiz_Status;

                var response = await c.GetAsync(url);
                var result = response.Content.ReadAsStringAsync().Result;
                var data = JsonConvert.DeserializeObject<List<QuizResult>>(result);
                List<QuizResult> Data = data.ToList();
                lvSelectedOption.ItemsSource = Data;

                if (Data.Count() > 0)
                {
                    // The total comes from the first row's Total_Questions, not from the row
                    // count.
                    lblTotalQuestions.Text = Data.First().Total_Questions.ToString();
                    // Rows are split by whether Responsed_Option is null: 10 rows with 3 nulls
                    // show 7 attempted and 3 skipped.
                    lblAttempted.Text = Data.Where(a => a.Responsed_Option != null).Count().ToString();
                    lblSkipped.Text = Data.Where(a => a.Responsed_Option == null).Count().ToString();
                    var timeTaken = Data.First().Time_Taken;
                    // Strips ":000", so "00:05:12:000" is shown as "00:05:12".
                    lblTimeTaken.Text = timeTaken?.Replace(":000", "");
                    string Status = "Dear Student your Quiz is : " + Data.First().Quiz_Status;
                    if (Data.First().Status_Remarks != null)
                    {
                        Status = Status + " (" + Data.First().Status_Remarks + ")";
                    }
                    Message.Text = Status;
                }
                else
                {
                    Message.Text = "Quiz Submitted, NO Summary!";
                }
            }
            catch (Exception)
            {
                // Network errors, bad JSON and a "null" reply (where ToList throws) all end up
                // here.
                Message.Text = "Dear Student, there is an error while submitting your Quiz!";
            }
        }

    }
}
