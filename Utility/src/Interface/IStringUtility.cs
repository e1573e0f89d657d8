/*
 * Contract for currency formatting, special-character handling and the fixed pick-lists that
 * StringUtility supplies as lists of strings.
 */
using System.Collections.Generic;

namespace Utility.Interface
{
    public interface IStringUtility
    {
        string GetLocalCurrencyData(decimal amount);
        string HandleSpecialCharacterForRequest(string value);
        string ProcessSpecialCharacters(string value);
        List<string> GetStates();
        List<string> GetGstRegiserationTypes();
        List<string> GetGstApplicableTypes();
        List<string> GetInventoryAffected();
    }
}
