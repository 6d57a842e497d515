// Stand-in for Sirenix Odin Serializer's markers: empty attributes.
using System;

namespace Sirenix.Serialization
{
    public class OdinSerializeAttribute : Attribute { }
}
