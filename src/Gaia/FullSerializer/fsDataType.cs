/*
 * Lists the kinds of value a data node can hold, from arrays to null.
 */
namespace Gaia.FullSerializer
{
    public enum fsDataType
    {
        Array,
        Object,
        Double,
        Int64,
        UInt64,
        Boolean,
        String,
        Null
    }
}
