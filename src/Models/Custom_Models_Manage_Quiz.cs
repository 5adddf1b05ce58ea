/*
 * Property-only shapes for quizzes. QuizInfo describes a quiz with its class, subject, allocation,
 * student and result fields, QuizTopics lists its topics, QuizQuestions carries each question with
 * its options and the given response, and QuizResult holds an answered question with its marks,
 * timing and status. Quiz_ID, Quiz_Topic_ID and Quiz_Question_ID recur across the types as shared
 * keys, but no code here checks that they match.
 */
using System;

namespace ZensaVik.Models
{
    public class QuizInfo
    {
        public long? Inst_ID { get; set; }
        public long? Program_ID { get; set; }
        public long? Class_ID { get; set; }
        public long? Quiz_ID { get; set; }
        public string Quiz_Name { get; set; }
        /// <summary>
        /// Total_Marks and Target_Marks are decimal, so fractional marks fit, and Obtained_Marks
        /// below uses the same type.
        /// </summary>
        public decimal? Total_Marks { get; set; }
        public decimal? Target_Marks { get; set; }
        public int? Duration { get; set; }
        public int? Total_Topics { get; set; }
        public string Class_Name { get; set; }
        public long? Allocation_ID { get; set; }
        public long? Student_ID { get; set; }
        public int? Attempted_Questions { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Long here but int in QuizTopics.
        /// </summary>
        public long? Total_Questions { get; set; }
        public long? Quiz_Result_ID { get; set; }
        public long? Employee_ID { get; set; }
        public string Employee_Name { get; set; }
        public long? Main_Subject_ID { get; set; }
        public long? Sub_Subject_ID { get; set; }
        public long? Subject_Title_ID { get; set; }
        public string Subject_Name { get; set; }
        public string From_Date_String { get; set; }
        public string To_Date_String { get; set; }
        public bool? Is_Visible { get; set; }
        public string GR_No { get; set; }
        public string First_Name { get; set; }
        public string Program_Name { get; set; }
        public string Roll_No { get; set; }
        public decimal? Obtained_Marks { get; set; }
    }


    public class QuizTopics
    {
        public long? Quiz_ID { get; set; }
        public long? Quiz_Topic_ID { get; set; }
        /// <summary>
        /// Sr_No is not nullable, unlike the ids around it, so an unset value reads 0 rather than
        /// null.
        /// </summary>
        public long Sr_No { get; set; }
        public string Topic { get; set; }
        public int? Total_Questions { get; set; }
        public long? Quiz_Timer_Validity { get; set; }
        public string SetTimer { get; set; }
    }



    public class QuizQuestions
    {
        public long? Quiz_Question_ID { get; set; }
        public long? Quiz_ID { get; set; }
        public long? Quiz_Topic_ID { get; set; }
        public string Quiz_Name { get; set; }
        public string Topic { get; set; }
        public long? Question_No { get; set; }
        public string Question { get; set; }
        /// <summary>
        /// There are five fixed option slots. A question with fewer options leaves the rest null,
        /// because nothing here requires a value.
        /// </summary>
        public string Option1 { get; set; }
        public string Option2 { get; set; }
        public string Option3 { get; set; }
        public string Option4 { get; set; }
        public string Option5 { get; set; }
        public string Response { get; set; }
        public string Upload_File { get; set; }
        /// <summary>
        /// This is a separate string from Response above, and nothing here ties the two together.
        /// </summary>
        public string Responsed_Option { get; set; }

        public string Quiz_Status { get; set; }
        public string SetTimer { get; set; }
        public long? Total_Questions { get; set; }
        public decimal? Total_Marks { get; set; }
        public decimal? Target_Marks { get; set; }
        public string Software_Link { get; set; }
        /// <summary>
        /// These are decimal marks for a right and a wrong answer. Nothing limits their sign, so
        /// the wrong-answer value may be zero or negative.
        /// </summary>
        public decimal? Correct_Ansswer_Mark { get; set; }
        public decimal? Wrong_Answer_Mark { get; set; }
    }


    public class QuizResult
    {
        public long? Quiz_Question_ID { get; set; }
        public long? Quiz_ID { get; set; }
        public long? Quiz_Topic_ID { get; set; }
        public string Quiz_Name { get; set; }
        public string Topic { get; set; }
        public long? Question_No { get; set; }
        public string Question { get; set; }
        public string Response { get; set; }
        public string Responsed_Option { get; set; }
        public string CorrectOption { get; set; }
        /// <summary>
        /// Marks is an int while Marks_Obtained is decimal, so a fractional obtained mark fits only
        /// in Marks_Obtained.
        /// </summary>
        public int? Marks { get; set; }
        public decimal? Marks_Obtained { get; set; }
        public long? Total_Questions { get; set; }
        public DateTime? Start_Time { get; set; }
        public DateTime? End_Date { get; set; }
        /// <summary>
        /// Time_Taken is a string apart from Start_Time and End_Date, and nothing here derives it
        /// from them.
        /// </summary>
        public string Time_Taken { get; set; }
        public string Quiz_Status { get; set; }
        public string Status_Remarks { get; set; }
    }

  


}
