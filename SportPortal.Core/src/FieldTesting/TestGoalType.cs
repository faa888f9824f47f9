/*
 * Result kinds for a test goal; Rating is zero, the default.
 */
namespace SportPortal.Core.FieldTesting
{
    public enum TestGoalType
    {
        Rating,
        Bool,
        Number,
        FreeText
    }
}
