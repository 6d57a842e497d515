// Stand-in helper: a component's own table of values that a clone (Instantiate) copies on first use instead of sharing.
using System.Collections.Generic;

namespace UnityEngine
{
    internal sealed class OwnedValues<TKey>
    {
        private readonly object owner;
        private readonly Dictionary<TKey, object> map;
        private OwnedValues(object owner, Dictionary<TKey, object> map) { this.owner = owner; this.map = map; }

        internal static Dictionary<TKey, object> For(object owner, ref OwnedValues<TKey> values)
        {
            if (values == null) values = new OwnedValues<TKey>(owner, new Dictionary<TKey, object>());
            else if (!ReferenceEquals(values.owner, owner)) values = new OwnedValues<TKey>(owner, new Dictionary<TKey, object>(values.map));
            return values.map;
        }
    }
}
