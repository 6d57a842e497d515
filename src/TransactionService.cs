using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// The game's services: each is the one object of its type in the scene, found when first asked
/// for and kept while it lives.
/// </summary>
public class TransactionService
{
    private readonly Dictionary<Type, Object> services = new Dictionary<Type, Object>();

    public static TransactionService Container { get; } = new TransactionService();

    public T Resolve<T>() where T : Object
    {
        if (!services.TryGetValue(typeof(T), out Object service) || service == null)
            services[typeof(T)] = service = Object.FindObjectOfType<T>();
        return (T)service;
    }
}
