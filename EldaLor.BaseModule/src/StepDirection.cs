/*
 * Step navigation directions 0 to 3; InitialStep is the zero default.
 */
namespace EldaLor.BaseModule
{
    public enum StepDirection
    {
        InitialStep=0,
        PreviousStep=1,
        NextStep=2,
        Jump=3
    }
}
