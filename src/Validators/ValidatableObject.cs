using System.Collections.Generic;
using System.Linq;
using ZensaVik.ViewModels;

namespace ZensaVik.Validators
{
    /// <summary>
    /// A form value with its rules. Validate() runs them all and keeps the messages of those that
    /// fail in Errors; ToString() gives the value, as it is posted.
    /// </summary>
    public class ValidatableObject<T> : BaseViewModel
    {
        private T current;
        private bool isValid = true;
        private List<string> errors = new List<string>();

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        public T Value
        {
            get => current;
            set => SetProperty(ref current, value);
        }

        public bool IsValid
        {
            get => isValid;
            set => SetProperty(ref isValid, value);
        }

        public List<string> Errors
        {
            get => errors;
            set => SetProperty(ref errors, value);
        }

        public bool Validate()
        {
            Errors = Validations.Where(rule => !rule.Check(Value)).Select(rule => rule.ValidationMessage).ToList();
            IsValid = Errors.Count == 0;
            return IsValid;
        }

        public override string ToString()
        {
            return $"{Value}";
        }
    }
}
