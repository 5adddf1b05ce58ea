/*
 * Validation rule that fails for null values and for values whose string form is empty or only
 * whitespace.
 */
namespace ZensaVik.Validators.Rules
{
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
                return false;

            return !string.IsNullOrWhiteSpace($"{value}");
        }
    }
}
