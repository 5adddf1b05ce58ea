/*
 * Shows a quiz one question at a time and lets the user answer, skip or submit it. The constructor
 * loads a question from the StartQuiz endpoint. Each answer or skip handler sends SubmitOption
 * and, when the reply is the JSON string "Success", calls GetQuizQuestion again to redraw the
 * page. Between calls, state lives in labels: QuizQuestion_ID.Text and QuizID.Text hold the IDs
 * that handlers parse back, while User_Id and AY_ID come from Application.Current.Properties.
 * Failures appear as text in Quiz_Status, and the tap and close handlers switch the question image
 * between a small and an enlarged layout.
 */
using Newtonsoft.Json;
using ZensaVik.Models;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartQuiz : ContentPage
    {
        /// <summary>
        /// GetQuizQuestion is async void and is called without await, so the constructor returns
        /// before the request completes. The controls keep their XAML values until the response
        /// arrives.
        /// </summary>
        public StartQuiz(long? Quiz_ID, long? Quiz_Question_ID, long? User_Id, long? AY_ID)
        {
            InitializeComponent();
            GetQuizQuestion(Quiz_ID,Quiz_Question_ID, User_Id,AY_ID);
        }

        /// <summary>
        /// Concatenating a nullable long that is null adds nothing, so Quiz_ID null gives
        /// "Quiz_ID=&amp;Quiz_Question_ID=7&amp;...". The response's Quiz_Status picks one of three
        /// paths: "Submitted" or "Expired" opens SubmitQuiz, "In Progress" with a positive question
        /// ID fills the controls, and anything else is shown as text. All status comparisons are
        /// exact and case-sensitive.
        /// </summary>
        public async void GetQuizQuestion(long? Quiz_ID, long? Quiz_Question_ID, long? User_Id, long? AY_ID)
        {
            try
            {
                var client = new HttpClient();
                var url = App.ApiUrl + "API/MobileApp_Api_Quiz/StartQuiz?Quiz_ID="
                + Quiz_ID + "&Quiz_Question_ID=" + Quiz_Question_ID + "&User_Id=" + User_Id + "&AY_ID=" + AY_ID;
                var contentresponse = await client.GetAsync(url);
                // The body is read as a string and mapped onto QuizQuestions. A JSON null body
                // yields a null object, so the property access on the next check throws, and the
                // catch below shows that message.
                var getcontent = contentresponse.Content.ReadAsStringAsync().Result;
                var quizQuestion = JsonConvert.DeserializeObject<QuizQuestions>(getcontent);

                // The status test comes first, so a submitted or expired quiz navigates away even
                // when the response also carries a question ID.
                if (quizQuestion.Quiz_Status == "Submitted" || quizQuestion.Quiz_Status == "Expired")
                {
                    // SubmitQuiz gets this method's Quiz_ID argument, not an ID from the response.
                    // After an option handler, that argument is null.
                    Page SubmitQuiz = new NavigationPage(new SubmitQuiz(Quiz_ID, User_Id, AY_ID, quizQuestion.Quiz_Status));
                    NavigationPage.SetHasBackButton(SubmitQuiz, false);
                    SubmitQuiz.IsVisible = true;
                    Navigation.PushModalAsync(new NavigationPage(SubmitQuiz));
                }
                else if (quizQuestion.Quiz_Question_ID > 0 && quizQuestion.Quiz_Status == "In Progress")
                {
                    // The option handlers and btnNext read this label back as the current
                    // question's ID. QuizID, set below, plays the same role for btnSubmit and
                    // btnNext.
                    QuizQuestion_ID.Text = quizQuestion.Quiz_Question_ID.ToString();
                    Question.Text = quizQuestion.Question;
                    // Replace removes every ":000", so "00:05:00:000" becomes "00:05:00". A null
                    // SetTimer throws here and ends in the catch with the question only partly
                    // drawn.
                    quizQuestion.SetTimer = quizQuestion.SetTimer.Replace(":000", "");
                    SetTimer.Text = quizQuestion.SetTimer;
                    OptionA.Text = quizQuestion.Option1;
                    OptionB.Text = quizQuestion.Option2;
                    OptionC.Text = quizQuestion.Option3;
                    OptionD.Text = quizQuestion.Option4;
                    Total_Questions.Text = quizQuestion.Total_Questions.ToString();
                    Question_No.Text = quizQuestion.Question_No.ToString();
                    QuizID.Text = quizQuestion.Quiz_ID.ToString();
                    // Clearing the label in the else branch keeps the previous question's choice
                    // from staying on screen.
                    if(quizQuestion.Responsed_Option != null)
                    {
                        lblPreviousOpted.Text = "Previous Selected Option: " + quizQuestion.Responsed_Option;
                    }
                    else
                    {
                        lblPreviousOpted.Text = "";
                    }
                    // The image path is the link, "/Photos/Quiz/" and the file name, so "S" and
                    // "q1.png" give "S/Photos/Quiz/q1.png". Setting Source to null otherwise
                    // removes the previous question's image.
                    if (quizQuestion.Upload_File != null && quizQuestion.Software_Link != null)
                    {
                        Upload_File.Source = quizQuestion.Software_Link + "/Photos/Quiz/" + quizQuestion.Upload_File;
                    }
                    else
                    {
                        Upload_File.Source = null;
                    }
                }
                else
                {
                    // The question, options and IDs from the last drawn question stay as they
                    // were. Only the status text changes.
                    Quiz_Status.Text = quizQuestion.Quiz_Status;
                }
            }
            catch (Exception e)
            {
                QuizQuestions quiz = new QuizQuestions();
                quiz.Quiz_Status = e.Message;
                // The exception message is the only error feedback the user sees.
                Quiz_Status.Text = e.Message;
            }

        }



        /// <summary>
        /// Sends "Option1", the value shown on OptionA, for the question whose ID is in
        /// QuizQuestion_ID.Text. The parse runs before the try. A null Text converts to 0, so the
        /// guard skips the request, while non-numeric text throws out of this handler.
        /// </summary>
        public async void OptionAClicked(object sender, EventArgs e)

        {
            Button btn = (Button)sender;
            var Quiz_Question_ID = Convert.ToInt64(QuizQuestion_ID.Text);
            if (Quiz_Question_ID > 0)
            {
                try
                {
                    // Application.Current.Properties is a dictionary, so a missing "AY_ID" or
                    // "User_Id" key throws KeyNotFoundException, which the catch turns into status
                    // text.
                    var AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
                    var User_Id = Convert.ToInt64(Application.Current.Properties["User_Id"]);
                    // Hides this page's navigation bar before every answer request.
                    NavigationPage.SetHasNavigationBar(this, false);
                    var client = new HttpClient();
                    var url = App.ApiUrl + "API/MobileApp_Api_Quiz/SubmitOption?Quiz_Question_ID=" + Quiz_Question_ID
                  + "&User_Id=" + User_Id + "&AY_ID=" + AY_ID + "&Response=" + "Option1";
                    var contentresponse = await client.GetAsync(url);
                    var getcontent = contentresponse.Content.ReadAsStringAsync().Result;
                    // The reply is expected as a JSON string. Any value other than exactly
                    // "Success" shows the generic error, and a reply that is not a JSON string
                    // throws into the catch.
                    var data = JsonConvert.DeserializeObject<string>(getcontent);
                    if (data == "Success")
                    {
                        // The reload passes a null quiz ID together with the question just
                        // answered. Whatever the server returns decides whether the next question
                        // is drawn or SubmitQuiz opens.
                        long? Quiz_ID = null;
                        GetQuizQuestion(Quiz_ID, Quiz_Question_ID, User_Id, AY_ID);
                    }
                    else
                    {
                        Quiz_Status.Text = "There is an error while submitting your answer!";
                    }
                }
                catch (Exception ex)
                {
                    QuizQuestions quiz = new QuizQuestions();
                    quiz.Quiz_Status = ex.Message;
                    // Unlike the other option handlers, this catch also writes the message into
                    // lblPreviousOpted.
                    lblPreviousOpted.Text = ex.Message;
                    Quiz_Status.Text = ex.Message;
                }
            }

        }
        /// <summary>
        /// Same flow as OptionAClicked, sending "Option2" for the value shown on OptionB.
        /// </summary>
        public async void OptionBClicked(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            var Quiz_Question_ID = Convert.ToInt64(QuizQuestion_ID.Text);
            if (Quiz_Question_ID > 0)
            {
                try
                {
                    var AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
                    var User_Id = Convert.ToInt64(Application.Current.Properties["User_Id"]);
                    NavigationPage.SetHasNavigationBar(this, false);
                    var client = new HttpClient();
                    var url = App.ApiUrl + "API/MobileApp_Api_Quiz/SubmitOption?Quiz_Question_ID=" + Quiz_Question_ID
                   + "&User_Id=" + User_Id + "&AY_ID=" + AY_ID + "&Response=" + "Option2";
                    var contentresponse = await client.GetAsync(url);
                    var getcontent = contentresponse.Content.ReadAsStringAsync().Result;
                    var data = JsonConvert.DeserializeObject<string>(getcontent);
                    if (data == "Success")
                    {
                        long? Quiz_ID = null;
                        GetQuizQuestion(Quiz_ID, Quiz_Question_ID, User_Id, AY_ID);
                    }
                    else
                    {
                        Quiz_Status.Text = "There is an error while submitting your answer!";
                    }
                }
                catch (Exception ex)
                {
                    QuizQuestions quiz = new QuizQuestions();
                    quiz.Quiz_Status = ex.Message;
                    Quiz_Status.Text = ex.Message;
                }
            }
        }
        /// <summary>
        /// Same flow as OptionAClicked, sending "Option3" for the value shown on OptionC.
        /// </summary>
        public async void OptionCClicked(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            var Quiz_Question_ID = Convert.ToInt64(QuizQuestion_ID.Text);
            if (Quiz_Question_ID > 0)
            {
                try
                {
                    var AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
                    var User_Id = Convert.ToInt64(Application.Current.Properties["User_Id"]);
                    NavigationPage.SetHasNavigationBar(this, false);
                    var client = new HttpClient();
                    var url = App.ApiUrl + "API/MobileApp_Api_Quiz/SubmitOption?Quiz_Question_ID=" + Quiz_Question_ID
                   + "&User_Id=" + User_Id + "&AY_ID=" + AY_ID + "&Response=" + "Option3";
                    var contentresponse = await client.GetAsync(url);
                    var getcontent = contentresponse.Content.ReadAsStringAsync().Result;
                    var data = JsonConvert.DeserializeObject<string>(getcontent);
                    if (data == "Success")
                    {
                        long? Quiz_ID = null;
                        GetQuizQuestion(Quiz_ID, Quiz_Question_ID, User_Id, AY_ID);
                    }
                    else
                    {
                        Quiz_Status.Text = "There is an error while submitting your answer!";
                    }
                }
                catch (Exception ex)
                {
                    QuizQuestions quiz = new QuizQuestions();
                    quiz.Quiz_Status = ex.Message;
                    Quiz_Status.Text = ex.Message;
                }
            }
        }
        /// <summary>
        /// Same flow as OptionAClicked, sending "Option4" for the value shown on OptionD.
        /// </summary>
        public async void OptionDClicked(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            var Quiz_Question_ID = Convert.ToInt64(QuizQuestion_ID.Text);
            if (Quiz_Question_ID > 0)
            {
                try
                {
                    var AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
                    var User_Id = Convert.ToInt64(Application.Current.Properties["User_Id"]);
                    NavigationPage.SetHasNavigationBar(this, false);
                    var client = new HttpClient();
                    var url = App.ApiUrl + "API/MobileApp_Api_Quiz/SubmitOption?Quiz_Question_ID=" + Quiz_Question_ID
                   + "&User_Id=" + User_Id + "&AY_ID=" + AY_ID + "&Response=" + "Option4";
                    var contentresponse = await client.GetAsync(url);
                    var getcontent = contentresponse.Content.ReadAsStringAsync().Result;
                    var data = JsonConvert.DeserializeObject<string>(getcontent);
                    if (data == "Success")
                    {
                        long? Quiz_ID = null;
                        GetQuizQuestion(Quiz_ID, Quiz_Question_ID, User_Id, AY_ID);
                    }
                    else
                    {
                        Quiz_Status.Text = "There is an error while submitting your answer!";
                    }
                }
                catch (Exception ex)
                {
                    QuizQuestions quiz = new QuizQuestions();
                    quiz.Quiz_Status = ex.Message;
                    Quiz_Status.Text = ex.Message;
                }
            }
        }

        /// <summary>
        /// Same flow as OptionAClicked, sending "Option5". GetQuizQuestion fills only four option
        /// controls, so no fifth option text is set here.
        /// </summary>
        public async void OptionEClicked(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            var Quiz_Question_ID = Convert.ToInt64(QuizQuestion_ID.Text);
            if (Quiz_Question_ID > 0)
            {
                try
                {
                    var AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
                    var User_Id = Convert.ToInt64(Application.Current.Properties["User_Id"]);
                    NavigationPage.SetHasNavigationBar(this, false);
                    var client = new HttpClient();
                    var url = App.ApiUrl + "API/MobileApp_Api_Quiz/SubmitOption?Quiz_Question_ID=" + Quiz_Question_ID
                   + "&User_Id=" + User_Id + "&AY_ID=" + AY_ID + "&Response=" + "Option5";
                    var contentresponse = await client.GetAsync(url);
                    var getcontent = contentresponse.Content.ReadAsStringAsync().Result;
                    var data = JsonConvert.DeserializeObject<string>(getcontent);
                    if (data == "Success")
                    {
                        long? Quiz_ID = null;
                        GetQuizQuestion(Quiz_ID, Quiz_Question_ID, User_Id, AY_ID);
                    }
                    else
                    {
                        Quiz_Status.Text = "There is an error while submitting your answer!";
                    }
                }
                catch (Exception ex)
                {
                    QuizQuestions quiz = new QuizQuestions();
                    quiz.Quiz_Status = ex.Message;
                    Quiz_Status.Text = ex.Message;
                }
            }
        }
        /// <summary>
        /// Makes no server call. It opens SubmitQuiz with the status "Submitted" and the quiz ID
        /// parsed from QuizID.Text. The property lookups and parse sit outside any try, so a
        /// missing key or non-numeric label throws from this handler.
        /// </summary>
        async void btnSubmit_Clicked(object sender, EventArgs e)
        {
            var AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
            var User_Id = Convert.ToInt64(Application.Current.Properties["User_Id"]);
            Page SubmitQuiz = new NavigationPage(new SubmitQuiz(Convert.ToInt64(QuizID.Text), User_Id, AY_ID, "Submitted"));
            NavigationPage.SetHasBackButton(SubmitQuiz, false);
            SubmitQuiz.IsVisible = true;
            Navigation.PushModalAsync(new NavigationPage(SubmitQuiz));
        }
        /// <summary>
        /// Skips the current question by sending the response "Skip". The label text goes into the
        /// URL as is, without parsing. On success it reloads with both the stored quiz ID and the
        /// current question ID, whereas the option handlers pass a null quiz ID. The outer try
        /// covers the Properties lookups, and the inner try covers the request.
        /// </summary>
        public async void btnNext_Clicked(object sender, EventArgs e)
        {
            try
            {
                var AY_ID = Convert.ToInt64(Application.Current.Properties["AY_ID"]);
                var User_Id = Convert.ToInt64(Application.Current.Properties["User_Id"]);
                try
                {
                    NavigationPage.SetHasNavigationBar(this, false);
                    var client = new HttpClient();
                    var url = App.ApiUrl + "API/MobileApp_Api_Quiz/SubmitOption?Quiz_Question_ID=" + QuizQuestion_ID.Text
                   + "&User_Id=" + User_Id + "&AY_ID=" + AY_ID + "&Response=" + "Skip";
                    var contentresponse = await client.GetAsync(url);
                    var getcontent = contentresponse.Content.ReadAsStringAsync().Result;
                    var data = JsonConvert.DeserializeObject<string>(getcontent);
                    if (data == "Success")
                    {
                        // Both labels are parsed here, so empty or non-numeric text throws into
                        // the inner catch after the skip has already been sent.
                        GetQuizQuestion(Convert.ToInt64(QuizID.Text), Convert.ToInt64(QuizQuestion_ID.Text), User_Id, AY_ID);
                    }
                    else
                    {
                        Quiz_Status.Text = "There is an error while submitting your answer!";
                    }
                }
                catch (Exception ex)
                {
                    QuizQuestions quiz = new QuizQuestions();
                    quiz.Quiz_Status = ex.Message;
                    Quiz_Status.Text = ex.Message;
                }
            }
            catch (Exception ex)
            {
                QuizQuestions quiz = new QuizQuestions();
                quiz.Quiz_Status = ex.Message;
                Quiz_Status.Text = ex.Message;
            }
        }

        /// <summary>
        /// Enlarges the question image by moving its frame to row 0 and spanning two rows. The
        /// frame fills both directions at a height of 220, and the close button is shown so the
        /// user can undo this.
        /// </summary>
        public void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            Grid.SetRow(ImgQuestionFrame, 0);
            Grid.SetRowSpan(ImgQuestionFrame, 2);
            ImgQuestionFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
            ImgQuestionFrame.VerticalOptions = LayoutOptions.FillAndExpand;
            ImgQuestionFrame.Margin = new Thickness(20, 0, 20, 0);
            ImgQuestionFrame.HeightRequest = 220;
            Upload_File.Aspect = Aspect.AspectFit;
            NavCloseButton.IsVisible = true;
        }

        /// <summary>
        /// Puts the frame back in row 1 at a height of 100, with a -80 top margin that pulls it up
        /// over the content above. This handler sets no row span, so the span of 2 from the tap
        /// handler stays.
        /// </summary>
        private void NavCloseButton_Clicked(object sender, EventArgs e)
        {
            Grid.SetRow(ImgQuestionFrame, 1);
            ImgQuestionFrame.HorizontalOptions = LayoutOptions.Start;
            ImgQuestionFrame.VerticalOptions = LayoutOptions.Start;
            ImgQuestionFrame.Margin = new Thickness(15, -80, 10, 0);
            ImgQuestionFrame.HeightRequest = 100;
            Upload_File.Aspect = Aspect.AspectFit;
            NavCloseButton.IsVisible = false;
        }
    }
}
