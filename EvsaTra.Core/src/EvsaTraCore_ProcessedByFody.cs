/// <summary>
/// Holds two internal string constants naming Fody and PropertyChanged versions, and has no
/// behaviour.
/// </summary>
internal class EvsaTraCore_ProcessedByFody
{
    internal const string FodyVersion = "6.5.1.0";
    internal const string PropertyChanged = "3.4.0.0";
}
