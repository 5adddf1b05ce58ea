/*
 * Holds a module entry's id, title, icon name and target page type.
 */
using System;

namespace ZensaVik.Views
{
    public class ModulesMenuItem
    {
        public long? Id { get; set; }
        public string Title { get; set; }
        public string Module_Icon { get; set; }
        public Type TargetType { get; set; }
    }
}
