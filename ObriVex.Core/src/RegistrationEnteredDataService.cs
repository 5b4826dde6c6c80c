/*
 * Keeps the data a user entered during registration in string user preferences, one key per field,
 * so it can be filled back in later. Dates are stored as tick counts and the gender as the enum
 * name. ClearData writes empty or default values rather than removing the keys.
 */
using System;
using QuasaDex.Data.Core.UserPreferences;

namespace ObriVex.Core
{
  public class RegistrationEnteredDataService : IRegistrationEnteredDataService
  {
    /// <summary>
    /// Each key's value is its own constant name, so the stored keys read exactly like these
    /// identifiers.
    /// </summary>
    private const string RegistrationEmailKey = nameof(RegistrationEmailKey);
    private const string RegistrationFirstNameKey = nameof(RegistrationFirstNameKey);
    private const string RegistrationLastNameKey = nameof(RegistrationLastNameKey);
    private const string RegistrationGenderKey = nameof(RegistrationGenderKey);
    private const string RegistrationDateOfBirthKey = nameof(RegistrationDateOfBirthKey);
    private readonly INMUserPreferencesService _userPreferencesService;

    public RegistrationEnteredDataService(INMUserPreferencesService userPreferencesService)
    {
      _userPreferencesService = userPreferencesService;
    }

    public DateTime DateOfBirth
    {
      get
      {
        // The date is stored as a tick count string, not a formatted date.
        var dateOfBirthTicks = _userPreferencesService.GetString(RegistrationDateOfBirthKey);
        if (!string.IsNullOrEmpty(dateOfBirthTicks))
        {
          // A stored "0", as written by ClearData, parses back to the default date, so it
          // round-trips the same as a missing value.
          return new DateTime(long.Parse(dateOfBirthTicks));
        }
        return default(DateTime);
      }
      // For example, the default DateTime is written as "0".
      set => _userPreferencesService.PutString(RegistrationDateOfBirthKey, value.Ticks.ToString());
    }

    public string EMail
    {
      get => _userPreferencesService.GetString(RegistrationEmailKey);
      set => _userPreferencesService.PutString(RegistrationEmailKey, value);
    }

    public string FirstName
    {
      get => _userPreferencesService.GetString(RegistrationFirstNameKey);
      set => _userPreferencesService.PutString(RegistrationFirstNameKey, value);
    }

    public string LastName
    {
      get => _userPreferencesService.GetString(RegistrationLastNameKey);
      set => _userPreferencesService.PutString(RegistrationLastNameKey, value);
    }

    public Gender Gender
    {
      get
      {
        // Stored as the enum member name, so Enum.Parse turns it back into the member; a name no
        // longer in the enum makes the parse throw.
        var genderString = _userPreferencesService.GetString(RegistrationGenderKey);
        if (!string.IsNullOrEmpty(genderString))
        {
          return (Gender)Enum.Parse(typeof(Gender), genderString);
        }
        // A missing value falls back to Sir, the same value ClearData writes.
        return Gender.Sir;
      }
      set => _userPreferencesService.PutString(RegistrationGenderKey, value.ToString());
    }

    /// <summary>
    /// Overwrites every field with its empty or default value through the setters, so each getter
    /// afterwards gives the same result as for unset data.
    /// </summary>
    public void ClearData()
    {
      FirstName = string.Empty;
      LastName = string.Empty;
      EMail = string.Empty;
      DateOfBirth = default(DateTime);
      Gender = Gender.Sir;
    }

  }
}
