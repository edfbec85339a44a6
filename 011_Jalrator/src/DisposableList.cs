using System;
using System.Collections.Generic;

/// <summary>
/// List that owns its items: Dispose disposes every item, last added first, and empties the list.
/// </summary>
public class DisposableList<T> : List<T>, IDisposable
    where T : class, IDisposable
{
    public DisposableList()
    {
    }

    public DisposableList(int capacity)
        : base(capacity)
    {
    }

    public void Dispose()
    {
        for (int i = Count - 1; i >= 0; i--)
        {
            this[i]?.Dispose();
        }
        Clear();
    }
}

/// <summary>
/// Collects disposables of any type for one scope; Set adds an item and hands it back.
/// </summary>
public class DisposableList : DisposableList<IDisposable>
{
    public T Set<T>(T item)
        where T : class, IDisposable
    {
        Add(item);
        return item;
    }
}
