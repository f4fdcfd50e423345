/*
 * Three ways to choose members: opt-in, opt-out and default.
 */
namespace Gaia.FullSerializer
{
    public enum fsMemberSerialization
    {
        OptIn,
        OptOut,
        Default
    }
}
