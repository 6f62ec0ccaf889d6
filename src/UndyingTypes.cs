/*
 * Declares a two-value ending enum and five empty serializable classes.
 */
namespace Undying
{
    /// <summary>
    /// The save tests enumerate these values, so a new member changes what counts as every ending
    /// there.
    /// </summary>
    public enum EndingType
    {
        Escape,
        Survive
    }

    [System.Serializable]
    public class EndlessModeRecord
    {
    }

    [System.Serializable]
    public class CharacterCostumesData
    {
    }

    [System.Serializable]
    public class RTD_UserAbilities
    {
    }

    [System.Serializable]
    public class RTD_UserAttributes
    {
    }

    [System.Serializable]
    public class RTD_Password
    {
    }
}
