namespace ZensaVik.Models
{
    /// <summary>
    /// One menu module a role may open.
    /// </summary>
    public class Module_Master
    {
        public long? Module_Id { get; set; }
        public string Module_Name { get; set; }
        public string Module_Icon { get; set; }
    }
}
