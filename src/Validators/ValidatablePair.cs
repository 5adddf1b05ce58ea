/*
 * Declares an internal class with nothing but an empty public constructor.
 */
namespace ZensaVik.Validators
{
   class ValidatablePair
   {
        public ValidatablePair()
        {
        }
    }
}
