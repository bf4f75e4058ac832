/*
 * Eccentric anchor case labels with explicit values 0 to 9, and Undefined fixed at 14.
 */
namespace Common.Enums
{
    public enum AnchorEccentricCaseType
    {
        CASE_A=0,
        CASE_B =1,
        CASE_C_A_E =2,
        CASE_C=3,
        CASE_D_A_E =4,
        CASE_D=5,
        CASE_E=6,
        CASE_E_A_E =7,
        CASE_F=8,
        CASE_F_A_E=9,
        Undefined = 14
    }
}
