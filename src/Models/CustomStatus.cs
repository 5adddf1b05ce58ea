/*
 * Wraps a single Status string, matched by its property name because it has no attribute.
 */
using Newtonsoft.Json;

namespace ZensaVik.Models
{
    public class CustomStatus
    {
        public string Status { get; set; }
    }
}
