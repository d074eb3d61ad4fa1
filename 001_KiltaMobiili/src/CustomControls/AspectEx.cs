/*
 * Aspect modes; AspectFit is 0, so an unset value means AspectFit.
 */
namespace KiltaMobiili.CustomControls
{
    public enum AspectEx
    {
        AspectFit,
        AspectFill,
        Fill,
        Uniform,
        None,
    }
}
