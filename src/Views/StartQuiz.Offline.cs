/*
 * Runs a timed quiz page that shows one question at a time and records the chosen answer.
 * GetQuestion is called from the constructor and subscribes to MessagingCenter replies from
 * QuestionQuery and QuizData before sending their queries; each handler unsubscribes after its
 * first message. ShowQuestion and SetQuestion then fill the labels, option buttons and image
 * holders, and start a one-second count-up clock. SetOption and suspend write a marker such as
 * "option_1||@||" into Quiz_Status, and Next and Submit read it: with a marker they store and
 * evaluate the answer, and without one they need an image picked through EssayRecorder. State is
 * shared through Quiz_Status, lblPreviousOpted, the static Common flags and the static
 * EssayRecorder members.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;
using Syncfusion.ListView.XForms;
using ZensaVik.Data;
using ZensaVik.Data.Quiz;
using Plugin.Connectivity;
using ZensaVik.Utils;
using Xamarin.Forms.Xaml;
using System.Timers;
using Plugin.Media.Abstractions;
using Plugin.Media;
using static ZensaVik.Utils.AlertPopup;
using ZensaVik.CustomControls;

namespace ZensaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartQuiz : ContentPage
    {
        /// <summary>
        /// Count-up clock for the current question. It stays null until SetQuestion first runs,
        /// which is why OnAppearing and OnDisappearing use ?. to reach it.
        /// </summary>
        System.Timers.Timer aTimer = null;
        /// <summary>
        /// Elapsed seconds and minutes, advanced only by the tick handler in SetQuestion. Seconds
        /// wrap at 60 and carry into minutes.
        /// </summary>
        int SecondCounter = 0;
        int MinuteCounter = 0;
        /// <summary>
        /// Both names are set by SaveQuestionImage. After the next question loads, file_name is
        /// cleared if an image had been scanned, and Next prefers fileNameShow when it is not
        /// empty.
        /// </summary>
        string file_name = null;
        string fileNameShow = null;
        /// <summary>
        /// Holds the ImageName of the first optionsId entry, set in the optionID handler.
        /// </summary>
        string imgName;

        /// <summary>
        /// Copied from EssayRecorder.IsImageScanned in Next and Submit whenever no option marker is
        /// present.
        /// </summary>
        bool isUploadImage = false;
		/// <summary>
		/// Starts as null. SaveQuestionImage sets it to "QuizImageAnswered/&lt;name&gt;", loading
		/// the next question resets it to "Image(Optional)", and Next sets it to "" after handing
		/// it to ImageUploadingFunction.
		/// </summary>
		string imagePath = null;

		#region Quiz Propeties
		/// <summary>
		/// Set from the "question" message; only element 0 is read, for its questions, options and
		/// optionsId.
		/// </summary>
		public List<StudySet> Lstquiz { get; set; }
        public List<Items> lstQuestion { get; set; }
        public List<OptionSet> lstOption { get; set; }

        /// <summary>
        /// These properties can be set from outside the page but read only inside it.
        /// Total_No_Question fills Total_Questions, and Option1 to Option4 are copied onto the
        /// option buttons.
        /// </summary>
        public string Title { private get; set; }
        public string Total_No_Question { private get; set; }
        public string UploadQuestionImage { private get; set; }
        public string UploadOptionImage { private get; set; }
        public string Option1 { private get; set; }
        public string Option2 { private get; set; }
        public string Option3 { private get; set; }
        public string Option4 { private get; set; }

        public string Option5 { private get; set; }
        public string Option6 { private get; set; }
        public string Option7 { private get; set; }
        public string Option8 { private get; set; }

        /// <summary>
        /// isImageVisibility is set to "True" only when an IMAGE stem has bytes.
        /// </summary>
        public string isAudioVisibility { private get; set; }
        public string isVideoVisibility { private get; set; }
        public string isImageVisibility { private get; set; }

        public string No_Of_Options { private get; set; }

        /// <summary>
        /// Set per option_count in the optionID handler. Options 5 to 8 are never set here.
        /// </summary>
        public bool IsEnableOption1 { private get; set; }
        public bool IsEnableOption2 { private get; set; }
        public bool IsEnableOption3 { private get; set; }
        public bool IsEnableOption4 { private get; set; }
        
        public bool IsEnableOption5 { private get; set; }
        public bool IsEnableOption6 { private get; set; }
        public bool IsEnableOption7 { private get; set; }
        public bool IsEnableOption8 { private get; set; }


        public string questionTitle { private get; set; }

        /// <summary>
        /// Copy of question_stem_type, compared with "IMAGE" to choose between an image stem and a
        /// text stem.
        /// </summary>
        public string QuestionStemType { private get; set; }

        /// <summary>
        /// Fields of the current question. They come from Lstquiz[0].questions for the first
        /// question and from the QuestionQuery sender for later ones. question_ID keys the stored
        /// answers, question_time is the time limit, and option_count ("2", "3" or "4") sets how
        /// many buttons are shown.
        /// </summary>
        public string question_ID { private get; set; }
        public string question_title { private get; set; }
        public string question_number { private get; set; }
        public string question_pool { private get; set; }
        public string question_type { private get; set; }
        public string question_marks { private get; set; }
        public string question_time { private get; set; }
        public string question_level { private get; set; }
        public string question_stem_content { private get; set; }
        public string question_stem_type { private get; set; }
        public byte[] question_stem_content_data { private get; set; }
        public string question_format { private get; set; }
        public string question_grading_type { private get; set; }
        public string grading_template { private get; set; }
        public string option_count { private get; set; }
        public string option_visibility_column { private get; set; }
        public string instruction { private get; set; }
        public string sub_question_count { private get; set; }
        /// <summary>
        /// Copied only from the first question; the "questions" handler does not copy it.
        /// </summary>
        public bool sub_question_visibility { private get; set; }
        public string status { private get; set; }

        /// <summary>
        /// Image holders for options A to D. SetQuestion fills them when an option has image data,
        /// making IsVisiblle true. SetOption and suspend turn IsOptionImage true and the background
        /// blue only for the chosen option.
        /// </summary>
        public OptionA instance = new OptionA();
        public OptionB instance2 = new OptionB();
        public OptionC instance3 = new OptionC();
        public OptionD instance4 = new OptionD();
        #endregion
        /// <summary>
        /// GetQuestion is async void, so the constructor returns before any question has arrived.
        /// </summary>
        public StartQuiz()
        {
            InitializeComponent();

			GetQuestion();

        }
        /// <summary>
        /// Before the first question is shown the timer is null, and nothing is restarted.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Restarts the clock that OnDisappearing stopped.
            this.aTimer?.Start();
        }
        /// <summary>
        /// Stopping the clock here pauses the elapsed count while another page is on top, such as
        /// the image preview pushed from the tap handler.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            this.aTimer?.Stop();
        }
        /// <summary>
        /// Leaves the page without saving the current selection.
        /// </summary>
        public async void NavCloseButton_Clicked(object sender, EventArgs e)
        {
            var navigation = Navigation;
            await navigation.PopAsync(true);
        }

        /// <summary>
        /// SetOption finds the option by comparing this text with each button's text. If two
        /// buttons show the same text, every matching branch runs and the last one sets
        /// Quiz_Status: with A and B both "Yes", tapping A leaves "option_2||@||".
        /// </summary>
        void OptionAClicked(object sender, EventArgs e)
        {
            SetOption(OptionA.Text);
        }

        void OptionBClicked(object sender, EventArgs e)
        {
            SetOption(OptionB.Text);
        }

        void OptionCClicked(object sender, EventArgs e)
        {
            SetOption(OptionC.Text);
        }

        void OptionDClicked(object sender, EventArgs e)
        {
            SetOption(OptionD.Text);
        }

        /// <summary>
        /// Subscribes to "question" before sending any query, so the reply has a handler. When
        /// connected with server_flag off, only the question itself is requested. When offline with
        /// server_flag off, the local option and content queries are used and the clock text
        /// arrives through "responseTime". Timer.Text set here is replaced again by ShowQuestion
        /// and SetQuestion.
        /// </summary>
        public async void GetQuestion()
        {
            var connected = await Common.isConnected();
            var data = Common.ServerResponseTime();
            // The handler assumes lstQuiz has at least one entry, and it unsubscribes after its
            // first message so later "question" messages are ignored.
            MessagingCenter.Subscribe<QuestionQuery>(this, "question", (sender) =>
            {
                this.Lstquiz = sender.LstReviewQuizCollection.lstQuiz;
                Debug.WriteLine("Connected", connected.ToString());

                this.question_ID = Lstquiz[0].questions.question_id;
                this.question_title = Lstquiz[0].questions.question_title;
                this.question_number = Lstquiz[0].questions.question_number;
                this.question_pool = Lstquiz[0].questions.question_pool;
                this.question_type = Lstquiz[0].questions.question_type;
                this.question_marks = Lstquiz[0].questions.question_marks;
                this.question_time = Lstquiz[0].questions.question_time;
                this.question_level = Lstquiz[0].questions.question_level;
                this.question_stem_content = Lstquiz[0].questions.question_stem_content;
                this.question_stem_type = Lstquiz[0].questions.question_stem_type;
                this.question_stem_content_data = Lstquiz[0].questions.question_stem_content_data;
                this.question_format = Lstquiz[0].questions.question_format;
                this.question_grading_type = Lstquiz[0].questions.question_grading_type;
                this.grading_template = Lstquiz[0].questions.grading_template;
                this.option_count = Lstquiz[0].questions.option_count;
                this.option_visibility_column = Lstquiz[0].questions.option_visibility_column;
                this.instruction = Lstquiz[0].questions.instruction;
                this.sub_question_count = Lstquiz[0].questions.sub_question_count;
                this.sub_question_visibility = Lstquiz[0].questions.sub_question_visibility;
                this.status = Lstquiz[0].questions.status;

                // Next and Submit read the question id back from this label.
                this.QuizQuestion_ID.Text = question_ID;

                // ShowQuestion runs before the unsubscribe below, inside the same handler.
                ShowQuestion();
                MessagingCenter.Unsubscribe<QuestionQuery>(this, "question");
            });

            QuestionQuery q = new QuestionQuery();
            if (connected == true)
            {
                q.GetQuestion();
                if (Common.server_flag == true)
                {
                    q.GetQuizOption();
                    q.GetQuizContent();
                    this.Timer.Text = data;
                    Console.WriteLine("Server  Time****=" + this.Timer.Text);
                }
            }
            else
            {
                if (Common.server_flag == true)
                {
                    q.GetQuestion();
                    q.GetQuizOption();
                    q.GetQuizContent();
                    this.Timer.Text = data;
                    Console.WriteLine("Server  Time****=" + this.Timer.Text);
                }
                else
                {
                    q.GetQuestion();
                    q.GetQuizOptionLocal();
                    q.GetqizContentLocal();
                    // The clock text arrives as the LstReviewQuiz payload, and the handler removes
                    // itself after the first reply.
                    MessagingCenter.Subscribe<QuestionQuery>(this, "responseTime", (sender) =>
                    {
                        this.Timer.Text = sender.LstReviewQuiz;
                        Console.WriteLine("Server Time=" + this.Timer.Text);
                        MessagingCenter.Unsubscribe<QuestionQuery>(this, "responseTime");
                    });
                }
            }
        }
        /// <summary>
        /// Copies the loaded question into the labels, then sets the countdown limit from
        /// question_time before SetQuestion starts the clock, because SetQuestion reads the limit
        /// from SetTimer.
        /// </summary>
        public async void ShowQuestion()
        {
            // Option1 to Option4 still hold the previous optionID reply here, or null on the first
            // question; the optionID handler in SetQuestion replaces them.
            Total_Questions.Text = Total_No_Question;
            Question_No.Text = Lstquiz[0].questions.question_number;
            QuizID.Text = Lstquiz[0].questions.quiz_id;
            OptionD.Text = Option4;
            OptionC.Text = Option3;
            OptionB.Text = Option2;
            OptionA.Text = Option1;

            this.SetTimer.Text = question_time;
            (Timer.Text) = (SetTimer.Text);
            await this.SetQuestion();
        }
        /// <summary>
        /// Sets the clock text, restores the remembered choice, works out the limit, shows the stem
        /// and options, and starts a new clock.
        /// </summary>
        public async Task SetQuestion()
        {
            this.Timer.Text = Common.ServerResponseTime();
            // suspend reads lblPreviousOpted, which still holds the previous value until the
            // "optionID" reply updates it.
            this.suspend();

            this.Timer.Text = SetTimer.Text;
            // SetTimer holds the limit either as whole seconds or as "M:S" text. Both are turned
            // into seconds here, which the tick handler compares with the elapsed count.
            string[] timeParts = SetTimer.Text.Split(':');
            // "2:30" gives 2*60+30 = 150 and "45" gives 45. An empty or non-numeric part makes
            // Convert.ToInt32 throw a FormatException.
            int limitSeconds = timeParts.Length > 1 ? Convert.ToInt32(timeParts[0]) * 60 + Convert.ToInt32(timeParts[1]) : Convert.ToInt32(timeParts[0]);

            this.QuestionStemType = question_stem_type;
            // An IMAGE stem with null bytes changes nothing in this branch, so the question label
            // keeps whatever text it had.
            if (QuestionStemType == "IMAGE")
            {
                byte[] imageAsBytes = Lstquiz[0].questions.question_stem_content_data;
                if (imageAsBytes != null)
                {
                    isImageVisibility = "True";
                    ImgQuestionFrame.IsVisible = true;
                    this.Upload_File.IsVisible = true;
                    ImgQuestionFrame.BackgroundColor = Color.White;
                    // The lambda returns the same MemoryStream instance each time ImageSource
                    // calls it.
                    var stream = new MemoryStream(imageAsBytes);
                    Upload_File.Source = ImageSource.FromStream(() => stream);
                    this.Question.Text = Lstquiz[0].questions.question_title;
                }

            }
            else
            {
                this.Upload_File.IsVisible = false;
                ImgQuestionFrame.IsVisible = false;
                this.Question.IsVisible = true;
                // Non-image stems show question_stem_content, not question_title.
                this.Question.Text = Lstquiz[0].questions.question_stem_content;
            }


            QuizData q = new QuizData();
            // The option reply is handled by the "optionID" subscription below.
            q.GetOptionIDLocal(question_ID);
            MessagingCenter.Subscribe<QuestionQuery>(this, "optionID", async (sender) =>
            {
                // When both are set, LstRetryOption wins because it is assigned last.
                if (sender.lstRemembers != null)
                {
                    lblPreviousOpted.Text = sender.lstRemembers;
                }
                if (sender.LstRetryOption != null)
                {
                    lblPreviousOpted.Text = sender.LstRetryOption;
                }

                // Any count other than "2", "3" or "4" leaves the buttons' visibility and enabled
                // flags as they were.
                string btnCount = option_count;
                if (btnCount == "4")
                {
                    this.OptionA.IsVisible = true;
                    this.OptionB.IsVisible = true;
                    this.OptionC.IsVisible = true;
                    this.OptionD.IsVisible = true;
                    IsEnableOption1 = true;
                    IsEnableOption2 = true;
                    IsEnableOption3 = true;
                    IsEnableOption4 = true;
                }
                if (btnCount == "3")
                {
                    this.OptionA.IsVisible = true;
                    this.OptionB.IsVisible = true;
                    this.OptionC.IsVisible = true;
                    this.OptionD.IsVisible = false;
                    IsEnableOption1 = true;
                    IsEnableOption2 = true;
                    IsEnableOption3 = true;
                    IsEnableOption4 = false;
                }
                if (btnCount == "2")
                {
                    this.OptionA.IsVisible = true;
                    this.OptionB.IsVisible = true;
                    this.OptionC.IsVisible = false;
                    this.OptionD.IsVisible = false;
                    IsEnableOption1 = true;
                    IsEnableOption2 = true;
                    IsEnableOption3 = false;
                    IsEnableOption4 = false;
                }

                // Options 3 and 4 are read only when present, so each question needs at least two
                // options and one optionsId entry.
                Option1 = Lstquiz[0].options[0].option_content;
                Option2 = Lstquiz[0].options[1].option_content;
                Option3 = Lstquiz[0].options.ElementAtOrDefault(2)?.option_content;
                Option4 = Lstquiz[0].options.ElementAtOrDefault(3)?.option_content;
                OptionA.Text = Option1;
                OptionB.Text = Option2;
                OptionC.Text = Option3;
                OptionD.Text = Option4;
				// Reads optionsId[0], so an empty optionsId list throws here.
				imgName = Lstquiz[0].optionsId[0].ImageName;
				// Copying the remembered marker lets Next or Submit accept it without another tap.
				this.Quiz_Status.Text = this.lblPreviousOpted.Text;
                // Each of the four known markers whites out all four buttons; any other text
                // leaves their colours unchanged.
                if (this.Quiz_Status.Text == "option_1||@||")
                {
                    this.OptionA.BackgroundColor = Color.White;
                    this.OptionB.BackgroundColor = Color.White;
                    this.OptionC.BackgroundColor = Color.White;
                    this.OptionD.BackgroundColor = Color.White;
                }
                else if (this.Quiz_Status.Text == "option_2||@||")
                {
                    this.OptionA.BackgroundColor = Color.White;
                    this.OptionB.BackgroundColor = Color.White;
                    this.OptionC.BackgroundColor = Color.White;
                    this.OptionD.BackgroundColor = Color.White;
                }
                else if (this.Quiz_Status.Text == "option_3||@||")
                {
                    this.OptionA.BackgroundColor = Color.White;
                    this.OptionB.BackgroundColor = Color.White;
                    this.OptionC.BackgroundColor = Color.White;
                    this.OptionD.BackgroundColor = Color.White;
                }
                else if (this.Quiz_Status.Text == "option_4||@||")
                {
                    this.OptionA.BackgroundColor = Color.White;
                    this.OptionB.BackgroundColor = Color.White;
                    this.OptionC.BackgroundColor = Color.White;
                    this.OptionD.BackgroundColor = Color.White;
                }


                // Later "optionID" messages are ignored until the next SetQuestion subscribes
                // again.
                MessagingCenter.Unsubscribe<QuestionQuery>(this, "optionID");

				// optionsId[i] is read for every option, so optionsId needs at least as many
				// entries as options. Indexes above 3 match no case and are skipped. A holder
				// whose option has no image keeps its earlier state.
				for (int i = 0; i < Lstquiz[0].options.Count; i++)
				{
					byte[] imageAsBytes = null;
					if (Lstquiz[0].optionsId[i].ImageData != null)
						imageAsBytes = Lstquiz[0].optionsId[i].ImageData;

					switch (i)
					{
						case 0:
							if (imageAsBytes != null)
							{
								// The holder starts unselected. IsVisiblle marks it as having an
								// image, and SetOption checks that before highlighting it.
								instance.IsOptionImage = false;
								instance.IsVisiblle = true;
                                // Each image holder asks for 190 high by 210 wide.
                                instance.HeightRequest = 190;
                                instance.WidthRequest = 210;
								instance.OptionImage = imageAsBytes;
							}
							break;

						case 1:
							if (imageAsBytes != null)
							{
								instance2.IsOptionImage = false;
								instance2.IsVisiblle = true;
								instance2.HeightRequest = 190;
								instance2.WidthRequest = 210;
								instance2.OptionImage = imageAsBytes;
							}
							break;

						case 2:
							if (imageAsBytes != null)
							{
								instance3.IsOptionImage = false;
								instance3.IsVisiblle = true;
								instance3.HeightRequest = 190;
								instance3.WidthRequest = 210;
								instance3.OptionImage = imageAsBytes;
							}
							break;

						case 3:
							if (imageAsBytes != null)
							{
								instance4.IsOptionImage = false;
								instance4.IsVisiblle = true;
                                instance4.HeightRequest = 190;
								instance4.WidthRequest = 210;
								instance4.OptionImage = imageAsBytes;
							}
							break;
					}

				}
				

            });
			
            // Counts up once per second from MinuteCounter:SecondCounter. The text is not
            // zero-padded; after 65 ticks it reads "1:5". The limit check compares seconds, not
            // this text. The clock of the previous question is disposed first.
            this.aTimer?.Dispose();
            this.aTimer = new System.Timers.Timer(1000);
            // Elapsed runs off the UI thread, so every label change and the suspend call are
            // posted with BeginInvokeOnMainThread.
            this.aTimer.Elapsed += async (sender, args) =>
            {
                // The text is built before posting, so the label shows this tick's count even if
                // the counters change before the posted action runs.
                string clockText = (MinuteCounter.ToString()) + ":" + (SecondCounter.ToString());
                Device.BeginInvokeOnMainThread(() => this.Timer.Text = clockText);

                // When the elapsed seconds equal the limit, the handler calls suspend and returns
                // before the counters move, so every later tick finds the same count and calls
                // suspend again.
                if (MinuteCounter * 60 + SecondCounter == limitSeconds)
                {
                    // suspend reapplies the remembered choice when the limit is reached.
                    Device.BeginInvokeOnMainThread(() => this.suspend());
                    return;
                }
                // From 0:59 the next tick gives SecondCounter 0 and MinuteCounter 1. Minutes wrap
                // after 59, so after 3600 ticks the count returns to 0:0, and a limit of 3600
                // seconds or more never matches.
                SecondCounter = (SecondCounter + 1) % 60;
                if (SecondCounter == 0)
                {
                    MinuteCounter = (MinuteCounter + 1) % 60;
                }
            };
            // Setting Enabled to true already starts the timer, and Start does the same.
            aTimer.Enabled = true;
            aTimer.Start();


        }
        /// <summary>
        /// Saves the choice through QuizData.GetAnswerLocal as "optionA" to "optionD" with the
        /// question id. It paints the chosen button #75B9E6 and the others white, clears the other
        /// image holders, and writes the marker that Next, Submit and suspend test.
        /// </summary>
        void SetOption(string option)
        {
            QuizData q = new QuizData();

            if (option == OptionA.Text)
            {
                q.GetAnswerLocal("optionA", question_ID);
                // The image holder is highlighted only when its option had image data.
                if(instance.IsVisiblle)
                {
					instance.BackgroundColor = Color.FromHex("#75B9E6");
					instance.BorderWidth = 3;
					instance.BorderColor = Color.Black;
					instance.IsOptionImage = true;
				}
				OptionA.BackgroundColor = Color.FromHex("#75B9E6");
				OptionB.BackgroundColor = Color.White;
				OptionC.BackgroundColor = Color.White;
				OptionD.BackgroundColor = Color.White;
				instance2.BackgroundColor = Color.White;
				instance2.IsOptionImage = false;
				instance3.BackgroundColor = Color.White;
				instance3.IsOptionImage = false;
				instance4.BackgroundColor = Color.White;
				instance4.IsOptionImage = false;

                // Marker format "option_N||@||", where N runs from 1 to 4.
                this.Quiz_Status.Text = "option_1" + "||@||";

            }
            if (option == OptionB.Text)
            {
                q.GetAnswerLocal("optionB", question_ID);

                if (instance2.IsVisiblle)
                {
                    instance2.BackgroundColor = Color.FromHex("#75B9E6");
                    instance2.BorderWidth = 3;
                    instance2.BorderColor = Color.Black;
					instance2.IsOptionImage = true;
				}
                this.OptionB.BackgroundColor = Color.FromHex("#75B9E6");
                this.OptionA.BackgroundColor = Color.White;
                this.OptionC.BackgroundColor = Color.White;
                this.OptionD.BackgroundColor = Color.White;
                instance.BackgroundColor = Color.White;
				instance.IsOptionImage = false;
                instance3.BackgroundColor = Color.White;
				instance3.IsOptionImage = false;
                instance4.BackgroundColor = Color.White; 
				instance4.IsOptionImage = false;
                this.Quiz_Status.Text = "option_2" + "||@||";
            }
            if (option == OptionC.Text)
            {
                q.GetAnswerLocal("optionC", question_ID);
                if (instance3.IsVisiblle)
                {
					instance3.BackgroundColor = Color.FromHex("#75B9E6");
					instance3.BorderWidth = 3;
					instance3.BorderColor = Color.Black;
					instance3.IsOptionImage = true;
				}
                this.OptionC.BackgroundColor = Color.FromHex("#75B9E6");

                this.OptionA.BackgroundColor = Color.White;
                this.OptionB.BackgroundColor = Color.White;
                this.OptionD.BackgroundColor = Color.White;
                instance.BackgroundColor = Color.White;
				instance.IsOptionImage = false;
				instance2.BackgroundColor = Color.White;
				instance2.IsOptionImage = false;
				instance4.BackgroundColor = Color.White;
				instance4.IsOptionImage = false;
				this.Quiz_Status.Text = "option_3" + "||@||";
            }
            if (option == OptionD.Text)
            {
                q.GetAnswerLocal("optionD", question_ID);
                if (instance4.IsVisiblle)
                {
					instance4.BackgroundColor = Color.FromHex("#75B9E6");
					instance4.BorderWidth = 3;
					instance4.BorderColor = Color.Black;
					instance4.IsOptionImage = true;
				}
                OptionD.BackgroundColor = Color.FromHex("#75B9E6");

                OptionA.BackgroundColor = Color.White;
                OptionB.BackgroundColor = Color.White;
                OptionC.BackgroundColor = Color.White;
                instance.BackgroundColor = Color.White;
				instance.IsOptionImage = false;
				instance2.BackgroundColor = Color.White;
				instance2.IsOptionImage = false;
				instance3.BackgroundColor = Color.White;
				instance3.IsOptionImage = false;
				this.Quiz_Status.Text = "option_4" + "||@||";
            }
        }



        /// <summary>
        /// Saves or checks the current answer, then asks for the answered count and the next
        /// question. The replies arrive on "questionCount" and "questions".
        /// </summary>
        async void btnNext_Clicked(object sender, EventArgs e)
        {
            QuizData q = new QuizData();
            string QuestionId = QuizQuestion_ID.Text;
            string completedStatus = "completed";

            // No marker means no option was chosen. An answer is then accepted only when
            // EssayRecorder holds a scanned image; otherwise the user is warned and the tap guard
            // is reset.
            if (this.Quiz_Status.Text != "option_1||@||" && this.Quiz_Status.Text != "option_2||@||" && this.Quiz_Status.Text != "option_3||@||" && this.Quiz_Status.Text != "option_4||@||")
            {
				if(EssayRecorder.IsImageScanned)
				{
					isUploadImage = true;
				}
				else
				{
					isUploadImage = false;
				}

				if (isUploadImage == false)
				{
					await DisplayAlert("", "No Option Selected", "OK");
					Common.isQuestionHitOnce = false;
					return;
				}
				
				if (isUploadImage == true)
				{
					// The file name is the question id followed by a 32-digit hex GUID and ".png".
					SaveQuestionImage($"{QuestionId}{Guid.NewGuid().ToString("N")}.png", EssayRecorder.MemStream);
				}
			}
            else
            {
                // The marker is stored first and then evaluated against the question.
                q.InsertAnswerLocal(QuestionId, Quiz_Status.Text);
                q.OptionEvaluation(QuestionId, Quiz_Status.Text);
            }

            QuestionQuery queryCount = new QuestionQuery();
            // Replies on "questionCount" with the answered count in lstReviewQuestanswered.
            queryCount.GetRecordCount();
            MessagingCenter.Subscribe<QuestionQuery>(this, "questionCount", async (sender) =>
            {
                int recordNumber = Convert.ToInt32(sender.lstReviewQuestanswered.ToString());
                Common.answeredQue = recordNumber;
                // When the answered count equals the total, the page shows the completion alert
                // and closes. The next question is still requested below in either case.
                if (recordNumber == Convert.ToInt32(Total_Questions.Text))
                {
					Common.isQuestionHitOnce = false;
					await DisplayAlert("", "Test Completed!!", "OK");
                    Total_Questions.IsVisible = false;
                    Question_No.IsVisible = false;
                    var navigation = Navigation;
                    await navigation.PopAsync(true);
                }
                MessagingCenter.Unsubscribe<QuestionQuery>(this, "questionCount");
                queryCount.GetNextQuestion(QuestionId);
            });

            // Captured by both "questions" handlers; the second one sets it from the sender.
            string status = null;
            MessagingCenter.Subscribe<QuestionQuery>(this, "questions", (sender) =>
            {
                // With Question_No "5" and Total_Questions "5", the else branch hides the question
                // and shows Submit instead of Next.
                int count = Convert.ToInt32(Question_No.Text);
                if (count < Convert.ToInt32(Total_Questions.Text))
                {
                    this.question_ID = sender.question_ID;
                    this.question_title = sender.question_title;
                    this.question_number = sender.question_number;
                    this.question_pool = sender.question_pool;
                    this.question_type = sender.question_type;
                    this.question_marks = sender.question_marks;
                    this.question_time = sender.question_time;
                    this.question_level = sender.question_level;
                    this.question_stem_content = sender.question_stem_content;
                    this.question_stem_type = sender.question_stem_type;
                    this.question_stem_content_data = sender.question_stem_content_data;
                    this.question_format = sender.question_format;
                    this.question_grading_type = sender.question_grading_type;
                    this.grading_template = sender.grading_template;
                    this.option_count = sender.option_count;
                    this.option_visibility_column = sender.option_visibility_column;
                    this.instruction = sender.instruction;
                    this.sub_question_count = sender.sub_question_count;
                    this.status = sender.status;

                    this.QuizQuestion_ID.Text = question_ID;
                    // The next question is shown only when the captured status is not "completed".
                    if (status != completedStatus)
                    {
                        ShowQuestion();
                        this.ImgQuestionFrame.IsVisible = true;
                        this.Upload_File.IsVisible = true;
                    }

                    this.btnNext.Text = "Next";
					MessagingCenter.Unsubscribe<QuestionQuery>(this, "questions");

					// After moving on, the picked image is disposed and imagePath goes back to
					// "Image(Optional)", which marks that no upload is pending.
					if (EssayRecorder.IsImageScanned)
					{
						EssayRecorder.SelectedEssayImage.Dispose();
						file_name = null;
					}

					isUploadImage = false;
					EssayRecorder.IsImageScanned = false;
					imagePath = "Image(Optional)";
				}
                else
                {
                    this.ImgQuestionFrame.IsVisible = false;
                    this.Upload_File.IsVisible = false;
                    this.OptionA.IsVisible = false;
                    this.OptionB.IsVisible = false;
                    this.OptionC.IsVisible = false;
                    this.OptionD.IsVisible = false;

                    this.btnNext.IsVisible = false;
                    this.btnSubmit.IsVisible = true;
					Common.isQuestionHitOnce = false;
				}

            });

            // Its reply on "questions" stores the status and then asks for the next question by
            // the same id.
            queryCount.GetNextQuestionstatus();
            MessagingCenter.Subscribe<QuestionQuery>(this, "questions", (sender) =>
            {
                int count = Convert.ToInt32(Question_No.Text);
                status = sender.status;
                MessagingCenter.Unsubscribe<QuestionQuery>(this, "questions");
                queryCount.GetNextQuestion(QuestionId);
            });
			// Any value other than the "Image(Optional)" placeholder, including the first null, is
			// passed on to the upload. fileNameShow is used when it is not empty.
			if (imagePath != "Image(Optional)")
			{
				if (string.IsNullOrEmpty(fileNameShow))
				{
					ImageUploadingFunction(imagePath, file_name);
				}
				else
				{
					ImageUploadingFunction(imagePath, fileNameShow);
				}
				imagePath = "";
			}
		}
        void btnSubmit_Clicked(object sender, EventArgs e)
        {
            btnSubmitClick();
        }
        /// <summary>
        /// Finishes the quiz. It saves the last answer or the picked image, counts the question,
        /// marks the data unsynced, or synced when offline, awaits the server fetch, thanks the
        /// user and closes the page.
        /// </summary>
        public async void btnSubmitClick()
        {
            string QuestionId = QuizQuestion_ID.Text;
            string QuizId = QuizID.Text;
            Common.isDataSynced = false;

            // Same test as Next: without a marker, a scanned image is required.
            if (this.Quiz_Status.Text != "option_1||@||" && this.Quiz_Status.Text != "option_2||@||" && this.Quiz_Status.Text != "option_3||@||" && this.Quiz_Status.Text != "option_4||@||")
            {
				if(EssayRecorder.IsImageScanned)
				{
					isUploadImage = true;
				}
				else
				{
					isUploadImage = false;
				}

				if (isUploadImage == false)
				{
					await DisplayAlert("", "No Option Selected", "OK");
					return;
				}
			
				if (isUploadImage == true)
				{
					SaveQuestionImage($"{QuestionId}{Guid.NewGuid().ToString("N")}.png", EssayRecorder.MemStream);
					// Unlike Next, the image is uploaded here right away, under file_name.
					ImageUploadingFunction(imagePath, file_name);
				}			
            }
            else
            {
                QuizData q = new QuizData();
                q.InsertAnswerLocal(QuestionId, Quiz_Status.Text);
                q.OptionEvaluation(QuestionId, Quiz_Status.Text);
            }

            Common.questionCompletedCount++;
            // Offline devices are flagged as synced before GetDataFromServer is awaited.
            if (CrossConnectivity.Current.IsConnected == false)
            {
                Common.isDataSynced = true;
            }
            var syncstatus = await Common.GetDataFromServer();
            await DisplayAlert("", "Thank You For Your Response", "OK");
			Common.isQuestionHitOnce = false;
			var navigation = Navigation;
            await navigation.PopAsync(true);
        }
        /// <summary>
        /// Reapplies the highlight for the marker in lblPreviousOpted. For option_2 to option_4
        /// both the button and its image holder turn blue. For option_1 only image holder A turns
        /// blue, and buttons B to D turn white. Any other text changes nothing but Quiz_Status.
        /// </summary>
        public async void suspend()
        {
            this.Quiz_Status.Text = lblPreviousOpted.Text;
            if (this.Quiz_Status.Text == "option_1||@||")
            {
				instance.BackgroundColor = Color.FromHex("#75B9E6");
				instance.BorderColor = Color.Black;
				instance.BorderWidth = 3;
				instance.IsOptionImage = true;
				OptionB.BackgroundColor = Color.White;
                OptionC.BackgroundColor = Color.White;
                OptionD.BackgroundColor = Color.White;

                instance2.BackgroundColor = Color.White;
				instance2.IsOptionImage = false;
				instance3.BackgroundColor = Color.White;
				instance3.IsOptionImage = false;
				instance4.BackgroundColor = Color.White;
				instance4.IsOptionImage = false;

			}
            else if (this.Quiz_Status.Text == "option_2||@||")
            {
				instance.BackgroundColor = Color.White;
				instance.IsOptionImage = false;
				OptionB.BackgroundColor = Color.FromHex("#75B9E6");
                OptionC.BackgroundColor = Color.White;
                OptionD.BackgroundColor = Color.White;

                instance2.BackgroundColor = Color.FromHex("#75B9E6");
				instance2.IsOptionImage = true;
				instance2.BorderWidth = 3;
				instance2.BorderColor = Color.Black;
				instance3.BackgroundColor = Color.White;
				instance3.IsOptionImage = false;
				instance4.BackgroundColor = Color.White;
				instance4.IsOptionImage = false;
			}
            else if (this.Quiz_Status.Text == "option_3||@||")
            {
				instance.BackgroundColor = Color.White;
				instance.IsOptionImage = false;
				OptionB.BackgroundColor = Color.White;
                OptionC.BackgroundColor = Color.FromHex("#75B9E6");
                OptionD.BackgroundColor = Color.White;

                instance2.BackgroundColor = Color.White;
				instance2.IsOptionImage = false;
				instance3.BackgroundColor = Color.FromHex("#75B9E6");
				instance3.IsOptionImage = true;
				instance3.BorderWidth = 3;
				instance3.BorderColor = Color.Black;
				instance4.BackgroundColor = Color.White;
				instance4.IsOptionImage = false;
			}
            else if (this.Quiz_Status.Text == "option_4||@||")
            {
				instance.BackgroundColor = Color.White;
				instance.IsOptionImage = false;
				OptionB.BackgroundColor = Color.White;
                OptionC.BackgroundColor = Color.White;
                OptionD.BackgroundColor = Color.FromHex("#75B9E6");
                instance2.BackgroundColor = Color.White;
				instance2.IsOptionImage = false;
				instance3.BackgroundColor = Color.White;
				instance3.IsOptionImage = false;
				instance4.BackgroundColor = Color.FromHex("#75B9E6");
				instance4.IsOptionImage = true;
				instance4.BorderWidth = 3;
				instance4.BorderColor = Color.Black;
			}
        }

		/// <summary>
		/// Records the name and builds the path; with "q1ab.png" imagePath becomes
		/// "QuizImageAnswered/q1ab.png". It then disposes EssayRecorder.MemStream and sets it to
		/// null, so MemStream must not be used again after this call.
		/// </summary>
		public void SaveQuestionImage(string fileName, Stream imageStream)
		{
			file_name = fileName;
			imagePath = Path.Combine("QuizImageAnswered/", fileName);
			fileNameShow = fileName;

			EssayRecorder.MemStream.Dispose();
			EssayRecorder.MemStream = null;
		}

		/// <summary>
		/// Common.isQuestionHitOnce keeps a second tap from opening another picker while one is
		/// open. It is cleared when the picker is cancelled and after the preview page is pushed.
		/// </summary>
		private async void OnTapGestureRecognizerTapped(object sender, EventArgs args)
		{
			if (Common.isQuestionHitOnce == false)
			{
				Common.isQuestionHitOnce = true;

				CrossMedia.Current.Initialize();

				if (!CrossMedia.Current.IsPickPhotoSupported)
				{
					await DisplayAlert("Upload", "Upload is not supported on this device", "OK");
					return;
				}

				// A null result means the user cancelled.
				var file = await CrossMedia.Current.PickPhotoAsync();

				if (file == null)
				{
					Common.isQuestionHitOnce = false;
					return;
				}

				EssayRecorder.IsImageScanned = false;
				EssayRecorder.SelectedEssayImage = file;

				TapGestureRecognizer x = sender as TapGestureRecognizer;

				// The tapped view's grandparent must be a Frame, or the cast throws.
				EssayRecorder.PickedUploadImage = (Frame)x.Parent.Parent;
				var PickedUploadImage = file.Path;

				try
				{
					// GetImage runs on a worker thread. Its exceptions are only logged, and the
					// image is still marked as scanned below.
					await Task.Run(() => EssayRecorder.GetImage(PickedUploadImage));
				}
				catch (Exception ex)
				{
					Debug.WriteLine(ex.Message);
				}
				
				EssayRecorder.InitializeEssayImage();

				EssayRecorder.IsImageScanned = true;

				// The preview is 20 narrower than the main page.
				PreviewUploadImage.Width = Xamarin.Forms.Application.Current.MainPage.Width - 20;
				var previewImage = new UploadImagePreview();
				// Pushing the preview triggers OnDisappearing, which pauses the question clock.
				await Navigation.PushAsync(previewImage, true);
				Common.isQuestionHitOnce = false;
			}
		}

		/// <summary>
		/// Returns true exactly when EssayRecorder.SelectedImageFile is set.
		/// </summary>
		public bool isUploadClicked()
		{
			if (EssayRecorder.SelectedImageFile != null)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
