/*
 * Collects the pass/fail results of individual checks in static state shared by every caller.
 * Validate then reports whether all recorded checks passed and clears the record, so callers run
 * the checks first and call Validate once.
 */
using System.Collections.Generic;

namespace Pellefen.Complex.Licensing.Utils
{
    public static class Validator
    {
        static bool validated = false;
        static List<bool> isValid = new List<bool>();

        public static bool ValidRequiredToFill(string text, out string errorMessage)
        {
            // text must not be null, because Length is read directly.
            if (text.Length == 0)
            {
                errorMessage = "Поле не должно быть пустым!";
                isValid.Add(validated = false);
                return validated;
            }

            errorMessage = string.Empty;
            isValid.Add(validated = true);
            return validated;
        }

        public static bool Validation(System.Func<bool> func)
        {
            if (!func.Invoke())
            {
                isValid.Add(validated = false);
                return validated;
            }

            isValid.Add(validated = true);
            return validated;
        }

        public static bool Validate()
        {
            // Example: recorded results true, false, true give false, and an empty record gives
            // true; both paths clear the list for the next round.
            if (isValid.Contains(false))
            {
                isValid.Clear();
                return false;
            }

            isValid.Clear();
            return true;
        }
    }
}
