namespace Common.Enums
{
    /// <summary>
    /// State of a computed result: none (Nan), not admissible or admissible; a scenario also keeps which results it computes.
    /// </summary>
    public enum ResultsComputationType
    {
        Nan,
        NotAdmissible,
        Admissible,
        IntermediateStates,
        OnlyGraphicalRepresentation,
        DisplayResults,
        DisplayWarningMessages,
        ErrorDisplayWarningMessages,
        Files
    }
}
