/*
 * Holds an app's version number and version name, both as plain strings.
 */
namespace ZensaVik.Models
{
    public class Custom_App_Details
    {
        public string Version_No { get; set; }
        public string Version_Name { get; set; }
    }
}
