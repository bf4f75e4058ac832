namespace Common.Enums
{
    /// <summary>
    /// Dralelia calculation method: classical or Eurocode 7.
    /// </summary>
    public enum DraleliaCalculationMethod
    {
        ClassicalMethod,
        Eurocode7
    }
}
