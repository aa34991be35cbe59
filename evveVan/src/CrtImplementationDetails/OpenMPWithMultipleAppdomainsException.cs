/*
 * Serializable exception type with a parameterless constructor and a protected constructor that
 * restores the exception from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace CrtImplementationDetails
{
    [Serializable]
    class OpenMPWithMultipleAppdomainsException : Exception
    {
        protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context)
            : base (info, context)
        {
        }

    public OpenMPWithMultipleAppdomainsException()
    {
    }
    };
}
