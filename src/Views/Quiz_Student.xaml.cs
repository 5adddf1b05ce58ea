/*
 * Lists a student's quizzes and opens the chosen one. The constructor starts GetQuizForStudent,
 * which fetches the quiz list from the web API as JSON and binds it to QuizList. Each row's button
 * calls StartQuiz with the quiz ID as CommandParameter. The academic year and user IDs are read
 * back from Application.Current.Properties. The hardware back button opens the Modules page
 * instead of popping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;

using ZensaVik.Models;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Quiz_Student : ContentPage
    {
        public Quiz_Student(int? User_Id,long? AY_ID)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            // Runs before InitializeComponent; the list is bound only after the awaited request
            // resumes.
            GetQuizForStudent(User_Id,AY_ID);
            InitializeComponent ();
        }

        public async void GetQuizForStudent(int? User_Id,long? AY_ID)
        {
            try
            {
                var CurrentDateTime = DateTime.Now;

                NavigationPage.SetHasNavigationBar(this, false);

                HttpClient _client = new HttpClient();
                var result = await _client.GetAsync(App.ApiUrl + "API/MobileApp_Api_Quiz/getQuizList?User_Id=" + User_Id+ "&AY_ID=" + AY_ID);
                // The body is read by blocking on Result rather than awaiting.
                var _exams = JsonConvert.DeserializeObject<List<QuizInfo>>(result.Content.ReadAsStringAsync().Result).ToList();
                QuizList.ItemsSource = _exams.ToList();

            }
            catch (Exception ex)
            {
                // On failure the error text becomes a single row with Quiz_ID 0, which StartQuiz
                // rejects through its Quiz_ID > 0 check.
                List<QuizInfo> _exams = new List<QuizInfo>();
                _exams.Add(new QuizInfo
                {
                    Quiz_ID = 0,
                    Quiz_Name = ex.Message
                });
                // QuizList is still null if the exception fires before InitializeComponent has
                // run.
                if (QuizList != null)
                    QuizList.ItemsSource = _exams;
            }
        }

        public async void StartQuiz(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            var Quiz_ID = Convert.ToInt64(btn.CommandParameter);

            if (Quiz_ID > 0)
            {
                var AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
                var User_Id = Convert.ToInt64(Application.Current.Properties["User_Id"]);

                // The null argument is passed as StartQuiz's second parameter.
                NavigationPage Resultpage = new NavigationPage(new StartQuiz(Quiz_ID, null, User_Id,AY_ID));
                NavigationPage.SetHasBackButton(Resultpage, false);
                Resultpage.IsVisible = true;

                Navigation.PushModalAsync(new NavigationPage(Resultpage));
            }
            else
            {
                DisplayAlert("Error", "Please select QUIZ first!", "OK");
                return;
            }

        }

        protected override bool OnBackButtonPressed()
        {
            Modules m_c = new Modules(Convert.ToInt64(Application.Current.Properties["Role_ID"]));
            NavigationPage.SetHasBackButton(m_c, false);
            NavigationPage.SetHasNavigationBar(m_c, false);

            Navigation.PushModalAsync(m_c);

            // Returning true stops the default back navigation.
            return true;
        }
    }
}
