/*
 * Kinds of value an attribute holds; Auto is zero, the default.
 */
namespace SportPortal.Core.FieldTesting
{
    public enum ComponentAttributeType
    {
        Auto,
        NumericInt,
        NumericDouble,
        Rating,
        FreeText,
        Options,
        Bool,
        Date,
        Select,
        RichText
    }
}
