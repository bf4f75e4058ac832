/*
 * The two resistant modulus choices: as int values, Elastic is 0 and Plastic is 1.
 */
namespace Business.Shared {
    public enum EnumResistantModulus : int { Elastic, Plastic };
}
