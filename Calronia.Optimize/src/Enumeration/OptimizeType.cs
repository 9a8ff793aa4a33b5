/*
 * Kinds of optimization run: none, guillotine, or multi-stage guillotine.
 */
namespace Calronia.Optimize.Enumeration
{
    public enum OptimizeType
    {
        None = 0,
        Guillotine = 1,
        GuillotineMultiStage = 2,
    }
}
