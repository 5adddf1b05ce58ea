/*
 * Returns an outcome as a nullable flag, message text and a nullable verification number.
 */
namespace ZensaVik.Models
{
    public class Custom_PostStatus
    {
        public bool? Status { get; set; }
        public string Message { get; set; }
        public int? Verify { get; set; }
    }
}
