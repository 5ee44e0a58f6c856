namespace DorsaLix
{
    /// <summary>
    /// Flag of a rule in a profile: D (disabled) rules go to the profile's RulesDisabled, the others to its Rules;
    /// the active rules are marked A. A is the zero default, so a rule without a flag counts as active.
    /// </summary>
    public enum EFlag
    {
        A,
        D
    }
}
