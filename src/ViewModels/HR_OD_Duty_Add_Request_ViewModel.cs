/*
 * Backs a form for submitting an on-duty request: eight text fields each carry a required-value
 * rule, and the date and time strings default to the current moment. The constructor creates the
 * fields, then attaches their rules, then wires SubmitCommand to SubmitButtonClicked. On submit,
 * AreFieldsValid runs every field check plus the date and time ordering checks. If all pass, the
 * form values and ids read from Application.Current.Properties are posted as form-encoded data to
 * the API. The JSON reply decides whether to confirm and leave the page or show the server's
 * message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using ZensaVik.Models;
using ZensaVik.Validators;
using ZensaVik.Validators.Rules;
using Xamarin.Forms;

namespace ZensaVik.ViewModels
{
    class HR_OD_Duty_Add_Request_ViewModel : BaseViewModel
    {
        /// <summary>
        /// These ids are read once when the view model is built, so later changes to Properties are
        /// not seen by this instance.
        /// </summary>
        int User_ID = Convert.ToInt32(Application.Current.Properties["User_Id"]);
        int Inst_ID = Convert.ToInt32(Application.Current.Properties["Inst_ID"]);
        int Employee_ID = Convert.ToInt32(Application.Current.Properties["Employee_ID"]);
        int AY_ID = Convert.ToInt32(Application.Current.Properties["AY_ID"]);

        /// <summary>
        /// Dates are held as text such as day, abbreviated month and four-digit year, formatted
        /// with the current culture, and parsed back with Convert.ToDateTime in AreFieldsValid.
        /// </summary>
        private string from_date = DateTime.Now.ToString("dd-MMM-yyyy");
        private string to_date = DateTime.Now.ToString("dd-MMM-yyyy");
        /// <summary>
        /// Starts true so the form is not marked invalid before the first submit.
        /// </summary>
        private bool isFromDateValid = true;

        /// <summary>
        /// Times use the 24-hour HH:mm form, which AreFieldsValid parses with DateTime.Parse.
        /// </summary>
        private string from_time = DateTime.Now.ToString("HH:mm");
        private string to_time = DateTime.Now.ToString("HH:mm");
        private bool isFromTimeValid = true;


        public INavigation Navigation { get; set; }
        public ValidatableObject<string> Purpose { get; set; }
        public ValidatableObject<string> Organization_Name { get; set; }
        public ValidatableObject<string> Visited_Person_Name { get; set; }
        public ValidatableObject<string> Visited_Person_Designation { get; set; }
        public ValidatableObject<string> Contact_No { get; set; }
        public ValidatableObject<string> Building_Name { get; set; }
        public ValidatableObject<string> Street_One { get; set; }
        public ValidatableObject<string> Street_Two { get; set; }
        public string From_Date
        {
            get
            {
                return from_date;



            }
            set
            {
                // An equal value returns early, so SetProperty runs only on a real change.
                if (from_date == value)
                    return;

                SetProperty(ref from_date, value);


            }
        }
        public string To_Date
        {
            get
            {
                return to_date;

            }
            set
            {
                if (to_date == value)
                    return;

                SetProperty(ref to_date, value);

            }
        }

        /// <summary>
        /// Written by AreFieldsValid on each run from the From_Date and To_Date comparison.
        /// </summary>
        public bool IsFromDateValid
        {
            get => isFromDateValid;
            set
            {
                if (isFromDateValid == value)
                    return;

                SetProperty(ref isFromDateValid, value);
            }
        }
        public string From_Time
        {
            get
            {
                return from_time;
            }
            set
            {
                if (from_time == value)
                    return;

                SetProperty(ref from_time, value);


            }
        }
        public string To_Time
        {
            get
            {
                return to_time;

            }
            set
            {
                if (to_time == value)
                    return;

                SetProperty(ref to_time, value);
                

            }
        }
        /// <summary>
        /// Written by AreFieldsValid on each run from the From_Time and To_Time comparison.
        /// </summary>
        public bool IsFromTimeValid
        {
            get => isFromTimeValid;
            set
            {
                if (isFromTimeValid == value)
                    return;

                SetProperty(ref isFromTimeValid, value);
            }
        }

        public Command SubmitCommand { get; set; }
        public HR_OD_Duty_Add_Request_ViewModel(INavigation navigation)
        {
            Navigation = navigation;

            // The fields must exist before AddValidationRules adds rules to their Validations
            // lists.
            InitializeProperties();
            AddValidationRules();

            SubmitCommand = new Command(SubmitButtonClicked);
        }

        private void InitializeProperties()
        {
            Purpose = new ValidatableObject<string>();
            Organization_Name = new ValidatableObject<string>();
            Visited_Person_Name = new ValidatableObject<string>();
            Visited_Person_Designation = new ValidatableObject<string>();
            Contact_No = new ValidatableObject<string>();
            Building_Name = new ValidatableObject<string>();
            Street_One = new ValidatableObject<string>();
            Street_Two = new ValidatableObject<string>();
        }
        /// <summary>
        /// Each of the eight fields gets the same non-blank rule, so all of them are required,
        /// Street_Two included.
        /// </summary>
        private void AddValidationRules()
        {
            Purpose.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Purpose Required" });
            Organization_Name.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Organization Name Required" });

            Visited_Person_Name.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Visited Person Name Required" });
            Visited_Person_Designation.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Designation Required" });
            Contact_No.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Contact Number Required" });
            Building_Name.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Building Name Required" });
            Street_One.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Street One Required" });
            Street_Two.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Street Two Required" });

        }


        /// <summary>
        /// Each Validate result is stored in its own variable before the values are combined, so
        /// every field is checked on each call; a single &amp;&amp; chain would stop at the first
        /// failing field.
        /// </summary>
        public bool AreFieldsValid()
        {
            bool PurposeValid = Purpose.Validate();
            bool Organization_NameValid = Organization_Name.Validate();
            bool Visited_Person_NameValid = Visited_Person_Name.Validate();
            bool Visited_Person_DesignationValid = Visited_Person_Designation.Validate();
            bool Contact_NoValid = Contact_No.Validate();
            bool Building_NameValid = Building_Name.Validate();
            bool Street_OneValid = Street_One.Validate();
            bool Street_TwoValid = Street_Two.Validate();
            // Equal dates pass; a From_Date later than To_Date sets IsFromDateValid to false.
            IsFromDateValid = Convert.ToDateTime(From_Date) <= Convert.ToDateTime(To_Date);
            // Only the time-of-day parts are compared, whatever the dates are: From_Time 09:30 and
            // To_Time 17:00 pass, but 18:00 and 08:00 fail even when To_Date is a later day.
            IsFromTimeValid = DateTime.Parse(from_time).TimeOfDay <= DateTime.Parse(to_time).TimeOfDay;
            return PurposeValid && Organization_NameValid && Visited_Person_NameValid &&
                Visited_Person_DesignationValid && Contact_NoValid && Building_NameValid && Street_OneValid && Street_TwoValid
                && IsFromDateValid && IsFromTimeValid;

        }

        /// <summary>
        /// async void matches the Action&lt;object&gt; that Command takes; exceptions from the
        /// awaited calls inside the try are shown in an alert.
        /// </summary>
        private async void SubmitButtonClicked(object obj)
        {
            if (AreFieldsValid())
            {
                try
                {
                    {
                        // A new HttpClient is created on every submit.
                        HttpClient httpClient = new HttpClient();
                        // The path is appended directly to App.ApiUrl, so the base URL needs its
                        // own trailing slash.
                        var url = App.ApiUrl + "api/MobileApp_Api_HRMS/AddOD";
                        // From_Date and To_Date are sent in the dd-MMM-yyyy form held by the
                        // properties, while Request_Date and Creation_Date use the
                        // culture-dependent long date form. Designation and Contact_Designation
                        // both take their value from Visited_Person_Designation.
                        var postData = new FormUrlEncodedContent(new Dictionary<string, string>
                        {
                            {"Inst_ID", Inst_ID.ToString()},
                            {"Employee_ID", Employee_ID.ToString()},
                            {"Designation", Visited_Person_Designation.ToString()},
                            {"From_Time", From_Time.ToString()},
                            {"To_Time", To_Time.ToString()},
                            {"Request_Date",  DateTime.Now.ToLongDateString()},
                            {"From_Date", From_Date},
                            {"To_Date", To_Date},
                            {"Building_Name", Building_Name.ToString()},
                            {"Purpose", Purpose.ToString()},
                            {"Status", "Pending"},
                            {"Approved_By", null},
                            {"Approve_Reject_Date", null},
                            {"Organization_Name", Organization_Name.ToString()},
                            {"Contact_Name", Visited_Person_Name.ToString()},
                            {"Contact_Designation", Visited_Person_Designation.ToString()},
                            {"Contact_Person_Mobile_No", Contact_No.ToString()},
                            {"File_Upload",null},
                            {"Street_One", Street_One.ToString()},
                            {"Street_Two", Street_Two.ToString()},

                            {"City_ID", null},
                            {"City_Area_ID",null},
                            {"Approval_Rejection_Remarks",null},
                            {"Creation_Date", DateTime.Now.ToLongDateString()},
                            {"Created_By", User_ID.ToString()}
                });
                        // making post request 
                        var response = await httpClient.PostAsync(url, postData);
                        // PostAsync does not throw on an error status code, so the body is read
                        // and parsed whatever the status is.
                        var s = await response.Content.ReadAsStringAsync();
                        // If the body deserializes to null, the Status check below throws, and the
                        // catch block reports that error.
                        Custom_PostStatus postResult = JsonConvert.DeserializeObject<Custom_PostStatus>(s);
                        if (postResult.Status == true)
                        {

                            // The success alert is awaited, so the page is popped only after the
                            // user dismisses it.
                            await Application.Current.MainPage.DisplayAlert("", "Record Saved!", "OK");
                            await Navigation.PopAsync(true);

                        }
                        else
                        {
                            // On a false Status the page stays open and shows the server's own
                            // Message.
                            await Application.Current.MainPage.DisplayAlert("", postResult.Message, "OK");
                        }



                    }
                }
                catch (Exception exception)
                {
                    // Network, parsing and navigation errors all end here and show the exception
                    // message.
                    await Application.Current.MainPage.DisplayAlert("Error!", exception.Message, "OK");
                }
            }
        }
    }
}
