namespace ZensaVik.Models
{
    /// <summary>
    /// The signed-in user as the login service returns it; Is_Exception is set when the name or
    /// password is wrong.
    /// </summary>
    public class User_Master
    {
        public bool? Is_Exception { get; set; }
        public long? Role_ID { get; set; }
        public string Role_Name { get; set; }
        public string User_Name { get; set; }
        public string Name { get; set; }
        public int? User_Id { get; set; }
        public long? Inst_ID { get; set; }
        public long? Employee_ID { get; set; }
        public long? Student_ID { get; set; }
    }
}
