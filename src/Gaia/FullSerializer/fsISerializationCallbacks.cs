/*
 * Hooks that run around serialization and deserialization; two of them take the data by reference,
 * so they can change it.
 */
using System;

namespace Gaia.FullSerializer
{
    public interface fsISerializationCallbacks
    {
        void OnBeforeSerialize(Type storageType);
        void OnAfterSerialize(Type storageType, ref fsData data);
        void OnBeforeDeserialize(Type storageType, ref fsData data);
        void OnAfterDeserialize(Type storageType);
    }
}
